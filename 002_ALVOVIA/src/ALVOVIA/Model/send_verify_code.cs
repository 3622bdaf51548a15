/*
 * Request and response shapes for sending a verification code to a mobile number.
 * ForgetPasswordViewController keeps the returned verify_code for a local check.
 */
namespace ALVOVIA.Model
{
    public class send_verify_code_req
    {
        public string udid { get; set; }

        public string mobile { get; set; }

        public string time_stamp { get; set; }
    }

    public class send_verify_code_resp
    {
        public int result { get; set; }

        public string Desc { get; set; }

        public string verify_code { get; set; }
    }
}
