/*
 * Base for the connectivity watchers: subclasses supply the state properties and report changes
 * through OnConnectivityChanged, which raises ConnectivityChanged. Reachability is tested by
 * opening a TCP connection and racing it against a delay.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace ALVOVIA.BLL.WiFi
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    /// <summary>
    /// Common part of the connectivity implementations: the change event and the reachability tests.
    /// </summary>
    public abstract class BaseConnectivity : IConnectivity
    {
        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        public abstract bool IsConnected { get; }

        public abstract IEnumerable<ConnectionType> ConnectionTypes { get; }

        public abstract IEnumerable<ulong> Bandwidths { get; }

        public virtual Task<bool> IsReachable(string host, int msTimeout = 5000)
        {
            return IsRemoteReachable(host, 80, msTimeout);
        }

        /// <summary>
        /// True when a TCP connection to host and port opens within msTimeout milliseconds.
        /// </summary>
        public virtual async Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    var connect = client.ConnectAsync(host, port);
                    // WhenAny finishes with whichever task ends first, so only a connect that
                    // beats the delay counts, and client.Connected then tells success from a
                    // failed connect. Example: with msTimeout 5000 a connect taking six seconds
                    // loses and gives false.
                    return await Task.WhenAny(connect, Task.Delay(msTimeout)).ConfigureAwait(false) == connect && client.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        protected virtual void OnConnectivityChanged(bool isConnected)
        {
            // Copying the handler first keeps an unsubscribe between the check and the call from
            // nulling it.
            var h = ConnectivityChanged;
            if (h != null)
                h(this, new ConnectivityChangedEventArgs { IsConnected = isConnected });
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposing)
        {
        }
    }
}
