/*
 * Changes the account password in a multi-step screen made of designer views vStep1 to vStep3 and
 * subviews found by numeric tag. ViewDidLoad repositions tagged views into a compressed layout
 * when TypeHepler.isiPhone5 is false, using 1xx tags in the main view, 2xx in vStep2 and 3xx in
 * vStep3. It then wires the step-one tap, the get-code button and the save button. Getting a code
 * sends the stored account mobile to TNetWork.UserSendVerifyCodeMobile. Saving validates the new
 * password, reloads the account from AppSettings and sends reset_password_req with the typed code
 * through TOpBLL.ResetPassword. On success it stores and persists the new password in
 * App.Instance.game_account.
 */
using System;
using System.Drawing;

using Foundation;
using UIKit;
using CoreGraphics;

using MBProgressHUD;

using ToastIOS;

using ALVOVIA.BLL;
using ALVOVIA.Model;
using ALVOVIA.WebApi;
using ALVOVIA.Util;

namespace ALVOVIA
{
	[Register("EditPasswordViewController")]
	public class EditPasswordViewController : BaseViewController
	{

		private string verify_code;
		/// <summary>
		/// Created on the first code request and reused afterwards; its mobile and timestamp are
		/// overwritten on every tap.
		/// </summary>
		private send_verify_code_req msend_verify_code_req = null;

		public EditPasswordViewController()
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

