namespace ALVOVIA.Model
{
    public class register_account_req
    {
        public string account { get; set; }

        public string udid { get; set; }

        public string password { get; set; }

        public string nickname { get; set; }

        public string sex { get; set; }
    }

    public class register_account_resp
    {
    }
}
