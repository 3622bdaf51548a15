/*
 * Shows either a web page or local HTML content, with the same progress bar timers as the account
 * web view. An empty webUrl falls back to a fixed article address. Any value that is not a network
 * URL is treated as content: it is put into the bundled template together with two values fetched
 * by CommonHelper and loaded with the bundle as base. Both a finished load and a failed one start
 * the timer that removes the bar. The error view is laid out and given a tap recognizer.
 */
using System;
using UIKit;
using ObjCRuntime;
using Foundation;
using CoreGraphics;
using DSoft.Messaging;

namespace ALVOVIA {
	[Register ("WiFiWebViewController")]
	public class WiFiWebViewController : UIViewController {
		private nfloat progressValue;
		private UIProgressView progressView;

		public string webUrl;
        /// <summary>
        /// IOS7.0后请尽量使用NSUrlRequest
        /// </summary>
		private NSUrlRequest urlRequest;

		[Outlet]
		UIView vWebError { get; set; }

		[Outlet]
		UIWebView webView { get; set; }

		public WiFiWebViewController () : base ()
		{

		}
		static bool UserInterfaceIdiomIsPhone {
			get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
		}

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();

			// Release any cached data, images, etc that aren't in use.
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			// Null or empty falls back to a fixed network address, so the HTML path below only
			// runs for a non-empty value that is not a URL.
			if (string.IsNullOrEmpty (webUrl))
				webUrl = @"http://app.example/ALVOVIA/protocol/article_detail.html";
			
			this.Title = "动脉快讯";
			this.NavigationController.NavigationBar.Hidden = false;

            // The template file is read and decoded as UTF-8. It is read even when a network page
            // is loaded.
            NSString appbk = NSString.FromData(NSData.FromFile("content_res.htm"), NSStringEncoding.UTF8);
			// The two image path markers are replaced with whatever the two fetches return.
			appbk = appbk.Replace(new NSString("#appbk#"),new NSString( CommonHelper.GetDataFromHttpResponse("/sys/img_path.htm")));
			appbk = appbk.Replace(new NSString("#appbk_path#"), new NSString( CommonHelper.GetDataFromHttpResponse("/sys/img_path_content.htm")));
			// Only for local content does webUrl itself take the place of the content marker.
			if (!Common.URLUtil.IsNetworkUrl(webUrl)) {
				appbk=appbk.Replace(new NSString("#content#"),(NSString)webUrl);
			}

            // Built in both cases. For local content it points at the bundle directory and isn't
            // loaded here.
            this.urlRequest = Common.URLUtil.IsNetworkUrl(webUrl) ? (new NSUrlRequest(new NSUrl(webUrl))) : (new NSUrlRequest (new NSUrl (NSBundle.MainBundle.BundlePath, true)));

			webView.LoadStarted += new EventHandler (webViewLoadStarted);
			webView.LoadFinished += new EventHandler (webViewLoadFinished);
			webView.LoadError += new EventHandler (webViewLoadError);

			// Local HTML gets the bundle directory as its base URL, so relative references in the
			// template resolve against files in the bundle.
			if (Common.URLUtil.IsNetworkUrl(webUrl))
				webView.LoadRequest (this.urlRequest);
			else
				webView.LoadHtmlString (appbk, new NSUrl (NSBundle.MainBundle.BundlePath, true));

			// Starts under a 44 point bar but keeps the whole view height, so it extends 44 points
			// past the bottom.
			vWebError.Frame = new CGRect ((float)0, (float)44, View.Frame.Width, View.Frame.Height);
			vWebError.BackgroundColor = UIColor.White;
			vWebError.UserInteractionEnabled = true;
			vWebError.AddGestureRecognizer (new UITapGestureRecognizer(this.vWebErrorTouch));
		}
		private void webViewLoadStarted (object sender, EventArgs args)
		{
			// A load start creates the progress bar and timer unless a bar is already shown; then it restarts its progress.
			progressValue = 0.0f;
			if (progressView != null) return;
			// Created only once while shown. The timer below ticks every 0.1 seconds until the bar
			// is gone.
			progressView = new UIProgressView (
				new CGRect (0.0f, 43.0f, this.View.Frame.Width, 20.0f));
			View.AddSubview (progressView);

			NSTimer progressTimer = NSTimer.CreateRepeatingScheduledTimer (
				0.1, this.progressMethod);
			NSRunLoop.Main.AddTimer (progressTimer, NSRunLoopMode.Default);

		}
		private void webViewLoadFinished (object sender, EventArgs args)
		{
			// The first tick removes the bar and the next one stops the timer.
			NSTimer progService = NSTimer.CreateRepeatingScheduledTimer (
				TimeSpan.FromSeconds (0.5),
				this.closeProgress);
			NSRunLoop.Main.AddTimer (progService, NSRunLoopMode.Default);
			webView.EvaluateJavascript("document.body.scrollHeight"); 
		}
		private void webViewLoadError (object sender, EventArgs args)
		{
			// A failed load only removes the bar. The error view is not shown here.
			NSTimer progService = NSTimer.CreateRepeatingScheduledTimer (
				TimeSpan.FromSeconds (0.5),
				this.closeProgress);
			NSRunLoop.Main.AddTimer (progService, NSRunLoopMode.Default);
		}

		private void vWebErrorTouch (UITapGestureRecognizer tgr)
		{
		}

		private void progressMethod (NSTimer obj)
		{
			// Each tick adds 0.02 and stops its own timer once the bar has been removed.
			progressValue += 0.02f;
			if (progressView != null) {
				progressView.SetProgress ((float)progressValue, true);
			} else {
				obj.Invalidate ();
			}
		}

		/// <summary>
		/// Removes the bar if it is still there, and stops the timer otherwise.
		/// </summary>
		private void closeProgress (NSTimer obj)
		{
			if (progressView != null) {
				progressView.RemoveFromSuperview ();
				progressView = null;
			} else {
				obj.Invalidate ();
			}
		}

		/// <summary>
		/// Disposes each outlet that is still set and clears it.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (vWebError != null) {
				vWebError.Dispose ();
				vWebError = null;
			}

			if (webView != null) {
				webView.Dispose ();
				webView = null;
			}
		}
	}
}
