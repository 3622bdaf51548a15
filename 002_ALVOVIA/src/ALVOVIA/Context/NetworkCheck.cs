/*
 * Maps the Reachability status onto NetState for callers of this namespace.
 */
using ALVOVIA.BLL.WiFi;

namespace ALVOVIA.Context
{
    public enum NetState
    {
        NotReachable,
        ReachableViaWiFi,
        ReachableViaWWAN
    }
}

namespace ALVOVIA
{
    public static class NetworkCheck
    {
        public static ALVOVIA.Context.NetState GetNetWorkStatus()
        {
            switch (Reachability.InternetConnectionStatus())
            {
                case NetworkStatus.ReachableViaWiFiNetwork:
                    return ALVOVIA.Context.NetState.ReachableViaWiFi;
                case NetworkStatus.ReachableViaCarrierDataNetwork:
                    return ALVOVIA.Context.NetState.ReachableViaWWAN;
                // Any status other than the two reachable ones, NotReachable included, ends here.
                default:
                    return ALVOVIA.Context.NetState.NotReachable;
            }
        }
    }
}