			#region "为了iphone5,iphone4,压缩坐标，根据frame尺寸设置其他子View frame"
			// Only non-iPhone5 screens get the compressed layout; the designer frames are used
			// unchanged otherwise.
			if (TypeHepler.isiPhone5 == false) {
				var r = View.Frame;
				// oh and ow are the view's height and width, which all the computed frames below
				// are derived from.
				var oh = r.Height;
				var ow = r.Width;
				// Every tag used in this block must exist in the loaded view hierarchy, because
				// FindViewByTag results are dereferenced without checks.
				var rImg = View.FindViewByTag(101).Frame;
				rImg.Y = 0;
				this.View.FindViewByTag(101).Frame = rImg;

				var rLogo = View.FindViewByTag(102).Frame; ;
				rLogo.Y = 2;
				this.View.FindViewByTag(102).Frame = rLogo;

				var lFixMobileHint = View.FindViewByTag(103) as UILabel;
				// The x offset is subtracted from the width so the label ends at the right edge: a
				// 320-point view gives a 286-point label.
				lFixMobileHint.Frame = new CGRect(34, 17, ow - 34, 35);
				lFixMobileHint.Font = UIFont.FromName("Helvetica-Bold", 16f);

				var vMobile = View.FindViewByTag(104);
				vMobile.Layer.CornerRadius = 3;
				vMobile.Layer.MasksToBounds = true;
				vMobile.Layer.BorderColor = UIColor.FromRGB(190, 190, 190).CGColor;
				vMobile.Layer.BorderWidth = 0.5f;
				// The box is inset 36 points on each side, so 320 - 72 gives 248. It is 13 points
				// taller than the mobile label it frames.
				vMobile.Frame = new CGRect(36, 54, ow - 72, lStep1MobileValue.Frame.Size.Height + 13);
				this.View.FindViewByTag(104).Frame = vMobile.Frame;
				this.View.FindViewByTag(104).Layer.CornerRadius = 3;
				this.View.FindViewByTag(104).Layer.MasksToBounds = true;
				this.View.FindViewByTag(104).Layer.BorderColor = UIColor.FromRGB(190, 190, 190).CGColor;
				this.View.FindViewByTag(104).Layer.BorderWidth = 0.5f;

				var lDefaultText = View.FindViewByTag(105) as UILabel;
				lDefaultText.Text = "您将使用该密保手机找回登录密码";
				lDefaultText.Frame = new CGRect(36, 112, ow - 36, 21);
				lDefaultText.Font = UIFont.FromName("Helvetica-Bold", 14f);

				// Tag 106 is given the same frame and rounding as vStep1Next, so the two stay
				// aligned.
				vStep1Next.Frame = new CGRect(38, 151, ow - 73, 40);
				vStep1Next.Layer.CornerRadius = 5;
				vStep1Next.Layer.MasksToBounds = true;
				this.View.FindViewByTag(106).Frame = vStep1Next.Frame;
				this.View.FindViewByTag(106).Layer.CornerRadius = 5;
				this.View.FindViewByTag(106).Layer.MasksToBounds = true;

                #region "step2"
                // Step two starts 40 points down and fills the rest of the view. A 480-point view
                // gives a height of 440.
                var r1 = vStep2.Frame;
                r1.Height = oh - 38-2;
                r1.Y = 38+2;
                vStep2.Frame = r1;

                var rTmpImg1 = vStep2.FindViewByTag(201).Frame;
                rTmpImg1.Y = 0;
                this.vStep2.FindViewByTag(201).Frame = rTmpImg1;

                var rTmpImg2 = vStep2.FindViewByTag(202).Frame;
                rTmpImg2.Y = 0;
                this.vStep2.FindViewByTag(202).Frame = rTmpImg2;

                var lFixDefaultAccountText5 = vStep2.FindViewByTag(203) as UILabel;
                lFixDefaultAccountText5.Frame = new CGRect(35, 16, ow - 35, 21);
                lFixDefaultAccountText5.Font = UIFont.FromName("Helvetica-Bold", 14f);

                var r2 = vStep2.FindViewByTag(207).Frame;
                r2.Y = 47;
                vStep2.FindViewByTag(207).Frame = r2;
                vStep2.FindViewByTag(207).Layer.CornerRadius = 3;
                vStep2.FindViewByTag(207).Layer.MasksToBounds = true;
                vStep2.FindViewByTag(207).Layer.BorderColor = UIColor.FromRGB(190, 190, 190).CGColor;
                vStep2.FindViewByTag(207).Layer.BorderWidth = 2;

                var lFixVerifyCodeText = vStep2.FindViewByTag(208) as UILabel;
                lFixVerifyCodeText.Frame = new CGRect(36, 46, ow - 36, 40);
                lFixVerifyCodeText.Font = UIFont.FromName("Helvetica-Bold", 14f);

                // The field and button share one row. The field is ow - 118 wide (202 at 320)
                // starting at x 22, and the button starts 8 points after it at 22 + 202 + 8 = 232.
                // At 88 points wide, the button ends exactly at 320.
                tfdVerifyCode.Frame = new CGRect(22, 47, ow - 118, 40);
                var btn = vStep2.FindViewByTag(210) as UIButton;
                btn.Frame = new CGRect(22 + ow - 118 + 8, 47, 88, 40);
                btn.Layer.CornerRadius = 5;
                btn.Layer.MasksToBounds = true;

                var rDefaultHintText = vStep2.FindViewByTag(211).Frame;
                rDefaultHintText.Y = 98;
                vStep2.FindViewByTag(211).Frame = rDefaultHintText;
                #endregion

                #region "step3"
                // Step three starts 38 points down and is 100 points shorter than the view. A
                // 480-point view gives 380.
                var r3 = vStep3.Frame;
                r3.Height = oh - 64 - 36;
                r3.Y = 36 + 2;
                vStep3.Frame = r3;

                var rTmpImg3 = vStep3.FindViewByTag(301).Frame;
                rTmpImg3.Y = 0;
                this.vStep3.FindViewByTag(301).Frame = rTmpImg3;

                var rTmpImg4 = vStep3.FindViewByTag(302).Frame;
                rTmpImg4.Y = 0;
                this.vStep3.FindViewByTag(302).Frame = rTmpImg4;

                var lFixStepLbl = vStep3.FindViewByTag(303) as UILabel;
                lFixStepLbl.Frame = new CGRect(35, 16, ow - 36, 21);
                lFixStepLbl.Font = UIFont.FromName("Helvetica-Bold", 14f);

                var r4 = vStep3.FindViewByTag(307).Frame;
                r4.Y = 47;
                vStep3.FindViewByTag(307).Frame = r4;
                vStep3.FindViewByTag(307).Layer.CornerRadius = 3;
                vStep3.FindViewByTag(307).Layer.MasksToBounds = true;
                vStep3.FindViewByTag(307).Layer.BorderColor = UIColor.FromRGB(190, 190, 190).CGColor;
                vStep3.FindViewByTag(307).Layer.BorderWidth = 2;

                var lFixVerifyCodeText5 = vStep3.FindViewByTag(308) as UILabel;
                lFixVerifyCodeText5.Frame = new CGRect(36, 46, ow - 36, 40);
                lFixVerifyCodeText5.Font = UIFont.FromName("Helvetica-Bold", 14f);

                var r6 = vStep3.FindViewByTag(309).Frame;
                r6.Y = 87;
                vStep3.FindViewByTag(309).Frame = r6;

                var lFixVerifyCodeText6 = vStep3.FindViewByTag(310) as UILabel;
                lFixVerifyCodeText6.Frame = new CGRect(36, 87, ow - 36, 40);
                lFixVerifyCodeText6.Font = UIFont.FromName("Helvetica-Bold", 14f);

                // Same field-plus-button arithmetic as the step-two code row, moved to y 134.
                tfdPassword.Frame = new CGRect(22, 134, ow - 118, 40);
                btnShowPasswordWay.Frame = new CGRect(22 + ow - 118 + 8, 134, 88, 40);
                btnShowPasswordWay.Layer.CornerRadius = 5;
                btnShowPasswordWay.Layer.MasksToBounds = true;

                var rDefaultHintText7 = vStep3.FindViewByTag(311).Frame;
				rDefaultHintText7.Y = 176;
				vStep3.FindViewByTag(311).Frame = rDefaultHintText7;

				btnSaveNewPassword.Frame = new CGRect(38, 179, ow - 73, 40);
				btnSaveNewPassword.Layer.CornerRadius = 5;
				btnSaveNewPassword.Layer.MasksToBounds = true;
				#endregion
			}
			#endregion

