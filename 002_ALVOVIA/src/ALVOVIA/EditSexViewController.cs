/*
 * Lets the user pick one of two sex values and save it. The selection lives only in which image
 * view shows the shoucang_on image. ViewDidLoad sets that from UserCenter.UserInfo.Sex, and taps
 * on vMen or vWoMen swap the two images. The post handler reads the choice back by comparing
 * images. Saving follows the nickname screen: a HUD, a background ModifySex call, then a profile
 * reload and pop, or the error message.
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
    [Register("EditSexViewController")]
    public class EditSexViewController : BaseViewController
    {
        /// <summary>
        /// True when the current device reports the phone idiom.
        /// </summary>
        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public EditSexViewController() : base("EditSexViewController", null)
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

            btnPost.TouchUpInside += (sender, args) => btnPostTouch(sender, args);

            // Each option row is a plain view made tappable by its own gesture recognizer.
            vMen.AddGestureRecognizer(new UITapGestureRecognizer(vMenTouch));
            vWoMen.AddGestureRecognizer(new UITapGestureRecognizer(vWoMenTouch));

            // A stored Sex of "男" marks the men option and "女" the women option. Any other value,
            // including null or empty, leaves both options showing radio_0.
            if (UserCenter.UserInfo.Sex == "男")
            {
                imvMen.Image = UIImage.FromBundle("shoucang_on");
                imvWoMen.Image = UIImage.FromBundle("radio_0");
            }
            else if (UserCenter.UserInfo.Sex == "女")
            {
                imvMen.Image = UIImage.FromBundle("radio_0");
                imvWoMen.Image = UIImage.FromBundle("shoucang_on");
            }
            else
            {
                imvMen.Image = UIImage.FromBundle("radio_0");
                imvWoMen.Image = UIImage.FromBundle("radio_0");
            }
        }

        /// <summary>
        /// Selecting one option always deselects the other, so at most one image is shoucang_on
        /// after any tap.
        /// </summary>
        private void vMenTouch(UITapGestureRecognizer tgr)
        {
            imvMen.Image = UIImage.FromBundle("shoucang_on");
            imvWoMen.Image = UIImage.FromBundle("radio_0");
        }

        private void vWoMenTouch(UITapGestureRecognizer tgr)
        {
            imvMen.Image = UIImage.FromBundle("radio_0");
            imvWoMen.Image = UIImage.FromBundle("shoucang_on");
        }

        async void btnPostTouch(object sender, EventArgs args)
        {
            // sex starts empty and is set only from whichever image currently matches shoucang_on,
            // with the men image checked first.
            var sex = "";
            //强行指定一下性别
            if (imvMen.Image.IsSameResource(UIImage.FromBundle("shoucang_on")))
            {
                sex = "男";
            }
            else if (imvWoMen.Image.IsSameResource(UIImage.FromBundle("shoucang_on")))
            {
                sex = "女";
            }
            else if ((sex != "男" && sex != "女"))
            {
                "请选择性别。".ToToast(ToastPosition.Bottom);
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
            // ModifySex gets the chosen value and the current UserInfo on a thread-pool task. The
            // await resumes on the UI thread to hide the HUD.
            OpResult ret = await Task.Run(() =>
            {
                return ALVOVIA.WebApi.WebCommon.ModifySex(sex, UserCenter.UserInfo);
            });
            hud.Hide(true);
            if (ret.success == true)
            {
                // On success the profile is replaced from UBLL.GetUserInfo before popping; on
                // failure the screen stays and shows ret.msg.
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
        UIImageView imvMen { get; set; }

        [Outlet]
        UIImageView imvWoMen { get; set; }

        [Outlet]
        UIView vMen { get; set; }

        [Outlet]
        UIView vWoMen { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
