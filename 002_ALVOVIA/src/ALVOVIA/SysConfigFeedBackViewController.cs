/*
 * A feedback form with a text view for the message, a field for contact details and a counter of
 * characters left out of 200. Tapping the post button sends both trimmed texts with os set to ios,
 * after a prompt if the message is blank. Success clears the form and leaves the page; failure
 * shows a toast near the bottom. A tap on the content view closes the keyboard. The nested
 * delegate only stores its controller, and its two editing callbacks are empty.
 */
using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using CoreGraphics;
using ToastIOS;
using MBProgressHUD;
using System.Threading.Tasks;
using ALVOVIA.WebApi;
using ALVOVIA.Common;

namespace ALVOVIA
{
    [Register("SysConfigFeedBackViewController")]
    public class SysConfigFeedBackViewController : UIViewController
    {
        [Outlet]
        UIButton btnPost { get; set; }

        [Outlet]
        UIView contentView { get; set; }

        [Outlet]
        UIScrollView scrollView { get; set; }

        [Outlet]
        UITextField tfdContact { get; set; }

        [Outlet]
        UITextView txtFeedBack { get; set; }

        [Outlet]
        UITextView txtFeedBackPlaceholder { get; set; }

        [Outlet]
        UILabel txtNum { get; set; }

        public SysConfigFeedBackViewController() : base()
        { 
        } 
        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        /// <summary>
        /// Unlike ViewDidLoad, this override does not call the base method.
        /// </summary>
        public override void DidReceiveMemoryWarning()
        {
            // Release any cached data, images, etc that aren't in use.
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Gray page background, white input fields and a blue post button.
            scrollView.Layer.BackgroundColor = Tools.ToUIColor(0xefeff4).CGColor;
            tfdContact.Layer.BackgroundColor = UIColor.White.CGColor;
            txtFeedBack.Layer.BackgroundColor = UIColor.White.CGColor;
            txtFeedBack.Layer.CornerRadius = 5f;
            btnPost.Layer.BackgroundColor = Tools.ToUIColor(0x06B2F8).CGColor;
            // sh runs on each change to the text, so the counter follows every keystroke.
            txtFeedBack.Changed += sh;

            btnPost.TouchUpInside += si;

            // EndEditing(true) closes the keyboard for whichever field is active when the empty
            // area is tapped.
            contentView.AddGestureRecognizer(new UITapGestureRecognizer(this.contentViewTouch));
        }

        private void contentViewTouch(UITapGestureRecognizer tgr)
        {
            this.View.EndEditing(true);
        }
     
        /// <summary>
        /// Holds a reference to the owning controller. Both callbacks are exported under the
        /// delegate selectors and do nothing.
        /// </summary>
        class TextFieldDelegate : UITextFieldDelegate
        {
            SysConfigFeedBackViewController SysConfigFeedBack;
            private nfloat Y;

            public TextFieldDelegate(SysConfigFeedBackViewController SysConfigFeedBack)
            {
                this.SysConfigFeedBack = SysConfigFeedBack;
            }
            [Export("textFieldDidBeginEditing:")]
            public void EditingStarted(UITextField textField)
            {
            }

            [Export("textFieldDidEndEditing:")]
            public void EditingEnded(UITextField textField)
            {

            }
           
        }

        async void si(object sender, EventArgs e)
        {
            // The message is trimmed before the check, so whitespace alone counts as empty and is
            // not sent.
            if (txtFeedBack.Text.Trim() == string.Empty)
            {
                Toast.MakeText("请输入您的意见.", Toast.Short).Show();
            }
            else
            {
                // The HUD covers the view until the reply arrives and is hidden on both branches.
                var hud = CommonHelper.ShowPreloader(this.View);

                // Both texts are trimmed. An empty contact is still sent.
                var req = new feedback_req(){desc=txtFeedBack.Text.Trim(),contact=tfdContact.Text.Trim(),os ="ios"};
                var resp = await req.Request<feedback_resp>();
                // On success the form is cleared and the toast is shown, and the page pops one
                // second later unless it was left already.
                if (resp.result == 1)
                {
                    txtFeedBack.Text = string.Empty;
                    tfdContact.Text = string.Empty;
                    hud.Hidden=true;
                    Toast.MakeText("您的意见已成功发送.", Toast.Short).Show();
                    await Task.Delay(1000);
                    this.NavigationController?.PopViewController(true);
                }
                else
                {
                    hud.Hidden = true;
                    Toast ts = Toast.MakeToast(Toast.Short, "请求失败！");
                    // Centred horizontally, 100 points above the bottom of the screen.
                    ts.SetAnchor(new CGPoint(this.View.Center.X, CommonHelper.ScreenHeight - 100), ToastAnchor.BottomLeft);
                    ts.Show();
                }
            }
        }
        void sh(object sender, EventArgs e)
        {
            // Not clamped: 185 characters shows 15, and 210 shows -10.
            txtNum.Text = (200 - this.txtFeedBack.Text.Length).ToString();
        }

        /// <summary>
        /// Disposes each outlet that is still set and clears it, so a repeated call skips released
        /// views.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (btnPost != null)
            {
                btnPost.Dispose();
                btnPost = null;
            }

            if (contentView != null)
            {
                contentView.Dispose();
                contentView = null;
            }

            if (scrollView != null)
            {
                scrollView.Dispose();
                scrollView = null;
            }

            if (tfdContact != null)
            {
                tfdContact.Dispose();
                tfdContact = null;
            }

            if (txtFeedBack != null)
            {
                txtFeedBack.Dispose();
                txtFeedBack = null;
            }

            if (txtFeedBackPlaceholder != null)
            {
                txtFeedBackPlaceholder.Dispose();
                txtFeedBackPlaceholder = null;
            }

            if (txtNum != null)
            {
                txtNum.Dispose();
                txtNum = null;
            }
        }
    }
}
