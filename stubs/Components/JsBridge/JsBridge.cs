// Stand-in for the cdeutsch JsBridge component (JsBridge.iOS.Unified): named events between a web page and native code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Foundation;
using UIKit;

namespace cdeutsch
{
	/// <summary>Marks an object the page may call; kept in JsBridgeViewController.Container.</summary>
	public interface IJsApi { }

	/// <summary>An event from the page: its name and its argument (the text after '?' in the bridge URL).</summary>
	public class FireEventData
	{
		public string name { get; set; }
		public object args { get; set; }
	}

	/// <summary>A native handler bound to one event name; see JsBridge.BindFireEventCustomHandler.</summary>
	public class FireEventCustomHandler
	{
		public string EventName { get; internal set; }
		public event Action<FireEventData> OnFireEventCustomCallback;
		internal void Raise(FireEventData data) { OnFireEventCustomCallback?.Invoke(data); }
	}

	/// <summary>Registry of the page-callable objects.</summary>
	public class JsApiContainer
	{
		readonly List<object> instances = new List<object>();
		public void Register(object instance) { lock (instances) instances.Add(instance); }
		public int GetCount<T>() { lock (instances) return instances.OfType<T>().Count(); }
		public IEnumerable<T> GetInstances<T>() { lock (instances) return instances.OfType<T>().ToList(); }
		public void Unregister(Type type) { lock (instances) instances.RemoveAll(i => i.GetType() == type); }
	}

	public static class JsBridgeViewController
	{
		public static readonly JsApiContainer Container = new JsApiContainer();
	}

	/// <summary>
	/// Pages send an event by loading "jsbridge://&lt;event name&gt;?&lt;argument&gt;" (argument URL-encoded);
	/// JSBridgeWebViewDelegate.ShouldStartLoad catches it and calls FireEvent. Listeners run on the main loop.
	/// Listeners added with AddEventListener belong to that web view; handlers from BindFireEventCustomHandler
	/// hear the event from every web view (the view they were bound on only gets the bridge enabled).
	/// </summary>
	public static class JsBridgeExtensions
	{
		public const string Scheme = "jsbridge";
		static readonly ConditionalWeakTable<UIWebView, Dictionary<string, List<Action<FireEventData>>>> listeners = new ConditionalWeakTable<UIWebView, Dictionary<string, List<Action<FireEventData>>>>();
		static readonly List<FireEventCustomHandler> handlers = new List<FireEventCustomHandler>();

		/// <summary>Makes the web view's loads go through a JSBridgeWebViewDelegate (which forwards to the delegate it replaces).</summary>
		public static void EnableJsBridge(this UIWebView webView)
		{
			if (!(webView.Delegate is global::JsBridge.iOS.Unified.JSBridgeWebViewDelegate))
				webView.Delegate = new global::JsBridge.iOS.Unified.JSBridgeWebViewDelegate(webView, webView.Delegate);
		}

		public static void AddEventListener(this UIWebView webView, string eventName, Action<FireEventData> listener)
		{
			var byName = listeners.GetOrCreateValue(webView);
			lock (byName)
			{
				if (!byName.ContainsKey(eventName)) byName[eventName] = new List<Action<FireEventData>>();
				byName[eventName].Add(listener);
			}
		}

		public static void RemoveEventListener(this UIWebView webView, string eventName, Action<FireEventData> listener)
		{
			var byName = listeners.GetOrCreateValue(webView);
			lock (byName) if (byName.ContainsKey(eventName)) byName[eventName].Remove(listener);
		}

		/// <summary>Returns a new T that hears eventName; enables the bridge on the web views under view.</summary>
		public static T BindFireEventCustomHandler<T>(this UIView view, string eventName) where T : FireEventCustomHandler, new()
		{
			var handler = new T { EventName = eventName };
			lock (handlers) handlers.Add(handler);
			EnableUnder(view);
			return handler;
		}

		static void EnableUnder(UIView view)
		{
			if (view == null) return;
			if (view is UIWebView web) web.EnableJsBridge();
			foreach (var sub in view.Subviews) EnableUnder(sub);
		}

		/// <summary>Calls the listeners of eventName with args: the web view's own, then the bound handlers.</summary>
		public static void FireEvent(this UIWebView webView, string eventName, object args)
		{
			var data = new FireEventData { name = eventName, args = args };
			var calls = new List<Action<FireEventData>>();
			if (webView != null && listeners.TryGetValue(webView, out var byName))
				lock (byName) if (byName.TryGetValue(eventName, out var list)) calls.AddRange(list);
			lock (handlers) calls.AddRange(handlers.Where(h => h.EventName == eventName).Select(h => (Action<FireEventData>)h.Raise));
			MainLoop.Invoke(() => { foreach (var call in calls) call(data); });
		}
	}
}

namespace JsBridge.iOS.Unified
{
	/// <summary>The web view delegate that catches bridge URLs; everything else goes to the inner delegate, if any.</summary>
	public class JSBridgeWebViewDelegate : UIWebViewDelegate
	{
		readonly UIWebView webView;
		readonly UIWebViewDelegate inner;

		public JSBridgeWebViewDelegate(UIWebView webView, UIWebViewDelegate inner = null) { this.webView = webView; this.inner = inner; }

		public void LoadRequest(NSUrlRequest request) { webView.LoadRequest(request); }

		public override void LoadStarted(UIWebView webView) { inner?.LoadStarted(webView); }
		public override void LoadingFinished(UIWebView webView) { inner?.LoadingFinished(webView); }
		public override void LoadFailed(UIWebView webView, NSError error) { inner?.LoadFailed(webView, error); }

		public override bool ShouldStartLoad(UIWebView webView, NSUrlRequest request, UIWebViewNavigationType navigationType)
		{
			var url = request?.Url?.AbsoluteString;
			if (url == null || !url.StartsWith(cdeutsch.JsBridgeExtensions.Scheme + "://", StringComparison.OrdinalIgnoreCase))
				return inner == null || inner.ShouldStartLoad(webView, request, navigationType);
			var rest = url.Substring(cdeutsch.JsBridgeExtensions.Scheme.Length + 3);
			int q = rest.IndexOf('?');
			string name = Uri.UnescapeDataString(q < 0 ? rest : rest.Substring(0, q)).TrimEnd('/');
			string args = q < 0 ? null : Uri.UnescapeDataString(rest.Substring(q + 1));
			cdeutsch.JsBridgeExtensions.FireEvent(webView, name, args);
			return false;
		}
	}
}
