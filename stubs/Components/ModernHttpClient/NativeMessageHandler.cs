// Stand-in for the ModernHttpClient component: the platform HTTP handler and its cookie store, over .NET's HttpClientHandler.
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace ModernHttpClient
{
	/// <summary>Keeps cookies for the handlers that share it.</summary>
	public class NativeCookieHandler
	{
		internal readonly CookieContainer Container = new CookieContainer();

		public IList<Cookie> Cookies
		{
			get { var list = new List<Cookie>(); foreach (Cookie c in Container.GetAllCookies()) list.Add(c); return list; }
		}

		public void SetCookie(Cookie cookie) { Container.Add(cookie); }

		public void SetCookies(IEnumerable<Cookie> cookies) { foreach (var c in cookies) Container.Add(c); }
	}

	/// <summary>An HttpClientHandler that keeps its cookies in a NativeCookieHandler when given one; the other flags are accepted and ignored.</summary>
	public class NativeMessageHandler : HttpClientHandler
	{
		public NativeMessageHandler() : this(false, false, null) { }

		public NativeMessageHandler(bool throwOnCaptiveNetwork, bool customSSLVerification, NativeCookieHandler cookieHandler = null)
		{
			if (cookieHandler != null) { UseCookies = true; CookieContainer = cookieHandler.Container; }
		}
	}
}
