/*
 * Shows the page at webUrl in a UIWebView with a thin progress bar and an error view. ViewDidLoad
 * builds the request once, wires the load events and starts loading. The started handler raises
 * the network-activity count and starts a timer that nudges the bar; the finished and error
 * handlers lower the count and hide the bar shortly after. Tapping the error view asks before
 * reloading, and removal from the parent unhooks everything.
 */
using System;
using Foundation;
using UIKit;
using ALVOVIA.BLL;
using ALVOVIA;

namespace ALVOVIA
{
    [Register("NewsHomeWebViewController")]
    public class NewsHomeWebViewController : BaseViewController
    {
        public NewsHomeWebViewController()
        {
        }
        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        nfloat progressValue;
        UIProgressView progressView;
        NSTimer progressTimer;

        // 要访问的URL
        public string webUrl;

        // 请求对象
        private NSUrlRequest urlRequest;

        /// <summary>
        /// 网页视图加载
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // 加载设置
            this.urlRequest = new NSUrlRequest(new NSUrl(webUrl));

            // 进度条
            progressView = new UIProgressView(new CoreGraphics.CGRect(0f, 64f, webView.Frame.Size.Width, 1f));
            progressView.ProgressTintColor = UIColor.FromRGB(255, 0, 0);
            // 设置为2，以便结束加载的时候，这个条高度增加，体验度好。。。
            progressView.Transform = CoreGraphics.CGAffineTransform.MakeScale(1.0f, 2.0f);
            // Placed 64 points from the top of the web view and as wide as the web view is when
            // this runs.
            webView.AddSubview(progressView);

            // 添加事件到webView
            webView.LoadStarted += webViewLoadStarted;
            webView.LoadFinished += webViewLoadFinished;
            webView.LoadError += webViewLoadError;
            vWebError.AddGestureRecognizer(new UITapGestureRecognizer(vWebErrorTouch));

            // 开始
            progressValue = 0;
            // 执行页面加载
            webView.LoadRequest(this.urlRequest);
        }


        /// <summary>
        /// 页面离开后执行
        /// </summary>
        /// <param name="parent">Parent.</param>
        public override void DidMoveToParentViewController(UIKit.UIViewController parent)
        {
            base.DidMoveToParentViewController(parent);
            // A null parent means the controller has been removed. Handlers come off first so no
            // later callback touches the timer or the activity count.
            if (parent == null)
            {
                webView.LoadStarted -= webViewLoadStarted;
                webView.LoadFinished -= webViewLoadFinished;
                webView.LoadError -= webViewLoadError;
                progressTimer?.Invalidate();
                // A load still running has had EnterActivity from the started handler but will get
                // no finished or error call now, so the count is lowered here to keep it balanced.
                if (webView.IsLoading)
                    NetworkIndicator.LeaveActivity();
                webView.StopLoading();
            }
        }


        /// <summary>
        /// 开始读取url页面
        /// </summary>
        void webViewLoadStarted(object sender, EventArgs args)
        {
            vWebError.Hidden = true;
            NetworkIndicator.EnterActivity();
            // Stops any timer from an earlier load so only one repeating timer updates the bar.
            progressTimer?.Invalidate();
            progressTimer = NSTimer.CreateRepeatingScheduledTimer(0.1, progressMethod);
        }

        /// <summary>
        /// 读取url结束
        /// </summary>
        void webViewLoadFinished(object sender, EventArgs args)
        {
            vWebError.Hidden = true;
            NetworkIndicator.LeaveActivity();
            progressTimer?.Invalidate();
            // A one-shot timer hides the bar 0.3 seconds later; this timer is not kept in a field.
            NSTimer.CreateScheduledTimer(0.3, closeProgress);
        }

        /// <summary>
        /// 读取时出错
        /// </summary>
        void webViewLoadError(object sender, EventArgs args)
        {
            vWebError.Hidden = false;
            NetworkIndicator.LeaveActivity();
            progressTimer?.Invalidate();
            NSTimer.CreateScheduledTimer(0.3, closeProgress);
        }

        /// <summary>
        /// error触屏事件
        /// </summary>
        void vWebErrorTouch(UITapGestureRecognizer tgr)
        {
            DSAlert.Alert("您要刷新此页面吗？", "提示", "确定", "取消", nn =>
            {
                vWebError.Hidden = true;
                webView.LoadRequest(this.urlRequest);
            }, null);
        }



        void progressMethod(NSTimer obj)
        {
            // Ticks that arrive while no load is running leave the bar alone.
            if (!webView.IsLoading)
                return;

            // Caps the bar near 95 percent. At 0.05 per 0.1-second tick that takes about 19 ticks,
            // roughly two seconds, after which the bar waits for the load to end.
            if (progressValue >= 0.95f)
                return;

            progressValue += 0.05f;
            progressView.SetProgress((float)progressValue, true);
        }

        /// <summary>
        /// 隐藏进度条
        /// </summary>
        /// <param name="obj">Object.</param>
        void closeProgress(NSTimer obj)
        {
            progressView.Hidden = true;
        }

        [Outlet]
        UIView vWebError { get; set; }

        [Outlet]
        UIWebView webView { get; set; }

        private new void ReleaseDesignerOutlets()
        {
            // Only webView is disposed; the new keyword hides the base method of the same name
            // rather than overriding it.
            if (null != webView)
                webView.Dispose();
        }
    }
}
