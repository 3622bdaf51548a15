/*
 * Pages through an article's focus pictures side by side in a horizontal scroll view, showing the
 * current number in red and the picture's alt text. The caller sets data and CurrentItem before
 * showing it. ViewWillAppear sizes the content to one view width per picture, ViewDidLoad adds
 * dismiss taps and the first index label, and Bind updates the label and text on every scroll.
 */
using System;
using System.Collections.Generic;

using Foundation;
using UIKit;
using CoreGraphics;
using Newtonsoft.Json;
using cdeutsch;
using ALVOVIA.Common;
using ALVOVIA.BLL.WiFi;
using ALVOVIA.Model;

namespace ALVOVIA
{
	/// <summary>
	/// 新闻图集
	/// </summary>
	[Register("NewsWebPicsDetailController")]
	public class NewsWebPicsDetailController : BaseViewController
	{
		public List<UIImageView> imvGold;
		public List<NSTimer> myTimer;
		/// <summary>
		/// Must be set before the view loads; ViewDidLoad and ViewWillAppear both read focus_pics
		/// from it.
		/// </summary>
		public format_article_info_resp data;
		/// <summary>
		/// Zero-based; the first label shows it plus one.
		/// </summary>
		public int CurrentItem;
		// The text's one tap recognizer to the detail page, put on at the first scroll.
		UITapGestureRecognizer tgrDetail;

		/// <summary>
		/// 判断网络连接
		/// </summary>
		private static bool UserInterfaceIdiomIsPhone { get { return WifiManager.CurrentNetworkStatus!=NetworkStatus.NotReachable; } }
            
		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);

			// Five pictures on a 375-point-wide view give a content width of 1875.
			this.scrollView.ContentSize = new CGSize (data.focus_pics.Count * this.View.Frame.Size.Width, this.scrollView.Frame.Size.Height);
		}

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        /// <summary>
        /// 视图载入
        /// </summary>
        public override void ViewDidLoad()
        {
            this.setTitle("资讯详情页");
			UIView vGold = new UIView (new CGRect (0,0,UIScreen.MainScreen.Bounds.Width,40));
			vGold.BackgroundColor=UIColor.Black;
			this.ShowHeaderExView (vGold);

			// 返回按钮点击事件
			UITapGestureRecognizer tgr = new UITapGestureRecognizer (() => {
				//pop回到新闻页面
				this.DismissModalViewController(true);
			});

			vGold.AddGestureRecognizer (tgr);

			// back button click event
			UITapGestureRecognizer tgr2 = new UITapGestureRecognizer (() => {
				//pop回到新闻页面
				this.DismissModalViewController(true);
			});
			this.scrollView.AddGestureRecognizer (tgr2);
			// show first pic
	        
			lblPicIndex.Text = (CurrentItem+1) + "/" + data.focus_pics.Count;
			this.Bind();
		}

		void Bind()
		{
			scrollView.Scrolled += (sender, e) => {
				try
				{
                    // Worked case on a 375-point screen: offset 750 gives index 2 and the label
                    // 3/5, and a bounce to -20 gives 0.05 after Math.Abs, so index 0.
                    int currentIndex = (int)Math.Abs(scrollView.ContentOffset.X / Helper.WinConstant.WIDTH);
                    lblPicIndex.Text = (currentIndex + 1) + "/" + data.focus_pics.Count;
						txtPicAlt.Text = data.focus_pics[currentIndex].alt;
						NSString lblPicIndexNS = new NSString(lblPicIndex.Text);
						NSMutableAttributedString lblPicIndexAttrStr = new NSMutableAttributedString (lblPicIndexNS);
						// Colors only the digits of the current number, which is two characters
						// for 11/12.
						lblPicIndexAttrStr.AddAttribute (UIStringAttributeKey.ForegroundColor, UIColor.Red, new NSRange (0, (currentIndex + 1) .ToString().Length));
						lblPicIndex.AttributedText = lblPicIndexAttrStr;
			        
						// action
						// go detail
						UITapGestureRecognizer tgr1 = new UITapGestureRecognizer ();
						tgr1.AddTarget (() => 
							{
								NewsPhotoNewsDetailsController ctl = Storyboard.InstantiateViewController ("NewsPhotoNewsDetailsController") as NewsPhotoNewsDetailsController;
						
								ctl.artcleId = data.article_storage;
								ctl.articleRefId = data.article_ref;
								ctl.title = data.title;
						
								this.NavigationController.PushViewController (ctl, true);
							});
				        
						// A new recognizer is built on every scroll event, but only the first is
						// kept and attached to the text.
						if (tgrDetail == null)
							this.txtPicAlt.AddGestureRecognizer (tgrDetail = tgr1);
				} catch(Exception ex)
				{
					// Any exception during a scroll update is written to the console, and
					// scrolling continues.
					Console.Write(ex);
				}

			};

		}

		void scrollViewTouch(UITapGestureRecognizer tgr)
		{
		}

		[Outlet]
		UILabel lblPicIndex { get; set; }

		[Outlet]
		UIScrollView scrollView { get; set; }

		[Outlet]
		UITextView txtPicAlt { get; set; }

		void ReleaseDesignerOutlets()
		{
		}
    }
}
