/*
 * Shows one news article in a web view, with back, share, leave-message and comment buttons, a
 * thin progress bar and an error overlay. ViewDidLoad calls BindView, which parses strArticle into
 * an article, wires every tap and load handler and then loads the article's url; without a parsed
 * article nothing loads. A load error shows the overlay and, one second later, reports a news-view
 * score event, whose award appears in a short-lived score window. Tapping the overlay opens
 * social-feed items natively and reloads the url for other articles.
 */
using System;
using Foundation;
using UIKit;

using msgLib;
using ALVOVIA.BLL;
using ALVOVIA.Data.Simple;
using ALVOVIA.Model;
using System.Drawing;
using ALVOVIA;
using System.Collections.Generic;
using CoreGraphics;
using System.Threading.Tasks;
using ALVOVIA.WebApi;

namespace ALVOVIA
{
    [Register("NewsWebViewController")]
    public partial class NewsWebViewController : BaseViewController
    {
        /// <summary>
        /// JSON text. BindView reads it as an article_list_resp, and sharing falls back to reading
        /// it as a JavaScriptObject.
        /// </summary>
        public string strArticle = null;
        public string type = null;

        public string pushArticleId = null;
        /// <summary>
        /// Set only by BindView and never cleared; most handlers do nothing while it is null.
        /// </summary>
        ALVOVIA.Model.article_list_resp article = null;

        public static List<string> ViewHistory = null;

        private nfloat progressValue = 0;
        private UIProgressView progressView;
        private NSUrlRequest urlRequest = null;


        public NewsWebViewController() : base()
        {
        }

        /// <summary>
        /// Gestures and load handlers are wired before the article check, so they are active even
        /// when no page is requested.
        /// </summary>
        protected async void BindView()
        {

            if(strArticle != null)
            {
                article = JsonUtil.JsonToObject<article_list_resp>(strArticle);
            }
            var backTap = new UITapGestureRecognizer(vBackTouch);
            vBack.AddGestureRecognizer(backTap);

            var shareTap = new UITapGestureRecognizer(vShareTouch);
            vShare.AddGestureRecognizer(shareTap);

            var leaveMessageTap = new UITapGestureRecognizer(vLeaveMessageTouch);
            vLeaveMessage.AddGestureRecognizer(leaveMessageTap);

            var commentTap = new UITapGestureRecognizer(vCommentTouch);
            vComment.AddGestureRecognizer(commentTap);

            var webErrorTap = new UITapGestureRecognizer(vWebErrorTouch);
            vWebError.AddGestureRecognizer(webErrorTap);

            wvNews.LoadStarted += webViewLoadStarted;
            wvNews.LoadFinished += webViewLoadFinished;
            wvNews.LoadError += webViewLoadError;

            // Added as a 2-point-high bar across the full width at the top of the view.
            progressView = new UIProgressView(new CGRect(0, 0, View.Frame.Size.Width, 2));
            View.AddSubview(progressView);

            progressView.Progress = 0;


            
            string url = null;
            // A null strArticle or one that gave no article ends setup here with no page
            // requested.
            if(article != null)
            {
                url = article.url;
            }
            else // not come from send actionEvent
            {
                return;
            }

            //request url
            {
                Foundation.NSUrl nsUrl = new Foundation.NSUrl(url);
                urlRequest = new Foundation.NSUrlRequest(nsUrl);
                wvNews.LoadRequest(urlRequest);
            }
        }

        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }

        public override void DidReceiveMemoryWarning()
        {
            // Releases the view if it doesn't have a superview.
            base.DidReceiveMemoryWarning();

            // Release any cached data, images, etc that aren't in use.
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            BindView();
        }

        public override void DidMoveToParentViewController(UIViewController parent)
        {
            base.DidMoveToParentViewController(parent);
            if (parent == null)
            {
            }
            else
            {
                // BindView already ran from ViewDidLoad.
            }
        }

