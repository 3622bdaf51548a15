/*
 * Creates one reachability watch on the default route at the first status query and schedules it
 * on the main run loop. ReachabilityChanged can therefore only be raised after
 * InternetConnectionStatus has been called once. Dispose drops the watch, and the next query
 * creates it again.
 */
using System;
using System.Net;
using CoreFoundation;
using SystemConfiguration;

namespace ALVOVIA.BLL.WiFi
{
    /// <summary>
    /// Reachability of the internet through the default route (0.0.0.0); ReachabilityChanged is raised
    /// when the route's flags change.
    /// </summary>
    public static class Reachability
    {
        static NetworkReachability defaultRoute;

        public static event EventHandler ReachabilityChanged;

        static void OnChange(NetworkReachabilityFlags flags)
        {
            var h = ReachabilityChanged;
            if (h != null)
                h(null, EventArgs.Empty);
        }

        public static NetworkStatus InternetConnectionStatus()
        {
            if (defaultRoute == null)
            {
                defaultRoute = new NetworkReachability(new IPAddress(0));
                defaultRoute.SetNotification(OnChange);
                defaultRoute.Schedule(CFRunLoop.Main, CFRunLoop.ModeDefault);
            }
            NetworkReachabilityFlags flags;
            // Flags that cannot be read, a route that is not reachable, or one that needs a
            // connection first all count as NotReachable.
            if (!defaultRoute.TryGetFlags(out flags) || (flags & NetworkReachabilityFlags.Reachable) == 0
                || (flags & NetworkReachabilityFlags.ConnectionRequired) != 0)
                return NetworkStatus.NotReachable;
            // Example: Reachable with IsWWAN gives the carrier network; Reachable alone gives
            // WiFi.
            if ((flags & NetworkReachabilityFlags.IsWWAN) != 0)
                return NetworkStatus.ReachableViaCarrierDataNetwork;
            return NetworkStatus.ReachableViaWiFiNetwork;
        }

        public static void Dispose()
        {
            if (defaultRoute != null)
            {
                defaultRoute.Dispose();
                defaultRoute = null;
            }
        }
    }

    public static class WifiManager
    {
        public static NetworkStatus CurrentNetworkStatus
        {
            get { return Reachability.InternetConnectionStatus(); }
        }
    }
}
