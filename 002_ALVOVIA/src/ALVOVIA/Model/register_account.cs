/*
 * Request and response shapes for registering an account. The request combines credentials,
 * profile fields, the mobile number with its verification code, and source and timing details. The
 * response wraps its payload in one login_resp.
 */
namespace ALVOVIA.Model
{
    public class register_account_req
    {
        public string account { get; set; }

        public string udid { get; set; }

        public string password { get; set; }

        public string nickname { get; set; }

        public string sex { get; set; }

        public string mobile { get; set; }

        public string account_name { get; set; }

        public string account_portrait { get; set; }

        public string verify_code { get; set; }

        public string time_stamp { get; set; }

        public string gain_source { get; set; }

        public int rtn_radom_id { get; set; }

        public string gain_time { get; set; }

        public string idfv { get; set; }
    }

    public class register_account_resp
    {
        /// <summary>
        /// The registration payload arrives nested under result rather than as top-level fields.
        /// </summary>
        public login_resp result { get; set; }
    }
}