			#region "step1"

			// Step one advances on a single tap of the next view rather than through a button
			// event.
			this.vStep1Next.AddGestureRecognizer(new UITapGestureRecognizer(vStep1NextTouch) { NumberOfTapsRequired = 1 });

            #endregion

			this.btnReGetVerifyCode.TouchUpInside += btnReGetVerifyCodeTouch;
			this.btnSaveNewPassword.TouchUpInside += btnSaveNewPasswordTouch;
		}

		/// <summary>
		/// Hides the step-one views tagged 101 through 108 in the main view. It makes no network
		/// call and changes no state.
		/// </summary>
		public void vStep1NextTouch (UITapGestureRecognizer tgr)
		{
			this.View.FindViewByTag(101).Hidden = true;
			this.View.FindViewByTag(102).Hidden = true;
			this.View.FindViewByTag(103).Hidden = true;
			this.View.FindViewByTag(104).Hidden = true;
			this.View.FindViewByTag(105).Hidden = true;
			this.View.FindViewByTag(106).Hidden = true;
			this.View.FindViewByTag(107).Hidden = true;
			this.View.FindViewByTag(108).Hidden = true;
		}
		
		/// <summary>
		/// Requests a code for the mobile of the current account, so App.Instance.game_account must
		/// be set before this screen is used.
		/// </summary>
		private async void btnReGetVerifyCodeTouch(object sender, EventArgs args)
		{
			#region "获取验证码，只有型的,昵称为必须项"
            {

                if (this.msend_verify_code_req == null)
                {
                    this.msend_verify_code_req = new send_verify_code_req();
                }
                this.msend_verify_code_req.mobile = App.Instance.game_account.mobile;
                this.msend_verify_code_req.time_stamp = TypeHepler.getTime();
                var resp = await TNetWork.UserSendVerifyCodeMobile(this.msend_verify_code_req);
                // The response is checked at two levels: the HTTP status first, then the
                // application result code inside the body. Each failure path shows its own toast
                // and returns.
                if (resp.StatusCode == (int)System.Net.HttpStatusCode.OK)
                {
                    if (resp.Result.result == (int)ResultType.OK)
                    {
                        Tost.MakeText("发送成功", Tost.LENGTH_LONG).Show();
                        // The server's code is kept, and CommonControl.ShowBtnStatus updates the
                        // get-code button after a successful send.
                        this.verify_code = resp.Result.verify_code;
                        CommonControl.ShowBtnStatus(this.btnReGetVerifyCode);
                    }
                    else
                    {
                        Tost.MakeText("ResultCode:" + resp.Result.result + " Desc=" + resp.Result.Desc, Tost.LENGTH_LONG).Show();
                        return;
                    }
                }
                else
                {
                    Tost.MakeText("ResultCode:" + resp.Result_Define + " 发送失败 Desc=" + resp.Desc, Tost.LENGTH_LONG).Show();
                    return;
                }
                #endregion
            }
		}
		
