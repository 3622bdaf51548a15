/*
 * Passes each construction path (from code, from a native handle, from a nib) straight to
 * UIViewController. Adds two protected async helpers that subclasses await for login and for the
 * remaining score.
 */
using Foundation;
using System;
using System.Threading.Tasks;
using UIKit;
using ALVOVIA.Model;
using ALVOVIA.WebApi;

namespace ALVOVIA
{
    /// <summary>
    /// Common base for the app's view controllers, with the login and score calls the account screens share.
    /// </summary>
    public class BaseViewController : UIViewController
    {
        public BaseViewController()
        {
        }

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


        protected Task<ReqResult<object>> UserIsExist(string mobile, string password)
        {
            return LoginHelper.Instance.LoginAsync(mobile, password);
        }

        /// <summary>
        /// Sends the current game account's mobile to score_info, or null when there is no account.
        /// The value handed to ReqResult.From is remain_score as a string, or null when the
        /// response has no data.
        /// </summary>
        protected async Task<ReqResult<object>> GetAccountScore()
        {
            var account = App.Instance.game_account;
            var answer = await HttpClientHelper.PostAsync<score_info_resp>("score_info",
                new score_info_req { account = account == null ? null : account.mobile });
            return ReqResult<object>.From(answer, answer.data == null ? null : answer.data.remain_score.ToString());
        }
    }
}
