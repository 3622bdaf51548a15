/*
 * Shows and edits the signed-in account stored in App.Instance.game_account. ViewWillAppear fills
 * the labels and the portrait from that account. Taps on the three edit rows ask for confirmation
 * through AlertDialog and then push the matching edit screen. The log-out button clears the saved
 * and in-memory account before popping back. The upload button opens a photo-library picker with
 * this controller as its weak delegate, so the exported FinishedPickingImage and Canceled
 * selectors get the result. A picked image is JPEG-encoded and sent through
 * TOpBLL.SetAccountPortrait, and the returned URL is written to the account and persisted through
 * AppSettings.
 */
using System;
using System.Drawing;

using Foundation;
using UIKit;
using CoreGraphics;

using MBProgressHUD;

using SDWebImage;

using ToastIOS;

using ALVOVIA.BLL;
using ALVOVIA.Model;
using ALVOVIA.WebApi;
using ALVOVIA.Util;

namespace ALVOVIA
{
	[Register("AccountInfoViewController")]
	public class AccountInfoViewController : BaseViewController
	{
		public AccountInfoViewController()
		{
		}

		private static bool UserInterfaceIdiomIsPhone
		{
			get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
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

			#region "为了iphone5,iphone4"
			// On the iPhone5-sized layout the scroll area gets a fixed 528-point height. Otherwise
			// it fills the view minus 64 points, so a 480-point-high view gives 416.
			if(TypeHepler.isiPhone5 == true){
				this.scrollView.Frame = new CGRect(0, 0, View.Frame.Size.Width, 528);
			}else{
				this.scrollView.Frame = new CGRect(0, 0, View.Frame.Size.Width, this.View.Frame.Size.Height-64);
			}
			#endregion
			// The content size stays 320x528 on every device, so the shorter frame from the
			// non-iPhone5 branch scrolls to reach the lower rows.
			this.scrollView.ContentSize = new CGSize(320, 528);
			this.imvHeadPortrait.Image = UIImage.FromBundle("defaultHeadPortrait");
			// Half the width as corner radius turns a square image view into a circle, and
			// MasksToBounds is what clips the image to that circle.
			this.imvHeadPortrait.Layer.CornerRadius = this.imvHeadPortrait.Frame.Width / 2;
			this.imvHeadPortrait.Layer.MasksToBounds = true;

			this.btnUploadHeadPortrait.TouchUpInside += UploadHeadPortrait;

			this.btnLogOut.Layer.CornerRadius = TypeHepler.Radius;

			this.btnGuid.AddTarget((s, e) =>
			{
				AppPage.OpenPage("GuidViewController", UIKit.UIViewAnimationOptions.TransitionFlipFromRight);
			}, UIKit.UIControlEvent.TouchUpInside);

			// The confirmation alert's buttons are indexed in the order they are added: 0 is the
			// first button (log out) and 1 is the second (keep using), which does nothing.
			this.btnLogOut.AddTarget((s, e) =>
			{
				#region "确认注销"
				var alert = new UIAlertView();
				alert.Title = "提示";
				alert.AddButton("确认注销");
				alert.AddButton("继续使用");
				alert.Message = "确认本机帐号退出返回初始账号页?";
				alert.Clicked += (se, ep) =>
				{
					if (ep.ButtonIndex == 0)
					{
						// The saved account is deleted first, then the in-memory account is nulled
						// and app items are reset, and only then is the screen popped. Any screen
						// that appears afterwards sees no account.
						AppSettings.DeleteAccountInfo();
						App.Instance.game_account = null;
						AppItem.AppItemReset();
						this.NavigationController.PopViewController(true);
					}
				};
				alert.Show();
				#endregion
			}, UIKit.UIControlEvent.TouchUpInside);

			#region "修改 密码、昵称、性别 "
			// Plain views get single-tap recognizers so that the whole row acts as a button.
			this.vEditPassword.AddGestureRecognizer(new UITapGestureRecognizer(vEditPasswordTouch) { NumberOfTapsRequired = 1 });
			this.vEditPassword.BackgroundColor = TypeHepler.DefaultColor;

			this.vEditNickName.AddGestureRecognizer(new UITapGestureRecognizer(vEditNickNameTouch) { NumberOfTapsRequired = 1 });
			this.vEditNickName.BackgroundColor = TypeHepler.DefaultColor;

			this.vEditSex.AddGestureRecognizer(new UITapGestureRecognizer(vEditSexTouch) { NumberOfTapsRequired = 1 });
			this.vEditSex.BackgroundColor = TypeHepler.DefaultColor;
			#endregion
		}

