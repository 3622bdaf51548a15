using CoreGraphics;
using Foundation;
using SDWebImage;
using UIKit;
using ALVOVIA.Model;

namespace ALVOVIA
{
    public partial class NewsPicsDetailViewController
    {
        /// <summary>
        /// The reading rule to announce once; none is announced while it is null.
        /// </summary>
        score_rule_resp scoreForRead;

        void NSTimerStatusChanged(bool status)
        {
            myTimerStatus = status;
        }

        /// <summary>
        /// A swipe on a picture shows it small in the strip under the navigation bar, moved to the side the swipe names.
        /// </summary>
        void smallImage(UIImageView view, string imgUrl, UISwipeGestureRecognizer swipe, UISwipeGestureRecognizerDirection direction)
        {
            view.SetImage(new NSUrl(imgUrl));
            var x = direction == UISwipeGestureRecognizerDirection.Left ? view.Frame.Width / 4 : view.Frame.Width * 3 / 4;
            if (direction == UISwipeGestureRecognizerDirection.Left)
                MyLeftAnimation(view, new CGPoint(x, view.Center.Y), 0.3);
            else
                MyRightAnimation(view, new CGPoint(x, view.Center.Y), 0.3);
        }
    }

    public partial class BonusService
    {
        public static BonusConfig Config = new BonusConfig();
    }

    /// <summary>
    /// Points of the reading rules: ArticleView for opening an article, ReadArticle the seconds of reading that count.
    /// </summary>
    public class BonusConfig
    {
        public int ArticleView = 2;
        public int ReadArticle = 15;
    }

    /// <summary>
    /// Asks for the reward of opening an article (server call ArticleAchievementMsg); the answer carries the
    /// account's points left.
    /// </summary>
    public class ArticleAchievementMsg
    {
        public string account { get; set; } = App.Instance.game_account == null ? null : App.Instance.game_account.mobile;
        public string ArticleId { get; set; }
        public bool IsNotice { get; set; }
        public int Defer { get; set; }
        public int remain_score { get; set; }
        public int remain_minute { get; set; }
    }

    /// <summary>
    /// Tells the server (call Report) that an article was read for Defer milliseconds.
    /// </summary>
    public class Report
    {
        public string account { get; set; } = App.Instance.game_account == null ? null : App.Instance.game_account.mobile;
        public string ArticleId { get; set; }
        public bool IsNotice { get; set; }
        public int Defer { get; set; }
    }
}
