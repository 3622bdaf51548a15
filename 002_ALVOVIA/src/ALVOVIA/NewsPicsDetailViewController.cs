/*
 * Shows an article's picture album and rewards the first visit to an article with a score update
 * and a rising coin. ViewDidLoad adds a share button, then init lays out the labels and the coin
 * strip and pads myTimer to eight slots, and then Bind fetches the album. Bind stacks one
 * full-screen picture view for each picture. For an article not in ViewHistory, it sends an
 * achievement request whose callback updates the shared CommonHelper.UserScore, animates one of
 * eight coins and floats a plus label. init and Bind use imvGolds, myTimer and ViewHistory without
 * creating them, so they must be assigned before the view loads.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using Foundation;
using UIKit;
using CoreGraphics;
using SDWebImage;
using DSoft.Messaging;
using System.Threading.Tasks;
using MBProgressHUD;
using Newtonsoft.Json;
using ALVOVIA.Model;
using ALVOVIA.Common;
using ToastIOS;
namespace ALVOVIA
{
     [Register("NewsPicsDetailViewController")]
     public partial class NewsPicsDetailViewController : BaseViewController
     {
         /// <summary>
         /// Sent as the album's article id and also used as the key in ViewHistory.
         /// </summary>
         public string NewsId = "";
         /// <summary>
         /// JSON that ShareTouch parses into article the first time sharing is asked for.
         /// </summary>
         public string strArticle = "";
         article_list_resp article;
         List<article_album_list_resp> marticle_album_list_resp;
         /// <summary>
         /// Static, so it is shared by every instance. It is checked together with a slot's timer
         /// before a new coin animation starts.
         /// </summary>
         public static bool myTimerStatus = false;
         UIImage imgTitle;
         /// <summary>
         /// A 30 point strip under the navigation bar that holds the coins and both labels. Tag
         /// 9527 marks it.
         /// </summary>
         UIView vGold;
         /// <summary>
         /// Indexed by a slot from 0 to 7, so it must hold at least eight coin views.
         /// </summary>
         public List<UIImageView> imvGolds;
         /// <summary>
         /// One timer slot for each coin. init pads it to eight entries so that myTimer[index] is
         /// always in range.
         /// </summary>
         public List<NSTimer> myTimer;
         UIImageView imvGold1;
         UIImageView imvGold2;
         UIImageView imvGold3;
         UIImageView imvGold4;
         UIImageView imvGold5;
         UIImageView imvGold6;
         UIImageView imvGold7;
         UIImageView imvGold8;
         UILabel lblGold = new UILabel();
         UILabel lblAddGold = new UILabel();
         /// <summary>
         /// Static list of articles already rewarded, shared by all instances. It only grows while
         /// it has fewer than eight entries.
         /// </summary>
         public static List<string> ViewHistory;

         [Outlet]
         UILabel lNewsIndex { get; set; }

         [Outlet]
         UILabel lNewsTitle { get; set; }

         [Outlet]
         UIScrollView svNews { get; set; }

         [Outlet]
         UITextView txtNewsContent { get; set; }

         public NewsPicsDetailViewController ()
        {
		}
        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            // With no Encrypter, the strip and the plus label are hidden and the score text is
            // left untouched.
            if (BonusService.Encrypter == null)
            {
                lblAddGold.Alpha = 0;
                this.vGold.Hidden = true;
                return;
            }
            else
            {
                lblAddGold.Alpha = 1;
                this.vGold.Hidden = false;
                // Reads CommonHelper.UserScore without a null check, so it must be set whenever
                // Encrypter is set.
                lblGold.Text = CommonHelper.UserScore.RemainScore + "";
            }
             
        }
        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // The button passes a null recognizer, which ShareTouch never reads.
            this.NavigationItem.RightBarButtonItem = new UIBarButtonItem(UIImage.FromFile("Images/Category/FZHTK_news_details_share.png"),UIBarButtonItemStyle.Plain, (sender, e) => ShareTouch(null));
            // init has to run before Bind, because Bind's callback uses lblGold, the coins in the
            // strip and the padded timer list.
            this.init();
            this.Bind();
        }
        private void init()
        {
            // Splits the bar width between the two labels: a width of 320 gives the index label x
            // 5 with width 150, and the title x 165 with width 155.
            this.lNewsIndex.Frame = new CGRect((float)5, (float)0, (float)Tools.ScreenWidth / 2 - 10, (float)44);
            this.lNewsTitle.Frame = new CGRect(Tools.ScreenWidth / 2 + 5, 0, Tools.ScreenWidth / 2 - 5, 44);
            this.lNewsIndex.BackgroundColor = UIColor.Clear;
            // Created anew on every init call and placed at the bottom edge of the navigation bar.
            vGold = new UIView(new CGRect(0, NavigationController.NavigationBar.Frame.Bottom, Tools.ScreenWidth, 30));
            vGold.Tag = 9527;
            vGold.BackgroundColor = UIColor.Clear;
            //添加标题
            View.Layer.BackgroundColor = Tools.ToUIColor(0xefeff4).CGColor;
            this.lNewsIndex.Font = UIFont.SystemFontOfSize(17);
            this.lNewsTitle.Font = UIFont.SystemFontOfSize(17);
            this.txtNewsContent.Font = UIFont.SystemFontOfSize(17);
            // The scroll content ends at the bottom of the text view.
            this.svNews.ContentSize = new CGSize(Tools.ScreenWidth, this.txtNewsContent.Frame.Y + this.txtNewsContent.Frame.Height);
            // 0xEC by 0x2c is a 236 by 44 point title image.
            this.NavigationItem.TitleView = new UIImageView(new CGRect(new CGPoint(0, 0), new CGSize(0xEC, 0x2c)));
            (this.NavigationItem.TitleView as UIImageView).Image = UIImage.FromFile("Images/fqdsb.png");
            this.NavigationController.NavigationBar.Layer.BackgroundColor = UIColor.White.CGColor;
            // When the strip is already a subview, every subview tagged 9527 is removed first and
            // the strip is added again, so only one strip carries the tag.
            if (!this.View.Subviews.Contains(vGold))
            {
                this.View.AddSubview(this.vGold);
            }
            else
            {
                var p=from s in this.View.Subviews where s.Tag ==9527 select s;      
                // The matches are copied into an array first and removed from their superview
                // afterwards.
                UIView[] subviews = new UIView[p.Count()];
                p.ToList().CopyTo(subviews);
                Array.ForEach(subviews, s => (s as UIView).RemoveFromSuperview());
                this.View.AddSubview(this.vGold);
            }
            
            // The coins are added before the two labels, so the labels are drawn above them.
            foreach (UIImageView im in this.imvGolds)
            {
                this.vGold.AddSubview(im);
            }
            this.vGold.AddSubview(lblGold);
            this.vGold.AddSubview(lblAddGold);
            // Existing entries are kept and only missing slots are filled with null.
            while (myTimer.Count < 8)
            {
                myTimer.Add(null);
            }
        } 
        public void ShareTouch(UITapGestureRecognizer tgr)
        {
            // The article is parsed once and then cached. If parsing yields null, nothing is
            // shared.
            this.article = this.article ?? JsonConvert.DeserializeObject<article_list_resp>(strArticle);
            if (this.article == null)
                return;
            Tools.baoliao = false;
            UMShareViewController m_UMShareViewController = UMShareViewController.DefaultControllerForFullView();
            // The share text is the title followed by a link that carries the article id.
            string myshareurl ="http://app.example/ALVOVIA/applink/applink_3.htm?action=appdown&id="+article.id;
			// A null image address becomes empty, so the checks below fall back to the bundled
			// logo.
			if (article.img_url == null)
				article.img_url="";
            // The same text and image are set for each of the six share platforms.
            m_UMShareViewController.SetShareContent(article.title + myshareurl, UMeng.UMSharePlatform.WXSession, Tools.GetImage(article.img_url != "" ? article.img_url : "Images/logo_55x55.png", false));
            m_UMShareViewController.SetShareContent(article.title + myshareurl, UMeng.UMSharePlatform.WXTimeline, Tools.GetImage(article.img_url != "" ? article.img_url : "Images/logo_55x55.png", false));
            m_UMShareViewController.SetShareContent(article.title + myshareurl, UMeng.UMSharePlatform.TencentWB, Tools.GetImage(article.img_url != "" ? article.img_url : "Images/logo_55x55.png", false));
            m_UMShareViewController.SetShareContent(article.title + myshareurl, UMeng.UMSharePlatform.Sina, Tools.GetImage(article.img_url != "" ? article.img_url : "Images/logo_55x55.png", false));
            m_UMShareViewController.SetShareContent(article.title + myshareurl, UMeng.UMSharePlatform.Email, Tools.GetImage(article.img_url != "" ? article.img_url : "Images/logo_55x55.png", false));
            m_UMShareViewController.SetShareContent(article.title + myshareurl, UMeng.UMSharePlatform.Message, Tools.GetImage(article.img_url != "" ? article.img_url : "Images/logo_55x55.png", false));
            this.PresentModalViewController(m_UMShareViewController, true);
        } 
         private async void Bind()
         {
             // The HUD stays until the album response arrives. It is hidden on both result
             // branches.
             MBProgressHUD.MTMBProgressHUD hud = CommonHelper.ShowPreloader(this.View);
             var req = new article_album_list_req();
             req.article_id = NewsId;
             var resp =await req.Request<List<article_album_list_resp>>();
             // result 1 means success. Any other value only hides the HUD, and no pictures are
             // added.
             if (resp.result == 1)
             {
                 marticle_album_list_resp= resp.data;
                 hud.Hidden = true;
                 // Each picture adds its own shadow, scroll view and recognizers on top of the
                 // earlier ones, so the last picture in the list ends up on top.
                 foreach (var i in marticle_album_list_resp)
                 {
                     var NavigationBarView = new UIImageView(new CGRect(new CGPoint(0, NavigationController.NavigationBar.Frame.Bottom),new CGSize(Tools.ScreenWidth,10)));
                     NavigationBarView.Image = UIImage.FromFile("Images/Category/news_details_shadow.png");
                     this.View.AddSubview(NavigationBarView);
                     // Starts at twice the bar height minus 5: a 44 point bar gives y 83.
                     var scrollview = new UIScrollView(new CGRect(0, (2 * NavigationController.NavigationBar.Frame.Height) - 5, Tools.ScreenWidth, Tools.ScreenHeight));
                     scrollview.ContentSize = new CGSize(0, -1);
                     scrollview.BackgroundColor = UIColor.LightGray;
                     // A double tap hides this picture's scroll view after one second, which
                     // reveals the picture underneath.
                     var tgr = new UITapGestureRecognizer(() => {scrollview.ContentSize=new CGSize(0,-1);showAnimate(scrollview);scrollview.BackgroundColor = UIColor.LightGray; });
                     tgr.NumberOfTapsRequired = 2;
                     scrollview.AddGestureRecognizer(tgr);
                     // The recognizer set to Left passes Right to smallImage, and the one set to
                     // Right passes Left.
                     var tgrleft = new UISwipeGestureRecognizer((a) => 
                     {
                    
                         smallImage(NavigationBarView, i.img_url, a, UISwipeGestureRecognizerDirection.Right);

                         
                     } );
                     var tgrright = new UISwipeGestureRecognizer((a) =>
                     {
                         smallImage(NavigationBarView, i.img_url, a, UISwipeGestureRecognizerDirection.Left);
                     });
                     tgrleft.Direction=UISwipeGestureRecognizerDirection.Left;
                     tgrleft.NumberOfTouchesRequired = 1;
                     tgrright.Direction=UISwipeGestureRecognizerDirection.Right;
                     tgrright.NumberOfTouchesRequired = 1;
                     NavigationBarView.AddGestureRecognizer(tgrright);
                     NavigationBarView.AddGestureRecognizer(tgrleft);

                     scrollview.AddGestureRecognizer(tgrleft);
                     scrollview.AddGestureRecognizer(tgrright);
                     var imview = new UIImageView(UIScreen.MainScreen.Bounds);
                     
                     
                     // The picture is loaded from its address asynchronously, with a bundled
                     // placeholder shown until it arrives.
                     imview.SetImage(new NSUrl(i.img_url), UIImage.FromFile("Images/newshy.png"));
                     scrollview.AddSubview(imview);
                     this.View.AddSubview(scrollview);
                     this.lNewsIndex.TextColor = UIColor.Black;
                     this.lNewsTitle.TextColor = UIColor.Black;
                 }
                 // Defer 0 asks for the achievement at once, with notice enabled. It is sent only
                 // for an article that is not in ViewHistory.
                 var achievemsg = new ArticleAchievementMsg() { ArticleId = NewsId, IsNotice = true, Defer = 0 };
                 if(!ViewHistory.Contains(NewsId))
                 achievemsg.Request<ArticleAchievementMsg>(m =>
                 {
                     // The shared score is updated in place when it exists, and created from the
                     // response otherwise.
                     if (CommonHelper.UserScore != null)
                     {
                         CommonHelper.UserScore.RemainScore = m.remain_score;
                         CommonHelper.UserScore.RemainMinute = m.remain_minute;
                     }
                     else
                     {
                         CommonHelper.UserScore = new UserScore() { RemainScore = m.remain_score, RemainMinute = m.remain_minute };
                     }
                     lblGold.Text = CommonHelper.UserScore.RemainScore + "";
                     lblAddGold.Text = "+" + BonusService.Config.ArticleView;
                     // For counts from 0 to 7 the slot equals the count, and a full history of 8
                     // wraps to slot 0.
                     int index = ViewHistory.Count == 0 ? 0 : ViewHistory.Count % 8;
                     // If the slot still holds a timer while myTimerStatus is set, an exception is
                     // thrown and nothing below runs for this callback.
                     if (myTimer[index] != null && myTimerStatus)
                     {
                         throw new Exception("");
                     }
                     NSTimerStatusChanged(true);
                     // Each tick lifts the coin one point; once it has left the top of the strip the timer
                     // stops and the coin is hidden and put back.
                     var coin = imvGolds[index];
                     // Saved so the coin can go back to its place once it has left the strip.
                     var start = coin.Frame;
                     // At one point every 0.02 seconds, the coin rises 50 points a second: a coin
                     // whose bottom is at 40 is gone after 40 ticks, about 0.8 seconds.
                     myTimer[index] = NSTimer.CreateRepeatingScheduledTimer(TimeSpan.FromSeconds(0.02), t =>
                     {
                         coin.Frame = new CGRect(coin.Frame.X, coin.Frame.Y - 1, coin.Frame.Width, coin.Frame.Height);
                         if (coin.Frame.Bottom > 0)
                             return;
                         t.Invalidate();
                         coin.Hidden = true;
                         coin.Frame = start;
                         NSTimerStatusChanged(false);
                     });
                     // The coin is made visible before the first tick.
                     imvGolds[index].Hidden = false;

                     // Fire runs the first tick at once instead of waiting 0.02 seconds.
                     myTimer[index].Fire();
                     // The reading tip is shown once and then cleared, so later rewards don't
                     // repeat it.
                     if (scoreForRead != null)
                     {
                         Toast ts = Toast.MakeToast(Toast.Short, "订阅读文章15秒获得" + scoreForRead.score + "大能量值.");
                         ts.SetAnchor(new CGPoint(this.View.Center.X, this.View.Center.Y + 100), ToastAnchor.BottomLeft);
                         ts.SetDuration(5);
                         ts.Show();
                         scoreForRead = null;
                     }

					 lblAddGold.Hidden = false;
					 // The label starts at y 11 near the right edge. The animation starts after a
					 // 2 second delay and takes 1 second.
					 lblAddGold.Frame = new CGRect(Tools.ScreenWidth-157,11,157,44);
					 UIView.Animate(1, 2, UIViewAnimationOptions.AllowUserInteraction, () =>
						{
							// Slides down to the bar height while fading out. The completion then
							// hides the label and restores its frame and alpha for the next
							// reward.
							lblAddGold.Frame = new CGRect(Tools.ScreenWidth-157,1*this.NavigationController.NavigationBar.Frame.Height,157,44);
							lblAddGold.Alpha = 0;
							lblAddGold.Hidden = false;
						}, () =>
						{
							lblAddGold.Hidden = true;
							lblAddGold.Frame = new CGRect(Tools.ScreenWidth-157,11,157,44);
							lblAddGold.Alpha = 1;
						});
					
	                     // From eight entries on, newer articles are not recorded, so they pass
	                     // the history check above again on every visit.
	                     if(ViewHistory.Count<8)
						ViewHistory.Add(NewsId);//设置浏览记录
                 });

                 // A second report without notice. Its Defer is ReadArticle times 1000, so a value
                 // of 15 gives 15000. The callback does nothing.
                 var report = new Report() { ArticleId = NewsId, IsNotice = false, Defer = BonusService.Config.ReadArticle * 1000 };
                 report.Request<Report>(async m =>
                 {

                 });
             }
             else
             {
                 hud.Hidden = true;
             }
         }
         
        private async void showAnimate(UIScrollView control)
        {
            // Waits one second before hiding. Setting control to null only clears this parameter,
            // so the view stays in the hierarchy, hidden.
            await Task.Delay(1000);
            control.Hidden = true;
            control=null;
        }
        /// <summary>
        /// Both helpers move a view's centre to endPoint with no delay. This one eases out and
        /// MyRightAnimation eases in and out.
        /// </summary>
        private void MyLeftAnimation(UIView view, CGPoint endPoint, double duration)
        {
            UIView.Animate(duration, 0, UIViewAnimationOptions.CurveEaseOut, () =>
            {
                view.Center = endPoint;
            }, () => { });
        }
        private void MyRightAnimation(UIView view, CGPoint endPoint, double duration)
        {
            UIView.Animate(duration, 0, UIViewAnimationOptions.CurveEaseInOut, () =>
            {
                view.Center = endPoint;
            }, () => { });
        }

        private void rm()
        {

        }

        /// <summary>
        /// Disposes each outlet that is still set and clears it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (lNewsIndex != null)
            {
                lNewsIndex.Dispose();
                lNewsIndex = null;
            }

            if (lNewsTitle != null)
            {
                lNewsTitle.Dispose();
                lNewsTitle = null;
            }

            if (svNews != null)
            {
                svNews.Dispose();
                svNews = null;
            }

            if (txtNewsContent != null)
            {
                txtNewsContent.Dispose();
                txtNewsContent = null;
            }
        }
    }  
}
