using DSoft.Messaging;

namespace ALVOVIA.BLL.WiFi
{
    /// <summary>
    /// Sets up the network watch of AppNetworkContext.Instance: its ConnectivityImplementation, whose
    /// changes go to AppNetworkContext.ConnectivityChanged and to the bus as ConnectivityChangeNotificationEvent.
    /// </summary>
    public class WiFiContext
    {
        public WiFiContext()
        {
            var context = AppNetworkContext.Instance;
            context.ConnectivityImp = new ConnectivityImplementation();
            context.ConnectivityImp.ConnectivityChanged += context.ConnectivityChanged;
            context.ConnectivityImp.ConnectivityChanged += (sender, e) => MessageBus.Default.Post(new ConnectivityChangeNotificationEvent(e.IsConnected));
        }
    }
}
