/*
 * Shows one page in a web view, with a progress bar that only estimates progress and an error view
 * laid over it. ViewDidLoad builds the request once, attaches the load handlers and loads the
 * page. Each later retry reuses that same request. A load start adds the bar and a 0.1 second
 * timer that raises progressValue. A load finish starts a 0.5 second timer that removes the bar.
 * Both timers stop themselves on the first tick that finds progressView null, so that field is the
 * state they share.
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;
using cdeutsch;

namespace ALVOVIA
{
    [Register("AccountWebViewController")]
    public class AccountWebViewController : UIViewController
    {
        /// <summary>
        /// Grows by 0.02 on each 0.1 second tick, so it reaches 1.0 after 50 ticks, about five
        /// seconds. Each load start resets it to zero.
        /// </summary>
        private nfloat progressValue;
        /// <summary>
        /// Null whenever no bar is on screen; both timers use this null as their signal to
        /// invalidate.
        /// </summary>
        private UIProgressView progressView;

        /// <summary>
        /// Read only once, in ViewDidLoad, so it has to be assigned before the view loads.
        /// </summary>
        public string webUrl;
        /// <summary>
        /// IOS7.0后请尽量使用NSUrlRequest
        /// </summary>
        private NSUrlRequest urlRequest;

        [Outlet]
        UIView vWebError { get; set; }

        [Outlet]
        UIWebView webView { get; set; }

        public AccountWebViewController() : base()
        {

        }
        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }
        public override void DidReceiveMemoryWarning()
        {
            // Releases the view if it doesn't have a superview.
            base.DidReceiveMemoryWarning();

            // Release any cached data, images, etc that aren't in use.
        }
        public override void ViewDidLoad()
        {
            webView.AutoresizingMask = UIViewAutoresizing.FlexibleTopMargin | UIViewAutoresizing.FlexibleWidth;

            // Only an address that URLUtil accepts as a network URL is requested. Any other value,
            // including null, falls back to a request for the app bundle path, so webUrl itself is
            // not loaded in that case.
            this.urlRequest = Common.URLUtil.IsNetworkUrl(webUrl) ? (new NSUrlRequest(new NSUrl(webUrl))) : (new NSUrlRequest(new NSUrl(NSBundle.MainBundle.BundlePath)));

            // The handlers are attached before LoadRequest below, so the start of the very first
            // load already reaches webViewLoadStarted.
            webView.LoadStarted += new EventHandler(webViewLoadStarted);
            webView.LoadFinished += new EventHandler(webViewLoadFinished);
            webView.LoadError += new EventHandler(webViewLoadError);
            webView.EnableJsBridge();

            webView.LoadRequest(this.urlRequest);

            base.ViewDidLoad();
        }
        public override void DidMoveToParentViewController(UIViewController parent)
        {
            base.DidMoveToParentViewController(parent);
            // parent is null when the controller leaves its parent, and then nothing is laid out.
            // Otherwise the error view starts under a 44 point bar and fills the rest: a 320 by
            // 568 parent gives the frame (0, 44, 320, 524).
            if (parent != null)
                vWebError.Frame = new CGRect((float)0, (float)44, parent.View.Frame.Width, parent.View.Frame.Height - 44);
        }
        private void webViewLoadStarted(object sender, EventArgs args)
        {
            progressValue = 0.0f;
            // A second load start while a bar is still shown only resets progress, so no second
            // bar or timer is created.
            if (progressView != null) return;
            progressView = new UIProgressView(
                new CGRect(0.0f, 43.0f, this.View.Frame.Width, 20.0f));
            View.AddSubview(progressView);

            NSTimer progressTimer = NSTimer.CreateRepeatingScheduledTimer(
                0.1, this.progressMethod);
            NSRunLoop.Main.AddTimer(progressTimer, NSRunLoopMode.Default);

        }
        private void webViewLoadFinished(object sender, EventArgs args)
        {
            // The first tick removes the bar. The next tick finds progressView null and
            // invalidates the timer. Each finished load starts its own timer of this kind.
            NSTimer progService = NSTimer.CreateRepeatingScheduledTimer(
                TimeSpan.FromSeconds(0.5),
                this.closeProgress);
            NSRunLoop.Main.AddTimer(progService, NSRunLoopMode.Default);
        }

        /// <summary>
        /// Shows the error view and retries the request on the web view.
        /// </summary>
        private void webViewLoadError(object sender, EventArgs args)
        {
            this.vWebError.Hidden = false;
            this.webView.LoadRequest(this.urlRequest);
        }

        private void vWebErrorTouch(UITapGestureRecognizer tgr)
        {
            this.vWebError.Hidden = true;
            this.webView.LoadRequest(this.urlRequest);
        }

        /// <summary>
        /// When the bar has already been removed, the tick invalidates its own timer, so progress
        /// timers left over from earlier loads stop as well.
        /// </summary>
        private void progressMethod(NSTimer obj)
        {
            progressValue += 0.02f;
            if (progressView != null)
            {
                progressView.SetProgress((float)progressValue, true);
            }
            else
            {
                obj.Invalidate();
            }

        }

        /// <summary>
        /// Removes the bar on its first tick and stops on the following one. If another timer
        /// already removed the bar, it stops straight away.
        /// </summary>
        private void closeProgress(NSTimer obj)
        {
            if (progressView != null)
            {
                progressView.RemoveFromSuperview();
                progressView = null;
            }
            else
            {
                obj.Invalidate();
            }
        }

        /// <summary>
        /// Disposes each outlet that is still set and clears it, so a second call skips views that
        /// are already released.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (vWebError != null)
            {
                vWebError.Dispose();
                vWebError = null;
            }

            if (webView != null)
            {
                webView.Dispose();
                webView = null;
            }
        }
    }

}
