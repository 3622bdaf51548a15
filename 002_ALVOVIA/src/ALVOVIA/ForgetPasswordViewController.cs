/*
 * Resets a forgotten password with a verification code sent to a mobile number. Tapping btnNext1
 * builds the send request from the mobile field and asks for a code. btnReGetVerifyCode repeats
 * the send with that same stored request. The returned code is kept so the save handler can reject
 * a wrong entry before calling the server. Saving checks the code and password and sends account,
 * code and new password; on success it stores the password, logs out and pops. The resend and save
 * handlers both read the request built by btnNext1, so that button must be tapped first.
 */
using System;
using System.Drawing;
using Foundation;
using Newtonsoft.Json;
using UIKit;
using ALVOVIA.Global;
using ALVOVIA.Controls;
using ALVOVIA.WebApi;
using ALVOVIA.Model;
using ToastIOS;
using MBProgressHUD;
using ALVOVIA.BLL;


namespace ALVOVIA
{
    [Register("ForgetPasswordViewController")]
    public class ForgetPasswordViewController : BaseViewController
    {
        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        /// <summary>
        /// Holds the code from the last successful send. It stays null until then, and while null
        /// the save handler skips its local code comparison.
        /// </summary>
        string verify_code;
        /// <summary>
        /// Set only by the btnNext1 handler. It is reused for resends and supplies the account for
        /// the reset request.
        /// </summary>
        send_verify_code_req msend_verify_code_req;
        /// <summary>
        /// Rebuilt on each save attempt that passes validation.
        /// </summary>
        set_password_req mset_password_req;

        public ForgetPasswordViewController() : base("ForgetPasswordViewController", null)
        {
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            this.SetWhiteGradientStatusBar();

            tfdMobile.CreateLeftMargin(21, UIColor.White, true);
            tfdMobile.Placeholder = "输入您的手机号";
            tfdMobile.AttributedPlaceholder = new Foundation.NSAttributedString(tfdMobile.Placeholder, new UIStringAttributes
            {
                ForegroundColor = UIColor.LightGray,
                Font = UIFont.SystemFontOfSize(14)
            });
            tfdMobile.ClearButtonMode = UITextFieldViewMode.WhileEditing;
            // The mobile number is captured once, here. Later edits to tfdMobile are not seen by
            // resend or save until btnNext1 is tapped again.
            btnNext1.TouchUpInside += (sender, args) =>
            {
                msend_verify_code_req = new send_verify_code_req
                {
                    mobile = tfdMobile.Text.Trim()
                };
                btnReGetVerifyCodeTouch(sender, args);
            };
            // btnNext2 and btnSaveNewPassword both run the same save handler.
            btnNext2.TouchUpInside += (sender, args) => btnSaveNewPasswordTouch(sender, args);

            tfdVerifyCode.CreateLeftMargin(21, UIColor.White, true);
            tfdVerifyCode.Placeholder = "验证码";
            tfdVerifyCode.AttributedPlaceholder = new Foundation.NSAttributedString(tfdVerifyCode.Placeholder, new UIStringAttributes
            {
                ForegroundColor = UIColor.LightGray,
                Font = UIFont.SystemFontOfSize(14)
            });
            tfdPassword.CreateLeftMargin(21, UIColor.White, true);
            tfdPassword.Placeholder = "输入您的新密码";
            tfdPassword.AttributedPlaceholder = new Foundation.NSAttributedString(tfdPassword.Placeholder, new UIStringAttributes
            {
                ForegroundColor = UIColor.LightGray,
                Font = UIFont.SystemFontOfSize(14)
            });
            tfdPassword.SecureTextEntry = true;
            // Each tap flips the new-password field between masked and plain text.
            btnShowPasswordWay.TouchUpInside += (sender, args) => tfdPassword.SecureTextEntry = !tfdPassword.SecureTextEntry;
            btnReGetVerifyCode.TouchUpInside += (sender, args) => btnReGetVerifyCodeTouch(sender, args);
            btnSaveNewPassword.TouchUpInside += btnSaveNewPasswordTouch;
        }

