using DSoft.Messaging;

namespace ALVOVIA.BLL.WiFi
{
    /// <summary>
    /// Sets up the network watch of AppNetworkContext.Instance: its ConnectivityImplementation, whose
    /// changes go to AppNetworkContext.ConnectivityChanged and to the bus as ConnectivityChangeNotificationEvent.
    /// A new context's watch replaces the one before (one watch per app).
    /// </summary>
    public class WiFiContext
    {
        static ConnectivityImplementation current;

        public WiFiContext()
        {
            var context = AppNetworkContext.Instance;
            if (current != null)
                current.Dispose();
            current = context.ConnectivityImp = new ConnectivityImplementation();
            context.ConnectivityImp.ConnectivityChanged += context.ConnectivityChanged;
            context.ConnectivityImp.ConnectivityChanged += (sender, e) => MessageBus.Default.Post(new ConnectivityChangeNotificationEvent(e.IsConnected));
        }
    }
}
