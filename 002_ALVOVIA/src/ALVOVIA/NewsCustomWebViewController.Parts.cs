using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using cdeutsch;

namespace ALVOVIA
{
    public partial class NewsCustomWebViewController
    {
        NSTimer progressTimer;

        /// <summary>
        /// Score labels of the header strip, resized with the font.
        /// </summary>
        List<UILabel> GoldHeaderData = new List<UILabel>();

        public NewsCustomWebViewController()
        {
            imvGold1 = new UIImageView();
            imvGold2 = new UIImageView();
            imvGold3 = new UIImageView();
            imvGold4 = new UIImageView();
            imvGold5 = new UIImageView();
            imvGold6 = new UIImageView();
            imvGold7 = new UIImageView();
            imvGold8 = new UIImageView();
            lblGold = new UILabel();
            lblAddGold = new UILabel();
            viewFontMenu = new UIView();
            progressView = new UIProgressView();
            progressTimer = NSTimer.CreateTimer(TimeSpan.FromSeconds(0.1), progressMethod);
        }

        /// <summary>
        /// Font menu: one view per level, from the smallest (-25) to the largest (100).
        /// </summary>
        [Outlet]
        UIView vA1 { get; set; }

        [Outlet]
        UIView vA2 { get; set; }

        [Outlet]
        UIView vA3 { get; set; }

        [Outlet]
        UIView vA4 { get; set; }

        [Outlet]
        UIView vA5 { get; set; }

        [Outlet]
        UIView vA6 { get; set; }

        [Outlet]
        UIView vFont { get; set; }
    }

    public static class NewsViewExtensions
    {
        public static void setTitle(this UIViewController controller, string title)
        {
            controller.Title = title;
        }

        /// <summary>
        /// Lays the view over the top of the page, under the navigation bar.
        /// </summary>
        public static void ShowHeaderExView(this UIViewController controller, UIView header)
        {
            controller.View.AddSubview(header);
        }
    }

    // Handlers of the page's events (JsBridge), one type per event name.
    public class AxonActiveInitHandler : FireEventCustomHandler { }
    public class AxonPicasaDownloadHandler : FireEventCustomHandler { }
    public class AxonActiveSetfontsizeHandler : FireEventCustomHandler { }
    public class AxonActiveViewarticleHandler : FireEventCustomHandler { }
    public class AxonActiveAdclickHandler : FireEventCustomHandler { }
    public class AxonActiveAddGoldHandler : FireEventCustomHandler { }
}
