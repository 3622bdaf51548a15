/*
 * Backs the account home screen. The Register attribute ties the class to the storyboard or nib
 * scene of that name, its fourteen Outlet properties are filled when the view loads, and
 * ReleaseDesignerOutlets disposes them again. Everything else, including the login and score
 * calls, comes from BaseViewController; the class itself adds only an empty BtnAccount handler and
 * a phone-idiom check.
 */
using Foundation;
using System;
using UIKit;

namespace ALVOVIA
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under this name, which is how a
    /// storyboard or nib scene with that custom class creates it.
    /// </summary>
    [Register("AccountHomeViewController")]
    public class AccountHomeViewController : BaseViewController
    {
        public AccountHomeViewController()
        {
        }

        /// <summary>
        /// True only on iPhone-class devices; UIDevice is read on each access, so the value always
        /// matches the running device.
        /// </summary>
        private static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        /// <summary>
        /// Has the EventHandler shape, so it can be attached to a control event, but its body is
        /// empty, so a tap that reaches it does nothing.
        /// </summary>
        public void BtnAccount(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each Outlet property stays null until the view is loaded from the interface file, and
        /// ReleaseDesignerOutlets sets it back to null.
        /// </summary>
        [Outlet]
        UIButton btnLogin { get; set; }

        [Outlet]
        UIImageView imvAccount { get; set; }

        [Outlet]
        UILabel lblCredit { get; set; }

        [Outlet]
        UILabel lblLogin { get; set; }

        [Outlet]
        UILabel lblRemainingTime { get; set; }

        [Outlet]
        UILabel lblVersions { get; set; }

        [Outlet]
        UIView scrollContentView { get; set; }

        [Outlet]
        UIScrollView scrollView { get; set; }

        [Outlet]
        UIView vCredit { get; set; }

        [Outlet]
        UIView vFeedback { get; set; }

        [Outlet]
        UIView vGrade { get; set; }

        [Outlet]
        UIView vRemainingTime { get; set; }

        [Outlet]
        UIView vShare { get; set; }

        [Outlet]
        UIView vSysConfig { get; set; }

        /// <summary>
        /// Each outlet is checked for null before Dispose and then cleared, so a second call finds
        /// only nulls and does nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (btnLogin != null)
            {
                btnLogin.Dispose();
                btnLogin = null;
            }

            if (imvAccount != null)
            {
                imvAccount.Dispose();
                imvAccount = null;
            }

            if (lblCredit != null)
            {
                lblCredit.Dispose();
                lblCredit = null;
            }

            if (lblLogin != null)
            {
                lblLogin.Dispose();
                lblLogin = null;
            }

            if (lblRemainingTime != null)
            {
                lblRemainingTime.Dispose();
                lblRemainingTime = null;
            }

            if (lblVersions != null)
            {
                lblVersions.Dispose();
                lblVersions = null;
            }

            if (scrollContentView != null)
            {
                scrollContentView.Dispose();
                scrollContentView = null;
            }

            if (scrollView != null)
            {
                scrollView.Dispose();
                scrollView = null;
            }

            if (vCredit != null)
            {
                vCredit.Dispose();
                vCredit = null;
            }

            if (vFeedback != null)
            {
                vFeedback.Dispose();
                vFeedback = null;
            }

            if (vGrade != null)
            {
                vGrade.Dispose();
                vGrade = null;
            }

            if (vRemainingTime != null)
            {
                vRemainingTime.Dispose();
                vRemainingTime = null;
            }

            if (vShare != null)
            {
                vShare.Dispose();
                vShare = null;
            }

            if (vSysConfig != null)
            {
                vSysConfig.Dispose();
                vSysConfig = null;
            }
        }
    }
}
