/*
 * Shows an about screen built from the AboutViewController nib. It adds no behaviour of its own;
 * each override only calls through to UIViewController.
 */
using Foundation;
using UIKit;
using Newtonsoft.Json;
using ALVOVIA.Model;
using ALVOVIA.Global;
using ALVOVIA.WebApi;
using ToastIOS;

namespace ALVOVIA
{
    [Register("AboutViewController")]
    public class AboutViewController : UIViewController
    {
        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        /// <summary>
        /// A null bundle makes UIKit load the nib named AboutViewController from the main bundle.
        /// </summary>
        public AboutViewController() : base("AboutViewController", null)
        {
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