        void vBackTouch(UITapGestureRecognizer tgr)
        {
            this.NavigationController.PopViewController(true);
        }

        /// <summary>
        /// The shared link is article.share_url, or article.url when that is null. Both callbacks
        /// record a NEWS_SHARE operation before calling Success with the four callback arguments.
        /// </summary>
        void vShareTouch(UITapGestureRecognizer tgr)
        {
            if (article != null)
            {
                ShareObj.ShareToCallback callback = (string arg1, string arg2, string arg3, string arg4) => 
                {
                    new ScoreOperationBiz().UpdateAppOperationTimes( ALVOVIA.Common.ScoreEventType.NEWS_SHARE);
                    Success(arg1,arg2,arg3,arg4);
                };
                new ShareObj().ShareTo("", article.share_title, article.share_summary, this.article.share_url == null ? article.url : this.article.share_url, article.share_articleid, 0, callback);

            }
            else
            {
                // Reached when strArticle is set but did not parse into an article, since the
                // share gesture is attached only after that parse.
                if (strArticle != null)
                {
                    JavaScriptObject jsoHotspot = JsonUtil.JsonToObject<JavaScriptObject>(strArticle);

                    ShareObj.ShareToCallback callback = (string arg1, string arg2, string arg3, string arg4) => 
                    {
                        new ScoreOperationBiz().UpdateAppOperationTimes( ALVOVIA.Common.ScoreEventType.NEWS_SHARE);
                        Success(arg1,arg2,arg3,arg4);
                    };
                    new ShareObj().ShareTo("", jsoHotspot.title, jsoHotspot.share_summary, jsoHotspot.url, jsoHotspot.share_articleid, 0,callback);
                }
            }
        }

        /// <summary>
        /// Opens the message screen with an empty Id and Title.
        /// </summary>
        void vLeaveMessageTouch(UITapGestureRecognizer tgr)
        {
            CommunicateMessageController comm = new CommunicateMessageController();
            comm.Id = "";
            comm.Title = "";
            this.NavigationController.PushViewController(comm, true);

        }
        /// <summary>
        /// Pushes the reply screen for the current article; without an article the tap is ignored.
        /// </summary>
        void vCommentTouch(UITapGestureRecognizer tgr)
        {
            if (article != null)
            {
                ReplyCommentController reply = new ReplyCommentController();
                reply.Article = this.article;
                this.NavigationController.PushViewController(reply, true);
            }
        }
        /// <summary>
        /// Retry from the error overlay. Articles with a from_type are never reloaded here and the
        /// overlay stays visible: a news item opens ArticleDetailController for its id and title,
        /// and a navigation item does nothing. Other articles bring the web container to the front,
        /// request article.url again and hide the overlay.
        /// </summary>
        void vWebErrorTouch(UITapGestureRecognizer tgr)
        {
            //no data, do nothing
            if (this.article == null)
                return;

            //navigated from social
            if (this.article.from_type != null)
            {
                // news , from social
                if (this.article.from_type == s_fromtype_news.ToString())
                {
                    new ArticleDetailController() { article_id = this.article.id,Title = this.article.title }.Show();
                }

                
                // navigation , from social
                if (this.article.from_type == s_fromtype_navigation.ToString())
                {
                    //no navigation action
                }

                return;
            }
            else
            {
                this.view.BringSubviewToFront(this.vWeb);
            }

            Foundation.NSUrl nsUrl = new Foundation.NSUrl(this.article.url);

            this.urlRequest = new Foundation.NSUrlRequest(nsUrl);
            wvNews.LoadRequest(urlRequest);

            vWebError.Hidden = true;
        }

        /// <summary>
        /// Restarts the bar at 0 and starts the tick chain 10 ms later.
        /// </summary>
        void webViewLoadStarted(object sender, EventArgs args)
        {
            progressValue = 0;
            Foundation.NSTimer.CreateScheduledTimer(TimeSpan.FromSeconds(0.01), progressMethod);
        }

