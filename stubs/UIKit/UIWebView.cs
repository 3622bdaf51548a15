// Stand-in for UIKit's UIWebView: no renderer; a load fetches the page with HttpClient off the main thread,
// keeps the HTML, and reports back on the main loop (events and delegate), printing [web] url -> status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	public class UIWebViewDelegate : NSObject
	{
		[Export("webView:shouldStartLoadWithRequest:navigationType:")] public virtual bool ShouldStartLoad(UIWebView webView, NSUrlRequest request, UIWebViewNavigationType navigationType) { return true; }
		[Export("webViewDidStartLoad:")] public virtual void LoadStarted(UIWebView webView) { }
		[Export("webViewDidFinishLoad:")] public virtual void LoadingFinished(UIWebView webView) { }
		[Export("webView:didFailLoadWithError:")] public virtual void LoadFailed(UIWebView webView, NSError error) { }
	}

	public class UIWebView : UIView
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly List<NSUrlRequest> history = new List<NSUrlRequest>();
		int position = -1;
		int loadId;
		UIScrollView scrollView;

		public UIWebView() { }
		public UIWebView(CGRect frame) : base(frame) { }
		public UIWebView(IntPtr handle) : base(handle) { }

		public virtual UIWebViewDelegate Delegate { get; set; }
		public UIWebLoaderControl ShouldStartLoad { get; set; }
		public event EventHandler LoadStarted;
		public event EventHandler LoadFinished;
		/// <summary>Raised with UIWebErrorArgs (its Error says why).</summary>
		public event EventHandler LoadError;

		public virtual NSUrlRequest Request { get; private set; }
		public virtual bool IsLoading { get; private set; }
		public virtual bool ScalesPageToFit { get; set; }
		public virtual UIDataDetectorType DataDetectorTypes { get; set; }
		public virtual bool AllowsInlineMediaPlayback { get; set; }
		public virtual UIScrollView ScrollView { get { if (scrollView == null) AddSubview(scrollView = new UIScrollView(Bounds)); return scrollView; } }
		/// <summary>The HTML of the page shown (what the stand-in has instead of a rendering).</summary>
		public string Html { get; private set; }
		public virtual bool CanGoBack { get { return position > 0; } }
		public virtual bool CanGoForward { get { return position < history.Count - 1; } }

		public virtual void LoadRequest(NSUrlRequest r) { Load(r, UIWebViewNavigationType.Other, true); }
		public virtual void Reload() { if (Request != null) Load(Request, UIWebViewNavigationType.Reload, false); }
		public virtual void StopLoading() { loadId++; IsLoading = false; }
		public virtual void GoBack() { if (CanGoBack) Load(history[--position], UIWebViewNavigationType.BackForward, false); }
		public virtual void GoForward() { if (CanGoForward) Load(history[++position], UIWebViewNavigationType.BackForward, false); }

		public virtual void LoadHtmlString(string htmlContent, NSUrl baseUrl)
		{
			loadId++;
			Html = htmlContent;
			if (baseUrl != null) Request = new NSUrlRequest(baseUrl);
			Started();
			MainLoop.Post(Finished);
		}

		/// <summary>No script engine: answers document.title and location.href from the page, reloads on
		/// "window.location.href = window.location.href", else "".</summary>
		public virtual string EvaluateJavascript(string script)
		{
			if (script == null) return "";
			if (Regex.IsMatch(script, @"^\s*window\.location\.href\s*=\s*window\.location\.href\s*;?\s*$")) { Reload(); return ""; }
			if (script.Contains("document.title"))
			{
				var m = Regex.Match(Html ?? "", "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				return m.Success ? System.Net.WebUtility.HtmlDecode(m.Groups[1].Value.Trim()) : "";
			}
			if (script.Trim().TrimEnd(';') == "window.location.href" || script.Trim().TrimEnd(';') == "document.location.href")
				return Request?.Url?.AbsoluteString ?? "";
			return "";
		}

		void Started()
		{
			IsLoading = true;
			Delegate?.LoadStarted(this);
			LoadStarted?.Invoke(this, EventArgs.Empty);
		}
		void Finished()
		{
			IsLoading = false;
			Delegate?.LoadingFinished(this);
			LoadFinished?.Invoke(this, EventArgs.Empty);
		}

		void Load(NSUrlRequest r, UIWebViewNavigationType how, bool record)
		{
			if (r == null) throw new ArgumentNullException(nameof(r));
			if (ShouldStartLoad != null && !ShouldStartLoad(this, r, how)) return;
			if (Delegate != null && !Delegate.ShouldStartLoad(this, r, how)) return;
			var id = ++loadId;
			var url = r.Url?.AbsoluteString ?? r.Url?.ToString() ?? "";
			Started();
			Task.Run(async () =>
			{
				string html = null, status, error = null;
				try
				{
					var u = new Uri(url);
					if (u.IsFile) { html = File.ReadAllText(u.LocalPath); status = "200"; }
					else
					{
						using (var resp = await http.GetAsync(u))
						{
							html = await resp.Content.ReadAsStringAsync();
							status = ((int)resp.StatusCode).ToString();
						}
					}
				}
				catch (Exception e) { error = (e.InnerException ?? e).Message; status = "error " + error; }
				MainLoop.Post(() =>
				{
					if (id != loadId) return;
					PhoneLog.Print("[web] " + url + " -> " + status);
					Request = r;
					if (error != null)
					{
						IsLoading = false;
						// In this stub every failure gets the same code, whether it is a timeout,
						// an unknown host or an unreadable file, while Foundation gives such
						// failures distinct NSURLError codes.
						var err = UIKitError.Make("NSURLErrorDomain", -1004, error);
						Delegate?.LoadFailed(this, err);
						LoadError?.Invoke(this, new UIWebErrorArgs(err));
						return;
					}
					Html = html;
					if (record)
					{
						if (position < history.Count - 1) history.RemoveRange(position + 1, history.Count - position - 1);
						history.Add(r); position = history.Count - 1;
					}
					Finished();
				});
			});
		}
	}
}
