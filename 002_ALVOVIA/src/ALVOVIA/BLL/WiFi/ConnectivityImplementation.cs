/*
 * Tracks whether the internet is reachable by listening to the reachability change event and
 * comparing each new status with the last one seen. UpdateConnected is the one place that
 * refreshes the cached flag and raises the base class's change notification; the constructor, the
 * event handler and CheckNetwork all go through it. ConnectionType and ConnectionTypes query the
 * status afresh on each read. Dispose detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.Net;

using Foundation;
using SystemConfiguration;
using System.Threading.Tasks;
using System.Net.Sockets;

namespace ALVOVIA.BLL.WiFi
{
    public class ConnectivityImplementation : BaseConnectivity
    {
        bool isConnected;
        NetworkStatus previousInternetStatus;
        bool disposed;
        public ConnectivityImplementation()
        {
            Reachability.ReachabilityChanged += ReachabilityChanged;
            // Passing false records the starting status without raising a change, so subscribers
            // hear only of later transitions.
            UpdateConnected(false);
        }


        private void ReachabilityChanged(object sender, EventArgs e)
        {
            UpdateConnected();
        }

        private void UpdateConnected(bool triggerChange = true)
        {
            var status = Reachability.InternetConnectionStatus();
            isConnected = status != NetworkStatus.NotReachable;

            // Compares the raw status, not the flag. Moving from Wi-Fi to carrier data changes the
            // status while isConnected stays true, so OnConnectivityChanged(true) still fires.
            if (triggerChange && status != previousInternetStatus)
            {
                OnConnectivityChanged(isConnected);
            }
            previousInternetStatus = status;
        }

        public void CheckNetwork()
        {
            UpdateConnected();
        }

        public override bool IsConnected
        {
            get
            {
                // Returns the value from the last UpdateConnected call, not a fresh query; call
                // CheckNetwork first for a current reading.
                return isConnected;
            }
        }

        public ConnectionType ConnectionType
        {
            get
            {
                var reachability = Reachability.InternetConnectionStatus();

                if (reachability == NetworkStatus.ReachableViaWiFiNetwork)
                    return ConnectionType.WiFi;

                if (reachability == NetworkStatus.ReachableViaCarrierDataNetwork)
                    return ConnectionType.Cellular;

                // Covers NotReachable as well as any status other than Wi-Fi or carrier data.
                return ConnectionType.Other;
            }
        }


        public override IEnumerable<ConnectionType> ConnectionTypes
        {
            get
            {
                var status = Reachability.InternetConnectionStatus();
                // Yields at most one item, and the sequence is empty when the network is
                // unreachable.
                if (status == NetworkStatus.ReachableViaCarrierDataNetwork)
                    yield return ConnectionType.Cellular;
                if (status == NetworkStatus.ReachableViaWiFiNetwork)
                    yield return ConnectionType.WiFi;
            }
        }

        public override IEnumerable<ulong> Bandwidths
        {
            get { yield break; }
        }


        /// <summary>
        /// Runs the connect on a separate task and waits up to msTimeout milliseconds (5000 by
        /// default) for the Completed callback. It returns whether that callback reported
        /// SocketError.Success, and the connected socket is closed at once. Any exception from the
        /// task ends in false.
        /// </summary>
        async Task<bool> PortTest(string host, int port, int msTimeout = 5000)
        {
            try
            {
                return await Task.Factory.StartNew<bool>(() =>
                {
                    bool ret = false;
                    var reachable = false;
                    //done flag 
                    using (var clientDone = new System.Threading.ManualResetEvent(false))
                    {
                        using (var socketEventArg = new SocketAsyncEventArgs
                        {
                            RemoteEndPoint = new DnsEndPoint(host, port),
                            UserToken = reachable
                        })
                        {

                            //inline event handler for completed event
                            socketEventArg.Completed += (s, e) =>
                            {

                                //Retrieve the result of this request
                                reachable = e.SocketError == SocketError.Success;
                                e.ConnectSocket?.Close();

                                //signal event
                                clientDone.Set();
                            };

                            //try to connect
                            if (Socket.ConnectAsync(SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp, socketEventArg))
                            {
                                //wait for timeout or server response
                                clientDone.WaitOne(msTimeout);
                            }

                            ret = reachable;
                        }
                    }

                    return ret;

                });
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        public override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            // Set before the cleanup, so a second call returns at once and the handler is detached
            // only once.
            disposed = true;
            Reachability.ReachabilityChanged -= ReachabilityChanged;
            Reachability.Dispose();
        }
    }
}
