using UIKit;

namespace ALVOVIA
{
    public partial class NewsWebViewController
    {
        /// <summary>
        /// from_type of articles handed over by the social pages: a news article, or a navigation entry.
        /// </summary>
        const int s_fromtype_news = 1;
        const int s_fromtype_navigation = 2;

        UIView view
        {
            get { return View; }
        }

        void Success(string platforms, string title, string url, string articleId)
        {
            AlvoViaDelegate.ToastMsg("分享成功", 2);
        }
    }
}
