// Stand-in for SystemConfiguration.NetworkReachability: reads this machine's network interfaces instead of the phone's radios.
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using CoreFoundation;
using Foundation;

namespace SystemConfiguration
{
	[Flags]
	public enum NetworkReachabilityFlags : uint
	{
		TransientConnection = 1 << 0, Reachable = 1 << 1, ConnectionRequired = 1 << 2, ConnectionOnTraffic = 1 << 3,
		InterventionRequired = 1 << 4, ConnectionOnDemand = 1 << 5, IsLocalAddress = 1 << 16, IsDirect = 1 << 17,
		IsWWAN = 1 << 18, ConnectionAutomatic = ConnectionOnTraffic,
	}

	public enum StatusCode { OK = 0, Failed = 1001, InvalidArgument = 1002, AccessError = 1003, NoKey = 1004, KeyExists = 1005, Locked = 1006, NeedLock = 1007, NoStoreSession = 2001, NoStoreServer = 2002, NotifierActive = 2003, NoPrefsSession = 3001, PrefsBusy = 3002, NoConfigFile = 3003, NoLink = 3004, Stale = 3005, MaxLink = 3006, ReachabilityUnknown = 4001, ConnectionNoService = 5001, ConnectionIgnore = 5002 }

	/// <summary>
	/// Reachable when an interface other than loopback is up with an address. For a loopback address (or the name
	/// "localhost") it is reachable through loopback, local and direct. Any other host name or address is judged by the
	/// interfaces alone (no lookup); an address on a local subnet is also direct. A cellular (PPP/WWAN) interface adds IsWWAN.
	/// Notifications: once scheduled, the flags are read again every 2 s on the main loop's timers and the callback is
	/// called when they changed.
	/// </summary>
	public class NetworkReachability : IDisposable
	{
		public delegate void Notification(NetworkReachabilityFlags flags);

		static readonly TimeSpan CheckEvery = TimeSpan.FromSeconds(2);
		readonly IPAddress address;
		Notification callback;
		object timer;
		NetworkReachabilityFlags last;
		bool disposed;

		public NetworkReachability(IPAddress ip) { address = ip ?? throw new ArgumentNullException(nameof(ip)); }
		public NetworkReachability(IPAddress localAddress, IPAddress remoteAddress) : this(remoteAddress ?? localAddress) { }
		public NetworkReachability(string address)
		{
			if (address == null) throw new ArgumentNullException(nameof(address));
			IPAddress ip;
			this.address = string.Equals(address, "localhost", StringComparison.OrdinalIgnoreCase) ? IPAddress.Loopback
				: IPAddress.TryParse(address, out ip) ? ip : null;
		}

		public bool TryGetFlags(out NetworkReachabilityFlags flags) { flags = Read(); return !disposed; }

		public StatusCode GetFlags(out NetworkReachabilityFlags flags)
		{
			flags = Read();
			return disposed ? StatusCode.InvalidArgument : StatusCode.OK;
		}

		NetworkReachabilityFlags Read()
		{
			if (disposed) return 0;
			if (address != null && IPAddress.IsLoopback(address))
				return NetworkReachabilityFlags.Reachable | NetworkReachabilityFlags.IsLocalAddress | NetworkReachabilityFlags.IsDirect;
			NetworkInterface[] up;
			try
			{
				up = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up
					&& n.NetworkInterfaceType != NetworkInterfaceType.Loopback
					&& n.GetIPProperties().UnicastAddresses.Any(a => !IPAddress.IsLoopback(a.Address))).ToArray();
			}
			catch (NetworkInformationException) { return 0; }
			if (up.Length == 0) return 0;
			var flags = NetworkReachabilityFlags.Reachable;
			if (up.All(n => n.NetworkInterfaceType == NetworkInterfaceType.Ppp || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp2))
				flags |= NetworkReachabilityFlags.IsWWAN;
			if (address != null && !address.Equals(IPAddress.Any) && !address.Equals(IPAddress.IPv6Any))
				foreach (var n in up)
					foreach (var a in n.GetIPProperties().UnicastAddresses)
					{
						if (a.Address.Equals(address)) flags |= NetworkReachabilityFlags.IsLocalAddress | NetworkReachabilityFlags.IsDirect;
						else if (SameSubnet(a, address)) flags |= NetworkReachabilityFlags.IsDirect;
					}
			return flags;
		}

		static bool SameSubnet(UnicastIPAddressInformation local, IPAddress other)
		{
			if (local.Address.AddressFamily != other.AddressFamily || other.AddressFamily != AddressFamily.InterNetwork) return false;
			byte[] a = local.Address.GetAddressBytes(), b = other.GetAddressBytes();
			int bits = local.PrefixLength;
			for (int i = 0; i < 4; i++, bits -= 8)
			{
				int mask = bits >= 8 ? 0xff : bits <= 0 ? 0 : (0xff << (8 - bits)) & 0xff;
				if ((a[i] & mask) != (b[i] & mask)) return false;
			}
			return true;
		}

		public StatusCode SetNotification(Notification callback)
		{
			if (disposed) return StatusCode.InvalidArgument;
			this.callback = callback;
			return StatusCode.OK;
		}

		public bool Schedule() { return Schedule(CFRunLoop.Current, CFRunLoop.ModeDefault); }

		/// <summary>Starts the checks on the main loop; the first change from the flags read now is reported.</summary>
		public bool Schedule(CFRunLoop runLoop, string mode)
		{
			if (disposed) return false;
			if (timer != null) return true;
			last = Read();
			timer = MainLoop.Schedule(CheckEvery, () =>
			{
				if (disposed || timer == null) return null;
				var now = Read();
				if (now != last) { last = now; callback?.Invoke(now); }
				return CheckEvery;
			});
			return true;
		}

		public bool Unschedule() { return Unschedule(CFRunLoop.Current, CFRunLoop.ModeDefault); }
		public bool Unschedule(CFRunLoop runLoop, string mode)
		{
			if (timer == null) return false;
			MainLoop.Cancel(timer);
			timer = null;
			return true;
		}

		public void Dispose()
		{
			Unschedule();
			callback = null;
			disposed = true;
		}
	}
}