        async void btnReGetVerifyCodeTouch(object sender, EventArgs args)
        {
            // Only HTTP 200 counts as success. Any other status shows a failure toast and leaves
            // verify_code unchanged.
            var resp = await WebCommon.SendVerifyCodeAsync(msend_verify_code_req);
            if (resp.StatusCode == System.Net.HttpStatusCode.OK)
            {
                verify_code = resp.Data.verify_code;
                // The resend button's status is updated only after a code was actually sent.
                CommonControl.ShowBtnStatus(btnReGetVerifyCode);
            }
            else
            {
                "获取验证码失败，请稍后再试。".ToToast(ToastPosition.Bottom);
                return;
            }
        }

        async void btnSaveNewPasswordTouch(object sender, EventArgs args)
        {
            var code = tfdVerifyCode.Text.Trim();
            var password = tfdPassword.Text.Trim();

            if (string.IsNullOrEmpty(code))
            {
                "请输入验证码。".ToToast(ToastPosition.Bottom);
                return;
            }
            // The entered code is compared locally only when a code was received. For example,
            // received 1234 and entered 1243 is rejected here; with no received code, only the
            // server judges it.
            if (verify_code != null && verify_code != code)
            {
                "验证码不正确。".ToToast(ToastPosition.Bottom);
                return;
            }
            if (string.IsNullOrEmpty(password))
            {
                "请输入密码。".ToToast(ToastPosition.Bottom);
                return;
            }
            // Length is checked after trimming: 5 characters fail, 6 through 16 pass, and 17 fail.
            if (password.Length < 6 || password.Length > 16)
            {
                "默认密码长度应为6-16个字符。".ToToast(ToastPosition.Bottom);
                return;
            }

            var hud = new MTMBProgressHUD(View)
            {
                DimBackground = true,
                Color = AppConst.AlertColor,
                RemoveFromSuperViewOnHide = true,
                UserInteractionEnabled = false
            };
            View.AddSubview(hud);
            hud.Show(true);
            // The account is the mobile number captured at btnNext1, not the current text of
            // tfdMobile.
            mset_password_req = new set_password_req { account = msend_verify_code_req.mobile, verify_code = code, password = password };
            var resp = await WebCommon.SetPasswordAsync(mset_password_req);
            hud.Hide(true);
            if (resp.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // After a 200, the new password is saved through UBLL and copied into
                // UserCenter.UserInfo. An empty UserInfo is created first when none exists. Then
                // LogOut is awaited before the screen pops.
                UBLL.SavePassword(password);
                if (UserCenter.UserInfo == null)
                {
                    UserCenter.UserInfo = new UserInfo();
                }
                UserCenter.UserInfo.Password = (string)password.Clone();
                await UBLL.LogOut();
                NavigationController.PopViewController(true);
            }
            else if (resp.Data.error != null)
            {
                resp.Data.error.msg.ToToast(ToastPosition.Bottom);
            }
            else
            {
                "重置密码失败，请稍后再试。".ToToast(ToastPosition.Bottom);
                return;
            }
        }

        [Outlet]
        UIButton btnNext1 { get; set; }

        [Outlet]
        UIButton btnNext2 { get; set; }

        [Outlet]
        UIButton btnReGetVerifyCode { get; set; }

        [Outlet]
        UIButton btnSaveNewPassword { get; set; }

        [Outlet]
        UIButton btnShowPasswordWay { get; set; }

        [Outlet]
        UILabel lMobile { get; set; }

        [Outlet]
        UITextField tfdMobile { get; set; }

        [Outlet]
        UITextField tfdPassword { get; set; }

        [Outlet]
        UITextField tfdVerifyCode { get; set; }

        [Outlet]
        UIView vStep1 { get; set; }

        [Outlet]
        UIView vStep2 { get; set; }

        [Outlet]
        UIView vStep3 { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
