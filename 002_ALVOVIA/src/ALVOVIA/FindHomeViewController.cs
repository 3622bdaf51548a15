/*
 * Shows the page at ApiGlobal.WebSiteNavUri with a thin progress bar and an error overlay. Load
 * events from the web view drive the bar through a chain of short one-shot timers. A load error
 * reveals the overlay. Tapping the overlay reloads the current page when its address is a network
 * URL. The navigation bar is hidden once the controller is placed in a parent.
 */
using Foundation;
using System;
using UIKit;


using ALVOVIA;
using ALVOVIA.Common;
using ALVOVIA.BLL;

using System.Drawing;
using CoreGraphics;

namespace ALVOVIA
{
    [Register("FindHomeViewController")]
    public class FindHomeViewController : BaseViewController
    {
        private nfloat progressValue = 0;
        private UIProgressView progressView;
        private NSUrlRequest urlRequest = null;
        private nint status = 0;

        public FindHomeViewController()
            : base()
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

        /// <summary>
        /// Handlers are attached before the first request, so the LoadStarted of that first load
        /// reaches them.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            var gr = new UITapGestureRecognizer(vWebErrorTouch);
            vWebError.AddGestureRecognizer(gr);

            progressView = new UIProgressView(new CGRect(0, 0, View.Frame.Size.Width, 2));

            progressView.Progress = 0;

            webView.LoadStarted += new EventHandler(webViewLoadStarted);
            webView.LoadFinished += new EventHandler(webViewLoadFinished);
            webView.LoadError += new EventHandler(webViewLoadError);
            webView.LoadRequest(new NSUrlRequest(new NSUrl(ApiGlobal.WebSiteNavUri)));
        }

        /// <summary>
        /// NavigationController is read only when a parent is given; moving out of a parent does
        /// nothing here.
        /// </summary>
        public override void DidMoveToParentViewController(UIViewController parent)
        {
            base.DidMoveToParentViewController(parent);
            if (parent == null)
            {

            }
            else
            {
                NavigationController.SetNavigationBarHidden(true, false);
            }
        }

        /// <summary>
        /// Each load start restarts the bar at 0 and schedules the first tick 10 ms later.
        /// </summary>
        void webViewLoadStarted(object sender, EventArgs args)
        {
            progressValue = 0;
            NSTimer.CreateScheduledTimer(TimeSpan.FromSeconds(0.01), progressMethod);
        }

        void webViewLoadFinished(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Shows the overlay, turns off page scaling and schedules closeProgress one second later.
        /// </summary>
        void webViewLoadError(object sender, EventArgs args)
        {
            progressValue = 0;
            vWebError.Hidden = false;
            webView.ScalesPageToFit = false;
            Foundation.NSTimer.CreateScheduledTimer(TimeSpan.FromSeconds(1), closeProgress);
        }

        /// <summary>
        /// The reload runs as JavaScript that assigns location.href to itself. The overlay is
        /// hidden whether or not a reload happened.
        /// </summary>
        void vWebErrorTouch(UITapGestureRecognizer tgr)
        {
            if (URLUtil.IsNetworkUrl(webView.EvaluateJavascript(@"window.location.href")))
            {
                webView.EvaluateJavascript(@"window.location.href = window.location.href");
            }
            else
            {
            }
            vWebError.Hidden = true;
        }

        /// <summary>
        /// Each tick adds 1/8 and schedules the next one-shot timer while the value is at most 1.
        /// From 0 the values go 0.125, 0.25 ... 1.0, then one more tick sets 1.125 and the chain
        /// stops, nine ticks in all.
        /// </summary>
        void progressMethod(Foundation.NSTimer obj)
        {
            if (progressValue <= 1)
            {
                progressValue = progressValue + (nfloat)1.0 / 8;
                progressView.SetProgress(progressValue, true);
                Foundation.NSTimer.CreateScheduledTimer(TimeSpan.FromSeconds(0.01), progressMethod);
            }
        }

        void closeProgress(Foundation.NSTimer obj)
        {
        }

        [Outlet]
        UIView vWebError { get; set; }

        [Outlet]
        UIWebView webView { get; set; }

        /// <summary>
        /// Each outlet that is set is disposed and cleared, so a second call does nothing.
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