		private async void btnSaveNewPasswordTouch(object sender, EventArgs args)
		{
			#region "参数检测"
			// Validation happens before the HUD is created, so the early returns here leave
			// nothing on screen to clean up.
			string Password = this.tfdPassword.Text.Trim ();
            if (string.IsNullOrEmpty(Password)) {
                Tost.MakeText("游戏密码为空", Tost.LENGTH_LONG).Show();
                return;
            }
            if (!TypeHepler.IsValidPassword(Password))
            {
                Tost.MakeText("游戏密码须为数字不超过10位", Tost.LENGTH_LONG).Show();
                return;
            }
			#endregion

			#region "读取游戏帐户"
			// The account is re-read from settings before the request. A status of 0 returns
			// silently, and since the HUD is not shown yet there is nothing to hide.
			var retRead = await AppSettings.ReadAccountInfo();
			if (retRead.Status == 0) {
				return;
			}else {
				App.Instance.game_account = retRead.Result;
			}
			#endregion
			#region "所有子客户端 帐户注册"

			#region  "显示进程"
			// The HUD covers the whole view from before the await until the response arrives, and
			// is hidden on both outcomes.
			MTMBProgressHUD _hud;
			this.View.AddSubview (_hud = new MTMBProgressHUD (View.Bounds) {
				Mode = MTMBProgressHUDMode.Indeterminate,
				LabelText = "正在修改……",
			});
			_hud.Show (animated: true);
			#endregion

			var req = new reset_password_req();
			req.user_id = App.Instance.game_account.user_id;
			req.login_token = App.Instance.game_account.login_token;
			
			req.mobile = App.Instance.game_account.mobile;
			req.new_password = Password;
			// The typed code is sent as entered; the screen does not compare it with the code
			// received earlier.
			req.verify_code = this.tfdVerifyCode.Text.Trim();

			req.time_stamp = TypeHepler.getTime();
			
			var ret = await TOpBLL.ResetPassword(req);

            #region  "隐藏进程"
            _hud.Hide(animated: true);
            #endregion

            // On status 1 the new password is written to the in-memory account and persisted, so
            // stored credentials match the server. Both dialog buttons pop the screen.
            if (ret.Status ==1)
				{
				App.Instance.game_account.password = Password;
				AppSettings.SaveAccountInfo();

				(new AlertDialog (this, "提醒", "您修改密码成功，重新登录？", "确定", "取消"
					, delegate {
						this.NavigationController.PopViewController(true);
					}, delegate {
						this.NavigationController.PopViewController(true);
					}))
					.Show ();
			}else{
				// A failed result may carry a login_resp with its own code and description. When
				// the cast yields null, the outer result's Result_Define and Desc are shown
				// instead.
				var result = ret.Result as login_resp;
                if (result != null)
                {
                    Tost.MakeText("ResultCode:" + result.result + " Desc=" + result.Desc, Tost.LENGTH_LONG).Show();
                }else {
                    Tost.MakeText("ResultCode:" + ret.Result_Define + " Desc=" + ret.Desc, Tost.LENGTH_LONG).Show();
                }
                return;
			}
			#endregion
		}

		[Outlet]
		UIButton btnBack { get; set; }

		[Outlet]
		UIButton btnNext { get; set; }

		[Outlet]
		UIButton btnReGetVerifyCode { get; set; }

		[Outlet]
		UIButton btnSaveNewPassword { get; set; }

		[Outlet]
		UIButton btnShowPasswordWay { get; set; }

		[Outlet]
		UILabel lStep1MobileValue { get; set; }

		[Outlet]
		UILabel lStep2MobileValue { get; set; }

		[Outlet]
		UITextField tfdPassword { get; set; }

		[Outlet]
		UITextField tfdVerifyCode { get; set; }

		[Outlet]
		UIView vStep1 { get; set; }

		[Outlet]
		UIView vStep1Next { get; set; }

		[Outlet]
		UIView vStep2 { get; set; }

		[Outlet]
		UIView vStep3 { get; set; }

		/// <summary>
		/// Disposes and nulls each outlet; the null checks make repeated calls do nothing.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (btnBack != null) {
				btnBack.Dispose();
				btnBack = null;
			}
			if (btnNext != null) {
				btnNext.Dispose();
				btnNext = null;
			}
			if (btnReGetVerifyCode != null) {
				btnReGetVerifyCode.Dispose();
				btnReGetVerifyCode = null;
			}
			if (btnSaveNewPassword != null) {
				btnSaveNewPassword.Dispose();
				btnSaveNewPassword = null;
			}
			if (btnShowPasswordWay != null) {
				btnShowPasswordWay.Dispose();
				btnShowPasswordWay = null;
			}
			if (lStep1MobileValue != null) {
				lStep1MobileValue.Dispose();
				lStep1MobileValue = null;
			}
			if (lStep2MobileValue != null) {
				lStep2MobileValue.Dispose();
				lStep2MobileValue = null;
			}
			if (tfdPassword != null) {
				tfdPassword.Dispose();
				tfdPassword = null;
			}
			if (tfdVerifyCode != null) {
				tfdVerifyCode.Dispose();
				tfdVerifyCode = null;
			}
			if (vStep1 != null) {
				vStep1.Dispose();
				vStep1 = null;
			}
			if (vStep1Next != null) {
				vStep1Next.Dispose();
				vStep1Next = null;
			}
			if (vStep2 != null) {
				vStep2.Dispose();
				vStep2 = null;
			}
			if (vStep3 != null) {
				vStep3.Dispose();
				vStep3 = null;
			}
		}
	}
}