		/// <summary>
		/// Presents the photo library with editing enabled. The picker's bar uses the global
		/// appearance background image if one is set, and the bundled topbarbg.png otherwise.
		/// </summary>
		private void UploadHeadPortrait(object sender, EventArgs args)
		{
			var picker = new UIImagePickerController();
			picker.SourceType = UIImagePickerControllerSourceType.PhotoLibrary;
			picker.MediaTypes = UIImagePickerController.AvailableMediaTypes(UIImagePickerControllerSourceType.PhotoLibrary);
			picker.AllowsEditing = true;
            if (UINavigationBar.Appearance.GetBackgroundImage(UIBarMetrics.Default) != null)
            {
                picker.NavigationBar.SetBackgroundImage(UINavigationBar.Appearance.GetBackgroundImage(UIBarMetrics.Default), UIBarMetrics.Default);
            }
            else
            {
                picker.NavigationBar.SetBackgroundImage(UIImage.FromBundle("topbarbg.png"), UIBarMetrics.Default);
            }
            // This changes the global appearance, giving every navigation bar created later black
            // bold 18-point titles. The picker's own bar is then set to white titles just below.
            UINavigationBar.Appearance.SetTitleTextAttributes(new UITextAttributes
            {
                Font = UIFont.FromName("Helvetica-Bold", 18f),
                TextColor = UIColor.Black
            });
            picker.NavigationBar.SetTitleTextAttributes(new UITextAttributes
			{
				Font = UIFont.FromName("Helvetica-Bold", 18f),
				TextColor = UIColor.White
			});

			// A weak delegate means the exported selectors on this controller receive the picker
			// callbacks without the picker retaining the controller.
			picker.WeakDelegate = this;
            picker.ModalPresentationStyle = UIModalPresentationStyle.FormSheet;
			PresentViewController(picker, true, null);
		}

		[Export("imagePickerController:didFinishPickingImage:editingInfo:")]
		public async void FinishedPickingImage(UIImagePickerController picker, UIImage image, NSDictionary editingInfo)
		{
			// The bundle image name acts as a sentinel. It is replaced only when the server
			// accepts the upload, and the save block below checks for it, so a null image or a
			// failed upload persists nothing.
			var twitterString = "defaultHeadPortrait";
			if (image != null)
			{
				// The picked image is shown at once, before the upload finishes. On failure the
				// view keeps showing it until ViewWillAppear reloads the stored URL.
				this.imvHeadPortrait.Image = image;
				using (var data = image.AsJPEG())
				{
					byte[] dataBytes = new byte[data.Length];
					// Copies the native JPEG bytes into a managed array. Convert.ToInt32 throws
					// OverflowException if the length exceeds the int range.
					System.Runtime.InteropServices.Marshal.Copy(data.Bytes, dataBytes, 0, Convert.ToInt32(data.Length));

					var req = new set_account_portrait_req();
					req.account_portrait = dataBytes;
					// App.Instance.game_account must be non-null here, because its fields are read
					// before the null check further down.
					req.user_id = App.Instance.game_account.user_id;
					req.login_token = App.Instance.game_account.login_token;
					req.mobile = App.Instance.game_account.mobile;
					req.password = App.Instance.game_account.password;
					req.time_stamp = TypeHepler.getTime();

					var ret = await TOpBLL.SetAccountPortrait(req);
					if (ret.Status == 1)
					{
						// On status 1 the result is taken as the portrait URL string. SDWebImage
						// loads it into the view and shows the default image until the load
						// finishes.
						twitterString = (string)ret.Result;
						this.imvHeadPortrait.SetImage(
							   url: new NSUrl(twitterString),
							   placeholder: UIImage.FromBundle("defaultHeadPortrait")
						);
						App.Instance.game_account.account_portrait = twitterString;
						Tost.MakeText("头像修改成功", Tost.LENGTH_LONG).Show();
					}
                    else {
                        Tost.MakeText("ResultCode:" + ret.Status + " Desc=" + ret.Desc, Tost.LENGTH_LONG).Show();
                    }
				}
			}

			#region "保存到内存和文件"
            // Runs after either path. It persists only when an account exists and a server URL
            // replaced the sentinel.
            if (App.Instance.game_account != null && twitterString != "defaultHeadPortrait") {
                App.Instance.game_account.account_portrait = twitterString;
                AppSettings.SaveAccountInfo();
            }
			#endregion

			// Dismissal waits for the awaited upload, so the picker stays on screen while the
			// request is in flight.
			picker.DismissViewController(true, null);
		}

