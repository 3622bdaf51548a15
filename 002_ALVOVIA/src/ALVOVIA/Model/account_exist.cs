/*
 * Request and response shapes for asking whether an account exists. The response carries an
 * integer result and a description.
 */
namespace ALVOVIA.Model
{
    public class account_exist_req
    {
        public string account { get; set; }

        public string udid { get; set; }

        public string mobile { get; set; }

        public string time_stamp { get; set; }
    }

    public class account_exist_resp
    {
        public int result { get; set; }

        public string Desc { get; set; }
    }
}
