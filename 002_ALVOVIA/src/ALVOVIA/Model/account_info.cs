/*
 * Request and response shapes for fetching an account's profile. The response carries nickname,
 * sex, portrait URL, a selected category list and a guid.
 */
namespace ALVOVIA.Model
{
    public class account_info_req
    {
        public string account { get; set; }

        public string udid { get; set; }
    }

    public class account_info_resp
    {
        public string nickname { get; set; }

        public string sex { get; set; }

        public string portrait_url { get; set; }

        public string sel_catid_list { get; set; }

        public string guid { get; set; }
    }
}
