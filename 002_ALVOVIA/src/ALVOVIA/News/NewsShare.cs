using System;
using System.Threading.Tasks;
using Foundation;
using Newtonsoft.Json.Linq;
using UIKit;
using UMSocialSdk;
using ALVOVIA.Common;
using ALVOVIA.Model;
using ALVOVIA.WebApi;

namespace ALVOVIA
{
    /// <summary>
    /// What to share: link, title, thumbnail and text (ThirdMiPushUrl: the article's own address).
    /// </summary>
    public class UMShareAction
    {
        public string Url;
        public string Title;
        public Uri Thumb;
        public string Content;
        public string ThirdMiPushUrl;
    }
}

namespace ALVOVIA.UM
{
    /// <summary>
    /// The share board of the UMeng SDK; the task ends with true when the share went out.
    /// </summary>
    public class UMCapability
    {
        static readonly NSObject[] Platforms = { new NSString("wxsession"), new NSString("wxtimeline") };

        public Task<bool> OpenShareBoard(UMShareAction action, UIViewController controller)
        {
            var done = new ShareDelegate();
            var text = (action.Title == action.Content || action.Content == null ? action.Title : action.Title + " " + action.Content) + " " + action.Url;
            UMSocialSnsService.PresentSnsIconSheetView(controller, ApiGlobal.UMengAppKey, text, null, Platforms, done);
            return done.Result.Task;
        }

        class ShareDelegate : UMSocialUIDelegate
        {
            public readonly TaskCompletionSource<bool> Result = new TaskCompletionSource<bool>();

            public override void DidFinishGetUMSocialDataInViewController(UMSocialResponseEntity response)
            {
                Result.TrySetResult(true);
            }

            public override void DidCloseUIViewController(UMSViewControllerType fromViewControllerType)
            {
                Result.TrySetResult(false);
            }
        }
    }

    public static class UMengSdkHelper
    {
        static readonly UMCapability capability = new UMCapability();

        public static UMCapability GetUMCapability()
        {
            return capability;
        }
    }
}

namespace ALVOVIA.Common
{
    public class TakeScoreFromServerResp
    {
        /// <summary>
        /// Points this event gave.
        /// </summary>
        public int AwardOperationScore;
    }
}

namespace ALVOVIA.BLL
{
    /// <summary>
    /// Records the user's score events on the server.
    /// </summary>
    public class ScoreOperationBiz
    {
        /// <summary>
        /// Tells the server the event happened; needs a logged-in account. Answers the points gained, or null.
        /// </summary>
        public async Task<TakeScoreFromServerResp> UpdateAppOperationTimes(ScoreEventType type)
        {
            var account = App.Instance.game_account;
            if (account == null || string.IsNullOrEmpty(account.mobile))
            {
                return null;
            }
            var answer = await HttpClientHelper.PostAsync<score_event_resp>("score_event",
                new score_event_req { account = account.mobile, type = type.ToString() });
            if (answer.result != 1 || answer.data == null)
            {
                return null;
            }
            account.account_score = answer.data.score_total.ToString();
            return new TakeScoreFromServerResp { AwardOperationScore = answer.data.score_change };
        }
    }

    /// <summary>
    /// Shares an article through the share board; the callback hears (platforms, title, url, article id) once it went out.
    /// </summary>
    public class ShareObj
    {
        public delegate void ShareToCallback(string arg1, string arg2, string arg3, string arg4);

        public async void ShareTo(string image, string title, string summary, string url, string articleId, int type, ShareToCallback callback)
        {
            var action = new UMShareAction { Title = title, Content = summary, Url = url };
            var top = AlvoViaDelegate.PWindow.RootViewController;
            var nav = top as UINavigationController;
            if (await ALVOVIA.UM.UMengSdkHelper.GetUMCapability().OpenShareBoard(action, nav == null ? top : nav.TopViewController))
            {
                callback("wxsession,wxtimeline", title, url, articleId);
            }
        }
    }
}

namespace ALVOVIA
{
    using ALVOVIA.BLL;

    /// <summary>
    /// An article as the social pages hand it over.
    /// </summary>
    public class JavaScriptObject
    {
        public string title;
        public string share_summary;
        public string url;
        public string share_articleid;
    }

    public static class webHelper
    {
        /// <summary>
        /// The web view shows the site's home page (not an article).
        /// </summary>
        public static bool IsLoadIndexPage(UIWebView webView, string title)
        {
            var url = webView.Request == null ? null : webView.Request.Url.AbsoluteString;
            return url != null && url.TrimEnd('/') == ApiGlobal.WebRootUri;
        }
    }
}

namespace ALVOVIA.Custom
{
    /// <summary>
    /// A window over the app showing the points just gained.
    /// </summary>
    public class ScoreWindow : UIWindow
    {
        readonly UILabel lblScore = new UILabel(new CoreGraphics.CGRect(0, 200, 320, 44)) { TextAlignment = UITextAlignment.Center };

        public ScoreWindow() : base(UIScreen.MainScreen.Bounds)
        {
            RootViewController = new UIViewController();
            RootViewController.View.AddSubview(lblScore);
        }

        public Task SetRollingScore(string score)
        {
            lblScore.Text = "+" + score;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The screen on top of the app's navigation.
        /// </summary>
        public static UIViewController GetTopViewController()
        {
            var top = AlvoViaDelegate.PWindow.RootViewController;
            var nav = top as UINavigationController;
            return nav == null ? top : nav.TopViewController;
        }
    }
}