		[Export("imagePickerControllerDidCancel:")]
		public void Canceled(UIImagePickerController picker)
		{
			// On cancel the picker is simply dismissed and the portrait and stored account stay as
			// they were.
			picker.DismissViewController(true, null);
		}

		/// <summary>
		/// Each edit handler confirms first; only the confirm button pushes the edit screen. A null
		/// or empty cancel delegate does nothing, so the two forms behave the same.
		/// </summary>
		public void vEditPasswordTouch (UITapGestureRecognizer tgr)
		{
			(new AlertDialog (this, "提醒", "您确定修改登录密码？", "确定", "取消"
				, delegate {
					this.NavigationController.PushViewController(new EditPasswordViewController(),true);
				}, null))
				.Show ();
		}
		public void vEditNickNameTouch (UITapGestureRecognizer tgr)
		{
			(new AlertDialog (this, "提醒", "您确定修改 昵称？", "确定", "取消"
				, delegate {
					this.NavigationController.PushViewController(new EditNickNameViewController(),true);
				}, delegate {
					
				}))
				.Show ();
		}
		public void vEditSexTouch (UITapGestureRecognizer tgr)
		{
			(new AlertDialog (this, "提醒", "您确定修改性别？", "确定", "取消"
				, delegate {
					this.NavigationController.PushViewController(new EditSexViewController(),true);
				}, null))
				.Show ();
		}

		/// <summary>
		/// Runs each time the view appears, so values changed on the pushed edit screens show up
		/// after popping back. An account_sex of "1" shows 男 (male); any other value, null
		/// included, shows 女 (female).
		/// </summary>
		public override void ViewWillAppear(bool animated)
		{
            base.ViewWillAppear(animated);
			if (App.Instance.game_account != null) {
				this.lSexValue.Text = App.Instance.game_account.account_sex == "1" ? "男" : "女";
				this.imvHeadPortrait.SetImage(
					   url: new NSUrl(App.Instance.game_account.account_portrait),
					   placeholder: UIImage.FromBundle("defaultHeadPortrait")
				);
				this.lNickNameValue.Text = App.Instance.game_account.account_name;
				this.lAccountValue.Text = App.Instance.game_account.mobile;
            }
		}

		[Outlet]
		UIButton btnGuid { get; set; }

		[Outlet]
		UIButton btnLogOut { get; set; }

		[Outlet]
		UIButton btnUploadHeadPortrait { get; set; }

		[Outlet]
		UIView contentView { get; set; }

		[Outlet]
		UIImageView imvHeadPortrait { get; set; }

		[Outlet]
		UILabel lAccountValue { get; set; }

		[Outlet]
		UILabel lNickNameValue { get; set; }

		[Outlet]
		UILabel lSexValue { get; set; }

		[Outlet]
		UIScrollView scrollView { get; set; }

		[Outlet]
		UIView vEditNickName { get; set; }

		[Outlet]
		UIView vEditPassword { get; set; }

		[Outlet]
		UIView vEditSex { get; set; }

		/// <summary>
		/// Disposes each outlet and sets it to null. The null checks make a second call do nothing.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (btnGuid != null) {
				btnGuid.Dispose();
				btnGuid = null;
			}
			if (btnLogOut != null) {
				btnLogOut.Dispose();
				btnLogOut = null;
			}
			if (btnUploadHeadPortrait != null) {
				btnUploadHeadPortrait.Dispose();
				btnUploadHeadPortrait = null;
			}
			if (contentView != null) {
				contentView.Dispose();
				contentView = null;
			}
			if (imvHeadPortrait != null) {
				imvHeadPortrait.Dispose();
				imvHeadPortrait = null;
			}
			if (lAccountValue != null) {
				lAccountValue.Dispose();
				lAccountValue = null;
			}
			if (lNickNameValue != null) {
				lNickNameValue.Dispose();
				lNickNameValue = null;
			}
			if (lSexValue != null) {
				lSexValue.Dispose();
				lSexValue = null;
			}
			if (scrollView != null) {
				scrollView.Dispose();
				scrollView = null;
			}
			if (vEditNickName != null) {
				vEditNickName.Dispose();
				vEditNickName = null;
			}
			if (vEditPassword != null) {
				vEditPassword.Dispose();
				vEditPassword = null;
			}
			if (vEditSex != null) {
				vEditSex.Dispose();
				vEditSex = null;
			}
		}
	}
}
