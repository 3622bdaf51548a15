namespace ALVOVIA.Model
{
    /// <summary>
    /// Request and response shapes for the score calls. Every property has a public setter and a
    /// private getter, so code outside each class can assign values but never read them back.
    /// </summary>
    public class score_info_req
    {
        public string account { set; private get; }
        public string udid { set; private get; }
    }
    public class score_info_resp
    {
        public int remain_score { set; private get; }
        public int remain_minute { set; private get; }
    }
    public class score_event_req
    {
        public string account { set; private get; }
        public string udid { set; private get; }
        public string type { set; private get; }
        public int score { set; private get; }
    }
    public class score_event_resp
    {
        public int score_total { set; private get; }
        public int score_change { set; private get; }
    }
    public class score_exchange_req
    {
        public string account { set; private get; }
        public string udid { set; private get; }
        public int exchange_minute { set; private get; }
        public int use_score { set; private get; }
    }
    public class score_exchange_resp
    {
        public int remain_score { set; private get; }
        public int remain_minute { set; private get; }
    }
    public class score_rule_req
    {
        public string account { set; private get; }
        public string udid { set; private get; }
    }
    /// <summary>
    /// One scoring rule; UserScore.ScoreRule keeps a list of these.
    /// </summary>
    public class score_rule_resp
    {
        public string type { set; private get; }
        public string desc { set; private get; }
        public int score { set; private get; }
        public int max { set; private get; }
    }
}
