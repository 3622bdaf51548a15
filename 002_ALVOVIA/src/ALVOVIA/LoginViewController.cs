/*
 * Signs a user in with a mobile number and password. ViewDidLoad moves the buttons into a
 * compressed layout on non-iPhone5 screens and rounds the buttons. It also wires the register and
 * forgot-password buttons to open those pages by name through AppPage.OpenPage. The login handler
 * validates the fields, shows a HUD, reads the saved account, then calls UserIsExist and
 * GetAccountScore. On success it replaces App.Instance.game_account with the saved record updated
 * with the typed credentials and score. It then refreshes the shared MGHeaderViewController, saves
 * the account and closes the messages panel on the main thread, and marks the app active.
 */
using System;

using Foundation;
using UIKit;
using CoreGraphics;
using System.Drawing;

using MBProgressHUD;
using ToastIOS;
using SDWebImage;

using ALVOVIA.BLL;
using ALVOVIA.Model;
using ALVOVIA.WebApi;
using ALVOVIA.Util;

namespace ALVOVIA
{
	[Register("LoginViewController")]
	public class LoginViewController : BaseViewController
	{
		public LoginViewController()
		{
		}

		static bool UserInterfaceIdiomIsPhone {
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
			

			#region "为了iphone5,iphone4,压缩坐标，根据frame尺寸设置其他子View frame"
			bool isiPhone5 = TypeHepler.isiPhone5;
			if(isiPhone5 == false){
				// The key path sets the placeholder text color of both fields to white.
				this.tfdMobile.SetValueForKeyPath(UIColor.White, new NSString("_placeholderLabel.textColor"));
				this.tfdPassword.SetValueForKeyPath(UIColor.White, new NSString("_placeholderLabel.textColor"));
				var rimvElfin = View.FindViewByTag (102).Frame;
				rimvElfin.Y = 118;
				this.View.FindViewByTag (102).Frame = rimvElfin;
				// Login spans x 30 to 288. Register (30 to 149) and forgot-password (166 to 288)
				// share the row at y 229 below it.
				this.btnLogin.Frame = new RectangleF (30, 184, 258, 34);
				this.btnRegister.Frame = new RectangleF (30, 229, 119, 34);
				this.btnForgetPassword.Frame = new RectangleF (166, 229, 122, 34);
			}
			#endregion
			this.btnLogin.Layer.CornerRadius = TypeHepler.Radius;
			this.btnRegister.Layer.CornerRadius = TypeHepler.Radius;
			
			this.btnLogin.TouchUpInside += btnLoginTouch;
            this.btnRegister.AddTarget((s, e) =>
            {
                AppPage.OpenPage("RegisterViewController", UIKit.UIViewAnimationOptions.TransitionFlipFromRight);
            }, UIKit.UIControlEvent.TouchUpInside);
            this.btnForgetPassword.AddTarget((s, e) =>
            {
                AppPage.OpenPage("ForgetPasswordViewController", UIKit.UIViewAnimationOptions.TransitionFlipFromRight);
			}, UIKit.UIControlEvent.TouchUpInside);
        }

