/*
 * Declares a disposable connectivity service and a reachability enum. The service reports whether
 * a connection exists, tests host or host-and-port reachability with a millisecond timeout that
 * defaults to 5000, and lists the current connection types and bandwidths.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ALVOVIA.BLL.WiFi
{
	public enum ConnectionType
	{
		Cellular,
		WiFi,
		Desktop,
		Wimax,
		Other
	}

	public interface IConnectivity : IDisposable
	{
		bool IsConnected { get; }

		Task<bool> IsReachable(string host, int msTimeout = 5000);

		Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000);

		IEnumerable<ConnectionType> ConnectionTypes { get; }

		IEnumerable<ulong> Bandwidths { get; }
	}

	public enum NetworkStatus
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaWiFiNetwork
	}
}
