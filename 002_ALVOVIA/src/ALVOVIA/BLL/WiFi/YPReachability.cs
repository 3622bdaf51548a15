/*
 * Static-only holder; the private constructor stops outside code from creating instances.
 */
using SystemConfiguration;

namespace ALVOVIA.BLL.WiFi
{
    public class YPReachability
    {
        private YPReachability()
        {
        }

        public static void CapativePortalCheck()
        {
        }
    }
}
