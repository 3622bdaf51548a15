/*
 * Lets the signed-in user change their nickname. ViewDidLoad wires the post button and fills the
 * text field from UserCenter.UserInfo. The post handler checks the trimmed text and shows a
 * blocking progress HUD. It then sends the change on a background task. On success it reloads the
 * profile and pops back; otherwise it shows the returned message.
 */
using System;
using System.Drawing;
using Foundation;
using UIKit;
using Newtonsoft.Json;
using ALVOVIA.Model;
using ALVOVIA.Global;
using ALVOVIA.WebApi;
using ToastIOS;
using ALVOVIA.BLL;
using System.Threading.Tasks;
using MBProgressHUD;

namespace ALVOVIA
{
    [Register("EditNickNameViewController")]
    public class EditNickNameViewController : BaseViewController
    {
        /// <summary>
        /// True when the current device reports the phone idiom; it is evaluated on each read.
        /// </summary>
        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public EditNickNameViewController() : base("EditNickNameViewController", null)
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

            // The lambda forwards to btnPostTouch, so the async handler is what runs on each tap.
            btnPost.TouchUpInside += (sender, args) => btnPostTouch(sender, args);

            tfdNickName.SetLeftMargin(7);
            // Reads Nickname from UserCenter.UserInfo, so a user must already be set when this
            // view loads.
            tfdNickName.Text = UserCenter.UserInfo.Nickname;
            tfdNickName.AttributedPlaceholder = new NSAttributedString("请输入昵呢称。", new UIStringAttributes
            {
                ForegroundColor = UIColor.LightGray,
                Font = UIFont.SystemFontOfSize(14)
            });
        }

        async void btnPostTouch(object sender, EventArgs args)
        {
            // Validation uses the trimmed text, so a name of only spaces counts as empty.
            var NickName = tfdNickName.Text.Trim();

            if (string.IsNullOrEmpty(NickName))
            {
                "请输入昵称。".ToToast(ToastPosition.Bottom);
                return;
            }
            // Length counts UTF-16 units after trimming. For example, 16 characters pass, while a
            // 17-character name is rejected with a toast before any request.
            if (NickName.Length > 16)
            {
                "昵称最大支持16个字符。".ToToast(ToastPosition.Bottom);
                return;
            }

            // The dimmed HUD blocks the view while the request runs and removes itself from its
            // superview when hidden.
            var hud = new MTMBProgressHUD(View)
            {
                DimBackground = true,
                Color = AppConst.AlertColor,
                RemoveFromSuperViewOnHide = true,
                UserInteractionEnabled = false
            };
            View.AddSubview(hud);
            hud.Show(true);
            // ModifyNickname returns its OpResult directly, so it runs on a thread-pool task. The
            // await resumes on the UI thread, where the HUD and navigation are then touched.
            ALVOVIA.BLL.OpResult ret = await Task.Run(() =>
            {
                return ALVOVIA.WebApi.WebCommon.ModifyNickname(NickName, UserCenter.UserInfo);
            });
            // The HUD is hidden before the result is checked, so it clears on both success and
            // failure.
            hud.Hide(true);

            if (ret.success == true)
            {
                // The shared UserInfo is replaced with the result of UBLL.GetUserInfo before
                // popping, so later screens read the refreshed object.
                UserCenter.UserInfo = UBLL.GetUserInfo();
                NavigationController.PopViewController(true);
            }
            else
            {
                AppUtil.ShowMsg(ret.msg);
            }
        }

        [Outlet]
        UIButton btnPost { get; set; }

        [Outlet]
        UITextField tfdNickName { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
