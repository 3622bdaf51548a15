using ALVOVIA;

namespace ALVOVIA.Model
{
    /// <summary>
    /// Response model with no fields. Unlike the other models here, it lives in ALVOVIA.Model.
    /// </summary>
    public class set_account_info_resp
    {
        public set_account_info_resp()
        {

        }
    }
}
