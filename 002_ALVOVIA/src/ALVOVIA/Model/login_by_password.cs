/*
 * Request fields for logging in with a password; the response class declares no members.
 */
namespace ALVOVIA.Model
{
    public class login_by_password_req
    {
        public string account { get; set; }

        public string udid { get; set; }

        public string password { get; set; }
    }

    public class login_by_password_resp
    {
    }
}
