/*
 * A settings screen: a scrollable list of tappable rows. The rows clear the file cache, dial the
 * hotline, open the feedback, about and font screens, and toggle notifications. Each row is a
 * plain view given a tap gesture recognizer in ViewDidLoad. The notification switch keeps its
 * state in vSoundSwitch.Tag, 1 for on and 0 for off. That state is loaded from UserSetting when
 * the view loads and written back on each toggle, with the switch image kept in step.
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
using ALVOVIA.Controls;
using System.Threading;
using System.Threading.Tasks;

namespace ALVOVIA
{
    [Register("SysConfigViewController")]
    public class SysConfigViewController : UIViewController
    {
        /// <summary>
        /// True when the current device reports the phone idiom.
        /// </summary>
        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public SysConfigViewController() : base("SysConfigViewController", null)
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

            // contentView is added to the scroll view, and its frame size becomes ContentSize so
            // the whole content can scroll. The size is fixed here, so later frame changes to
            // contentView are not reflected.
            scrollView.AddSubview(contentView);
            scrollView.ContentSize = new SizeF((float)contentView.Frame.Width, (float)contentView.Frame.Height);
            #region

            vCache.AddGestureRecognizer(new UITapGestureRecognizer(vCacheTouch));
            vHotline.AddGestureRecognizer(new UITapGestureRecognizer(vHotlineTouch));
            vFAQ.AddGestureRecognizer(new UITapGestureRecognizer(vFAQTouch));
            vAbout.AddGestureRecognizer(new UITapGestureRecognizer(vAboutTouch));
            vSetFont.AddGestureRecognizer(new UITapGestureRecognizer(vSetFontTouch));

            vSoundSwitch.AddGestureRecognizer(new UITapGestureRecognizer(vSoundSwitchTouch));
            UIImage imgSoundOpen = UIImage.FromBundle("sys_setting_switch_on.png");
            UIImage imgSoundClose = UIImage.FromBundle("sys_setting_switch_off.png");
            // The Tag mirrors the stored setting, so the tap handler can flip it without reading
            // UserSetting again.
            if (UserSetting.GetSoundSwitch() == true)
            {
                imvSoundSwitchStatus.Image = imgSoundOpen;
                vSoundSwitch.Tag = 1;
            }
            else
            {
                imvSoundSwitchStatus.Image = imgSoundClose;
                vSoundSwitch.Tag = 0;
            }

            #endregion
        }

        /// <summary>
        /// 热线
        /// </summary>
        /// <param name="tgr"></param>
        public void vHotlineTouch(UITapGestureRecognizer tgr)
        {
            var cpUrl = "tel://" + AppConst.Phone;
            AppUtil.AppOpenUrl(cpUrl);
        }
        /// <summary>
        /// 问题反馈
        /// </summary>
        /// <param name="tgr"></param>
        public void vFAQTouch(UITapGestureRecognizer tgr)
        {
            NavigationController.PushViewController(new FAQViewController(), true);
        }
        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <param name="tgr"></param>
        public void vCacheTouch(UITapGestureRecognizer tgr)
        {
            // The alert asks for confirmation before clearing.
            UIAlertView alert = new UIAlertView()
            {
                Title = "清理提示",
                Message = "确定要清除缓存文件并退出应用吗？",
                Delegate = new UIAlertViewDelegate()
            };

            // Button indices follow AddButton order, so index 0 is the first button added and
            // index 1 the second.
            alert.AddButton("取消");
            alert.AddButton("清理");
            alert.Clicked += (sender, e) =>
            {
                // Only the second button starts clearing; the first just closes the alert.
                if (e.ButtonIndex == 1)
                {
                    CancellationTokenSource cts = new CancellationTokenSource();
                    // This HUD uses its own translucent white color rather than
                    // AppConst.AlertColor.
                    var hud = new MBProgressHUD.MTMBProgressHUD(View)
                    {
                        DimBackground = true,
                        Color = UIColor.FromRGBA(255, 255, 255, 75),
                        RemoveFromSuperViewOnHide = true,
                        UserInteractionEnabled = false
                    };
                    View.AddSubview(hud);
                    hud.Show(true);

                    // The work runs on a thread-pool task. It stops device orientation
                    // notifications, awaits WebCommon.ClearFileCacheAsync, then cancels and
                    // disposes the token source. The token can only stop the task before it
                    // starts, because the body never checks it.
                    Task.Run(async () =>
                    {
                        UIDevice.CurrentDevice.EndGeneratingDeviceOrientationNotifications();
                        await WebCommon.ClearFileCacheAsync();
                        cts.Cancel();
                        cts.Dispose();
                    }, cts.Token);
                }
            };
            alert.Show();
        }
        /// <summary>
        /// 关于我们
        /// </summary>
        /// <param name="tgr"></param>
        public void vAboutTouch(UITapGestureRecognizer tgr)
        {
            NavigationController.PushViewController(new AboutViewController(), true);
        }
        /// <summary>
        /// 字体设置
        /// </summary>
        /// <param name="tap"></param>
        public void vSetFontTouch(UITapGestureRecognizer tap)
        {
            NavigationController.PushViewController(new SysConfigSetFontViewController(), true);
        }
        /// <summary>
        /// 离线推送开关
        /// </summary>
        /// <param name="tap"></param>
        public void vSoundSwitchTouch(UITapGestureRecognizer tap)
        {
            UIImage imgSoundOpen = UIImage.FromBundle("sys_setting_switch_on.png");
            UIImage imgSoundClose = UIImage.FromBundle("sys_setting_switch_off.png");
            // The Tag and image are flipped first. The code below then acts on the new Tag value,
            // so 1 means the user just turned notifications on.
            if (vSoundSwitch.Tag == 1)
            {
                vSoundSwitch.Tag = 0;
                imvSoundSwitchStatus.Image = imgSoundClose;
            }
            else
            {
                vSoundSwitch.Tag = 1;
                imvSoundSwitchStatus.Image = imgSoundOpen;
            }
            // Turning on registers alert, badge and sound notification types; turning off
            // registers None. Both branches then call RegisterForRemoteNotifications.
            if (vSoundSwitch.Tag == 1)
            {
                var setting1 = UIUserNotificationSettings.GetSettingsForTypes(
                    UIUserNotificationType.Alert | UIUserNotificationType.Badge | UIUserNotificationType.Sound, null);
                UIApplication.SharedApplication.RegisterUserNotificationSettings(setting1);
                UIApplication.SharedApplication.RegisterForRemoteNotifications();
                //当前用户退聊天群
                if (UserCenter.UserInfo != null)
                {
                    // When a user is signed in, both branches pass that user's Id, as a string,
                    // and Guid to RemoveImGroupUser. The remaining three arguments are null.
                    int userid = UserCenter.UserInfo.Id;
                    string userGuid = UserCenter.UserInfo.Guid;
                    YunPingUMessageSdk.EMClient.EMClient.Instance.GroupManager.RemoveImGroupUser("" + userid, userGuid, null, null, null);
                }
                // The new choice is persisted so the next ViewDidLoad shows the same state.
                UserSetting.SetSoundSwitch(true);
            }
            else
            {
                //关闭
                var setting1 = UIUserNotificationSettings.GetSettingsForTypes(
                    UIUserNotificationType.None, null);
                UIApplication.SharedApplication.RegisterUserNotificationSettings(setting1);
                UIApplication.SharedApplication.RegisterForRemoteNotifications();
                //当前用户退聊天群
                if (UserCenter.UserInfo != null)
                {
                    int userid = UserCenter.UserInfo.Id;
                    string userGuid = UserCenter.UserInfo.Guid;
                    YunPingUMessageSdk.EMClient.EMClient.Instance.GroupManager.RemoveImGroupUser("" + userid, userGuid, null, null, null);
                }
                UserSetting.SetSoundSwitch(false);
            }
        }

        [Outlet]
        UIView contentView { get; set; }

        [Outlet]
        UIImageView imvSoundSwitchStatus { get; set; }

        [Outlet]
        UILabel lblCacheSize { get; set; }

        [Outlet]
        UIScrollView scrollView { get; set; }

        [Outlet]
        UIView vAbout { get; set; }

        [Outlet]
        UIView vCache { get; set; }

        [Outlet]
        UIView vFAQ { get; set; }

        [Outlet]
        UIView vHotline { get; set; }

        [Outlet]
        UIView vSetFont { get; set; }

        [Outlet]
        UIView vSoundSwitch { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