        void webViewLoadFinished(object sender, EventArgs args)
        {
            //webview完成事件，加载首页内容
            if (webHelper.IsLoadIndexPage(webView: this.wvNews, title: this.wvNews.EvaluateJavascript("document.title")))
            {
            }
        }

        /// <summary>
        /// Brings the overlay in front of the web content before showing it. It then schedules
        /// closeProgress one second later, so each load error triggers one score report.
        /// </summary>
        void webViewLoadError(object sender, EventArgs args)
        {
            progressValue = 0;
            this.view.BringSubviewToFront(this.vWebError);
            vWebError.Hidden = false;
            wvNews.ScalesPageToFit = false;
            Foundation.NSTimer.CreateScheduledTimer(TimeSpan.FromSeconds(1), closeProgress);
        }

        /// <summary>
        /// Adds 1/8 per 10 ms tick, checking the limit before the add, so from 0 the chain runs
        /// nine ticks and stops at 1.125.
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

        /// <summary>
        /// Reports a NEWS_VIEW score event tagged "article_id=" plus the id, so id 42 sends
        /// "article_id=42". article is already set here: loads start only after BindView has parsed
        /// it, and nothing clears it.
        /// </summary>
        async void closeProgress(Foundation.NSTimer obj)
        {
            var task = LoginHelper.Instance.LoginViaScoreHistory(ALVOVIA.Common.ScoreEventType.NEWS_VIEW
                                                                , "article_id=" + article.id
                                                                , async (prms) =>
                                                                {
                                                                    // When points are awarded, the awarded score rolls
                                                                    // in a ScoreWindow. The window is shown with a clear
                                                                    // background and hidden again after 1.5 seconds.
                                                                    if (prms.OpCode == OpResult.OpOptionEnum.OpGetScore)
                                                                    {
                                                                        var wnd = new ALVOVIA.Custom.ScoreWindow();
                                                                        await wnd.SetRollingScore(((ALVOVIA.Common.TakeScoreFromServerResp)prms.Response).AwardOperationScore.ToString());

                                                                        wnd.MakeKeyAndVisible();
                                                                        wnd.RootViewController.View.BackgroundColor = UIColor.Clear;
                                                                        await Task.Delay(1500);
                                                                        wnd.Hidden = true;
                                                                    }
                                                                },
                                                                (prms) =>
                                                                {
                                                                    // A failed award shows a toast on the top view
                                                                    // controller's view.
                                                                    if (prms.OpCode == OpResult.OpOptionEnum.OpGetScore)
                                                                    {
                                                                        ToastUtil.MakeText(ALVOVIA.Custom.ScoreWindow.GetTopViewController().View, "积分任务完成失败", 1);
                                                                    }
                                                                });
        }

        [Outlet]
        UIView vBack { get; set; }

        [Outlet]
        UIView vComment { get; set; }

        [Outlet]
        UIView vLeaveMessage { get; set; }

        [Outlet]
        UIView vShare { get; set; }

        [Outlet]
        UIView vWeb { get; set; }

        [Outlet]
        UIView vWebError { get; set; }

        [Outlet]
        UIWebView wvNews { get; set; }

        /// <summary>
        /// Disposes and nulls each of the seven outlets that is set.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (vBack != null)
            {
                vBack.Dispose();
                vBack = null;
            }

            if (vComment != null)
            {
                vComment.Dispose();
                vComment = null;
            }

            if (vLeaveMessage != null)
            {
                vLeaveMessage.Dispose();
                vLeaveMessage = null;
            }

            if (vShare != null)
            {
                vShare.Dispose();
                vShare = null;
            }

            if (vWeb != null)
            {
                vWeb.Dispose();
                vWeb = null;
            }

            if (vWebError != null)
            {
                vWebError.Dispose();
                vWebError = null;
            }

            if (wvNews != null)
            {
                wvNews.Dispose();
                wvNews = null;
            }
        }
    }
}
