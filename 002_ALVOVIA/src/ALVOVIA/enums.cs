/*
 * Data classes for looking up one article and for reporting time used. Every property has a public
 * setter and a private getter, so code outside these classes can only assign values.
 */
namespace ALVOVIA
{
    public class article_by_id_resp
    {
        public string id { set; private get; }

        public string title { set; private get; }

        public string content_type { set; private get; }

        public string img_url { set; private get; }

        public string zhaiyao { set; private get; }

        public string content_url { set; private get; }
    }
    public class article_by_id_req
    {
        public string account { set; private get; }

        public string udid { set; private get; }

        public string article_id { set; private get; }
    }
}

namespace ALVOVIA.Model
{
    public class time_use_req
    {
        public string account { set; private get; }

        public string udid { set; private get; }
        /// <summary>
        /// Minutes of time used; the response returns the minutes left.
        /// </summary>
        public int minute { set; private get; }
    }
    public class time_use_resp
    {
        public int remain_minute { set; private get; }
    }
}
