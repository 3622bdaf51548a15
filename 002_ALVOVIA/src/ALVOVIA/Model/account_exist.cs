namespace ALVOVIA.Model
{
    public class account_exist_req
    {
        public string account { get; set; }

        public string udid { get; set; }
    }

    public class account_exist_resp
    {
    }
}
