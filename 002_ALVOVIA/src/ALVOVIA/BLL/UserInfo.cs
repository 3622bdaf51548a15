/*
 * Holds the signed-in user's profile and password. Screens read it through UserCenter.UserInfo and
 * replace it after edits or password resets.
 */
namespace ALVOVIA.BLL
{
    public class UserInfo
    {
        public int Id { get; set; }

        public string City { get; set; }

        public string Account { get; set; }

        public string Nickname { get; set; }

        public string Password { get; set; }

        public string Sex { get; set; }

        public string Portrait { get; set; }

        public string Guid { get; set; }
    }
}
