using Foundation;
using System;
using UIKit;

namespace ALVOVIA
{
    /// <summary>
    /// Common base for the app's view controllers; it only forwards to UIViewController.
    /// </summary>
    public class BaseViewController : UIViewController
    {
        public BaseViewController()
        {
        }

        /// <summary>
        /// Used when the controller is created from a native handle, for example from a storyboard.
        /// </summary>
        public BaseViewController(IntPtr handle)
            : base(handle)
        {
        }

        public BaseViewController(string nibName, NSBundle bundle)
            : base(nibName, bundle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }
    }
}
