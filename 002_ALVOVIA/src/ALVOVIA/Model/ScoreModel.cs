/*
 * Plain request and response pairs used to read a score, report an event, exchange points for
 * minutes and list the rules. Every request carries account and udid. The responses return the
 * balances that follow the call.
 */
namespace ALVOVIA.Model
{
    /// <summary>
    /// Request and response shapes for the score calls.
    /// </summary>
    public class score_info_req
    {
        public string account { get; set; }
        public string udid { get; set; }
    }
    public class score_info_resp
    {
        public int remain_score { get; set; }
        public int remain_minute { get; set; }
    }
    public class score_event_req
    {
        public string account { get; set; }
        public string udid { get; set; }
        /// <summary>
        /// type names the event being reported; score is the points the request asks for.
        /// </summary>
        public string type { get; set; }
        public int score { get; set; }
    }
    public class score_event_resp
    {
        /// <summary>
        /// The response reports both the new total and the change applied by this event.
        /// </summary>
        public int score_total { get; set; }
        public int score_change { get; set; }
    }
    public class score_exchange_req
    {
        public string account { get; set; }
        public string udid { get; set; }
        /// <summary>
        /// Asks for exchange_minute minutes in return for use_score points. The response returns
        /// both balances after the exchange.
        /// </summary>
        public int exchange_minute { get; set; }
        public int use_score { get; set; }
    }
    public class score_exchange_resp
    {
        public int remain_score { get; set; }
        public int remain_minute { get; set; }
    }
    public class score_rule_req
    {
        public string account { get; set; }
        public string udid { get; set; }
    }
    public class score_rule_resp
    {
        /// <summary>
        /// One rule for each event type, with a description, the points it gives and a cap in max.
        /// </summary>
        public string type { get; set; }
        public string desc { get; set; }
        public int score { get; set; }
        public int max { get; set; }
    }
}
