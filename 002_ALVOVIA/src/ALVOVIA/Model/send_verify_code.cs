namespace ALVOVIA.Model
{
    public class send_verify_code_req
    {
        public string udid { get; set; }

        public string mobile { get; set; }
    }

    public class send_verify_code_resp
    {
        public string verify_code { get; set; }
    }
}