		private async void btnLoginTouch(object sender, EventArgs args)
		{
			#region "参数检测"
			// Both fields are trimmed, so whitespace-only input counts as empty and is rejected
			// before any request.
			string tfdMobileTxt = this.tfdMobile.Text.Trim ();
			string ftdPasswordTxt = this.tfdPassword.Text.Trim ();
			if (String.IsNullOrEmpty (tfdMobileTxt)) {
                Tost.MakeText("手机号状况为空", Tost.LENGTH_LONG).Show();
                return;
			}
			if (String.IsNullOrEmpty (ftdPasswordTxt)) {
                Tost.MakeText("密码为空", Tost.LENGTH_LONG).Show();
                return;
			}
			#endregion

			#region  "显示进程"
			MTMBProgressHUD _hud;
			this.View.AddSubview (_hud = new MTMBProgressHUD (View.Bounds) {
				Mode = MTMBProgressHUDMode.Indeterminate,
				LabelText = "正在登录……",
			});
			_hud.Show (animated: true);
			#endregion

			#region "读取游戏帐户"
			// The saved account is read before the login call, but its result is only checked
			// after login succeeds.
			var retRead = await AppSettings.ReadAccountInfo();
			#endregion
			
			var retLogin = await UserIsExist(tfdMobileTxt,ftdPasswordTxt);
			if (retLogin.Status == 1) {

				#region "获取积分"
				var retScore = await GetAccountScore();
				if (retScore.Status == 1) {
					// The score is written into the current account object, which is replaced just
					// below. That is why it is applied again after the saved record is loaded.
					App.Instance.game_account.account_score = (string) retScore.Result;
				}
				#endregion

				// When no saved account can be read, the HUD is hidden and the method returns. The
				// header is not updated and the app is not marked active, and no message is shown.
				if (retRead.Status == 0 || retRead.Result == null) {
					_hud.Hide (animated: true);
					return;
				} else {
					App.Instance.game_account = retRead.Result as account_strStruct;
					//第一次登陆也需要刷新帐户信息，手机号，密码需要刷新
					App.Instance.game_account.mobile = tfdMobileTxt;
					App.Instance.game_account.password = ftdPasswordTxt;
                    if (retScore.Status == 1) {
                        App.Instance.game_account.account_score = (string)retScore.Result;
                    }
				}
				
				// UI updates and the save run together on the main thread, so the account is saved
				// after the header has been refreshed.
				this.InvokeOnMainThread(delegate {
					var mHeaderVC = MGHeaderViewController.DefaultInstance();
                    mHeaderVC.AccountNameLabel.Text = App.Instance.game_account.account_name;
                    // The score is wrapped in fixed text, so a score of "120" shows as 积分:120分.
                    mHeaderVC.AccountIntegralLabel.Text = "积分:"+App.Instance.game_account.account_score+"分";
                    mHeaderVC.AccountImageView.SetImage(
						url:new NSUrl(App.Instance.game_account.account_portrait),
                        placeholder: UIImage.FromBundle("defaultHeadPortrait"));
                    mHeaderVC.AccountImageView.Layer.CornerRadius = mHeaderVC.AccountImageView.Frame.Width / 2;
                    mHeaderVC.AccountImageView.Layer.MasksToBounds = true;
					AppSettings.SaveAccountInfo();
					App.Instance.MessagesPanel.Close(false,true);
				});
				
				// These flags are set without waiting for the main-thread block above to finish.
				App.Instance.AppIsActive = true;
				AppSettings.AppStartFirstRunOnIPhone = false;
				
				AppItem.AppItemReset();
				
			} else if (retLogin.Status == 0){
				// Status 0 carries a login_resp whose code and description are shown. Any other
				// non-success status falls to the branch below, which uses the outer result
				// fields.
				var login_resp = retLogin.Result as login_resp;
				this.InvokeOnMainThread(delegate {
                    Tost.MakeText("ResultCode:" + login_resp.result + " Desc=" + login_resp.Desc, Tost.LENGTH_LONG).Show();
                });
            }
			else {
                Tost.MakeText("ResultCode:" + retLogin.Result_Define + " Desc=" + retLogin.Desc, Tost.LENGTH_LONG).Show();
            }
			#region  "隐藏进程"
			// Hides the HUD on every path except the missing-account return above, which hides it
			// itself.
			_hud.Hide (animated: true);
			#endregion
		}

		[Outlet]
		UIButton btnForgetPassword { get; set; }

		[Outlet]
		UIButton btnLogin { get; set; }

		[Outlet]
		UIButton btnRegister { get; set; }

		[Outlet]
		UIButton btnShowPasswordWay { get; set; }

		[Outlet]
		UITextField tfdMobile { get; set; }

		[Outlet]
		UITextField tfdPassword { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (btnForgetPassword != null) {
				btnForgetPassword.Dispose();
				btnForgetPassword = null;
			}
			if (btnLogin != null) {
				btnLogin.Dispose();
				btnLogin = null;
			}
			if (btnRegister != null) {
				btnRegister.Dispose();
				btnRegister = null;
			}
			if (btnShowPasswordWay != null) {
				btnShowPasswordWay.Dispose();
				btnShowPasswordWay = null;
			}
			if (tfdMobile != null) {
				tfdMobile.Dispose();
				tfdMobile = null;
			}
			if (tfdPassword != null) {
				tfdPassword.Dispose();
				tfdPassword = null;
			}
		}
	}
}
