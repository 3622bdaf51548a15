/*
 * Process-wide holder of network state, reached through Instance once Init has run. Before that,
 * Instance is null, because the constructor is private and Init is the only place that creates it.
 * Init also hooks three bus event types to the instance's handler methods. CheckNetwork turns a
 * reachability probe into InternetState. The remaining fields hold CMCC login data, location,
 * connectivity and the Wi-Fi address for other code to set and read.
 */
using System.Collections.Generic;
using ALVOVIA.BLL.WiFi;
using Foundation;
using System.Net.Http;
using ALVOVIA;
using UIKit;

namespace ALVOVIA.BLL
{
    public class AppNetworkContext
    {
        InternetStateEnum internetState;
        InUseNetworkTypeEnum inUseNetworkType;
        string currentSsid;
        AuthStateEnum authState;
        /// <summary>
        /// This is the same list that the set-only CurrentPhones property assigns; readers use this
        /// field directly.
        /// </summary>
        public List<ALVOVIA.Model.cmcc_passport_resp> currentPhones;

        public InUseCmccInfomation InUseCmccInfo;
        public LocationManager locationMgr;

        /// <summary>
        /// Init does not create this, so it stays null until other code assigns it.
        /// </summary>
        public ConnectivityImplementation ConnectivityImp;

        public string CurrentWifiIp;

        AppNetworkContext()
        {
           
        }

        static AppNetworkContext instance = null;
        public static AppNetworkContext Instance { get { return instance; } }

        /// <summary>
        /// Each call replaces any earlier instance. It also constructs a WiFiContext without
        /// keeping a reference to it, and registers the context's bus handlers.
        /// </summary>
        public static void Init()
        {
            instance = new AppNetworkContext();
            new WiFiContext();
            // Handlers are bound to the new instance, and this method removes none registered by
            // an earlier call.
            DSoft.Messaging.MessageBus.Default.Register<CaptivePortalCheckResultEvent>(instance.CaptivePortalCheckResultEventHandler);
            DSoft.Messaging.MessageBus.Default.Register<AuthResultEvent>(instance.AuthResultEventHandler);
            DSoft.Messaging.MessageBus.Default.Register<LocationChangeEvent>(instance.LocationChangeEventHandler);
        }

        public InternetStateEnum InternetState { get { return internetState; } set { internetState = value; } }
        public InUseNetworkTypeEnum InUseNetworkType { set { inUseNetworkType = value; } }
        public string CurrentSsid { set { currentSsid = value; } }
        public AuthStateEnum AuthState { set { authState = value; } }

        public LocationManager LocationMgr { get { return locationMgr; } }

        public void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e){
        }

        public void CheckNetwork()
        {
            ALVOVIA.Context.NetState state = NetworkCheck.GetNetWorkStatus();

            // Only the unreachable case writes InternetState; any other status leaves the earlier
            // value in place.
            if (state == ALVOVIA.Context.NetState.NotReachable)
            {
                this.InternetState = InternetStateEnum.NoNetwork;
            }
        }

        public void CaptivePortalCheckResultEventHandler(object sender, DSoft.Messaging.MessageBusEvent e) {
        }

        public void AuthResultEventHandler(object sender, DSoft.Messaging.MessageBusEvent e) {
        }

        public void LocationChangeEventHandler(object sender, DSoft.Messaging.MessageBusEvent e) { 
        }

        public List<ALVOVIA.Model.cmcc_passport_resp> CurrentPhones
        {
            set { currentPhones = value; }
        }

        private void SavePhoneCache(List<ALVOVIA.Model.cmcc_passport_resp> phoneList)
        {
        }
    }
}
