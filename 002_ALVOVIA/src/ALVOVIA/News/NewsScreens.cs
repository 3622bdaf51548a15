using System.Linq;
using Foundation;
using UIKit;
using ALVOVIA.Model;

namespace ALVOVIA
{
    /// <summary>
    /// The app's navigation controller.
    /// </summary>
    [Register("NavControllerBase")]
    public class NavControllerBase : UINavigationController
    {
        public NavControllerBase() { }
        public NavControllerBase(UIViewController rootViewController) : base(rootViewController) { }
    }

    /// <summary>The title tab bar laid over the window.</summary>
    public class SwitchTitleTabbarView : UIView { }

    /// <summary>Page dots of the ad roll.</summary>
    public class YPPageControl : UIPageControl { }

    /// <summary>A scroll view pulled down to refresh.</summary>
    public class YPPullScrollView : UIScrollView { }

    /// <summary>The message board of an article.</summary>
    [Register("CommunicateMessageController")]
    public class CommunicateMessageController : BaseViewController
    {
        public string Id;
    }

    /// <summary>Writing a comment on an article.</summary>
    [Register("ReplyCommentController")]
    public class ReplyCommentController : BaseViewController
    {
        public article_list_resp Article;
    }

    /// <summary>An article handed over by the social pages.</summary>
    [Register("ArticleDetailController")]
    public class ArticleDetailController : BaseViewController
    {
        public string article_id;

        /// <summary>
        /// Opens this page on the app's navigation.
        /// </summary>
        public void Show()
        {
            ((UINavigationController)AlvoViaDelegate.PWindow.RootViewController).PushViewController(this, true);
        }
    }

    /// <summary>The text of a picture article.</summary>
    [Register("NewsPhotoNewsDetailsController")]
    public class NewsPhotoNewsDetailsController : BaseViewController
    {
        public string artcleId;
        public string articleRefId;
        public string title;
    }

    /// <summary>The user's points history.</summary>
    [Register("ScoreHistoryIndexController")]
    public class ScoreHistoryIndexController : BaseViewController { }

    /// <summary>The app's guide.</summary>
    [Register("GuidViewController")]
    public class GuidViewController : BaseViewController { }

    /// <summary>Leaving a message on an article.</summary>
    [Register("NewsLeaveMessageController")]
    public class NewsLeaveMessageController : BaseViewController
    {
        public format_article_info_resp detail;
    }

    /// <summary>The comments of an article.</summary>
    [Register("News_Comments")]
    public class News_Comments : BaseViewController
    {
        public string refArticelId;
        public string detailArticelId;
    }

    /// <summary>The full-screen share page: one text and image per platform. On screen it shares each text to its
    /// platforms through the share SDK and closes once the share went out.</summary>
    [Register("UMShareViewController")]
    public class UMShareViewController : BaseViewController
    {
        readonly System.Collections.Generic.Dictionary<UMeng.UMSharePlatform, string> texts = new System.Collections.Generic.Dictionary<UMeng.UMSharePlatform, string>();
        readonly System.Collections.Generic.Dictionary<UMeng.UMSharePlatform, UIImage> images = new System.Collections.Generic.Dictionary<UMeng.UMSharePlatform, UIImage>();
        readonly Closer closer = new Closer();

        public static UMShareViewController DefaultControllerForFullView()
        {
            return new UMShareViewController();
        }

        public void SetShareContent(string text, UMeng.UMSharePlatform platform, UIImage image)
        {
            texts[platform] = text;
            images[platform] = image;
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            closer.Page = this;
            foreach (var g in texts.GroupBy(p => p.Value))
            {
                var names = g.Select(p => (NSObject)new NSString(UMeng.UMSharePlatformNames.SnsName(p.Key))).ToArray();
                UMSocialSdk.UMSocialSnsService.PresentSnsController(this, ApiGlobal.UMengAppKey, g.Key, images[g.First().Key], names, closer);
            }
        }

        class Closer : UMSocialSdk.UMSocialUIDelegate
        {
            public UIViewController Page;

            public override void DidFinishGetUMSocialDataInViewController(UMSocialSdk.UMSocialResponseEntity response)
            {
                Page.DismissViewController(true, null);
            }
        }
    }
}
