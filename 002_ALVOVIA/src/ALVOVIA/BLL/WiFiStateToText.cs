/*
 * Has no state or behavior beyond a public parameterless constructor.
 */
namespace ALVOVIA.BLL
{
    public class WiFiStateToText
    {
        public WiFiStateToText()
        {
        }
    }
}
