/*
 * Keeps the app's login state in static members and adds small shared UI and logging helpers.
 * getLoginInfo holds the login status and reads user fields from UserCenter.UserInfo. It also
 * restarts a login from stored credentials, and setting the status to Logined records a sign task.
 * CommonControl runs a one-second countdown on a verification code button and toggles password
 * visibility on a text field. AppLogFile prefixes messages with a tag before logging.
 */
using System;
using Foundation;
using UIKit;
using ALVOVIA.WebApi;
using ALVOVIA.Model;

using ALVOVIA;
using ALVOVIA.Common;
using ALVOVIA.BLL;
using ALVOVIA.Data.Simple;

namespace ALVOVIA
{
    public class getLoginInfo : Object
    {
        /// <summary>
        /// Starts as NotLogin and changes only through the LoginStatus setter; IsLogin compares
        /// against it.
        /// </summary>
        static  LoginStatusEnum loginStatus = LoginStatusEnum.NotLogin;
        static  string udid;
        static  ALVOVIA.UserScore score;

        private getLoginInfo()
        {
        }

        public static ALVOVIA.BLL.UserInfo CurrentUser { get { return ALVOVIA.WebApi.UserCenter.UserInfo; } }
        /// <summary>
        /// Write-only. Each assignment stores the value; Logined also calls TaskSign on a new
        /// TaskBiz, and NotLogin sets cnt to 3. Setting Logined twice records the task twice.
        /// </summary>
        public static LoginStatusEnum  LoginStatus 
        { 
            set 
            {
                loginStatus = value;
                if (value == LoginStatusEnum.Logined)
                {
                    //积分任务 计为登陆
                    new TaskBiz().TaskSign();
                }
                else if (value == LoginStatusEnum.LoginedLocal)
                {
                }
                else if (value == LoginStatusEnum.NotLogin)
                {
                    cnt = 3;
                }
                
            } 
        }

        public static bool IsLogin
        {
            get 
            {
                // Any status other than NotLogin counts as logged in, LoginedLocal included.
                return loginStatus != LoginStatusEnum.NotLogin;
            }
        }

        /// <summary>
        /// The status is cleared before LoginHelper's current user, so the NotLogin branch of the
        /// setter runs first.
        /// </summary>
        public static void Logout()
        {
            LoginStatus = LoginStatusEnum.NotLogin;
            LoginHelper.Instance.currentUser = null;
        }
        /// <summary>
        /// Tries a login only when the stored account and password are both non-blank after
        /// trimming. A blank account sets NotLogin, while an account with a blank password leaves
        /// the status unchanged. The stored identity is passed along even when it is empty.
        /// </summary>
        public static void BackgroundLogin()
        {
            
            AccountConfig account = new AccountConfig();
            string strAccount = account.ReadAccountAccount();
            string strPwd =  account.ReadAccountPassword();
            string strIdentity = account.ReadAccountIdentity();
            if(strAccount.Trim().Length > 0)
            {
                if (strPwd.Trim().Length > 0)
                {
                    LoginHelper.Instance.Login(strAccount,strPwd,strIdentity);
                }
            }
            else
            {
                LoginStatus = LoginStatusEnum.NotLogin;
            }
        }
        static int cnt;

        public static string Login_City
        {
            get
            {
                // Each user property returns "" while logged out and reads CurrentUser otherwise.
                if (!IsLogin)
                {
                    return "";
                }

                return CurrentUser.City;
            }
        }

        public static string Login_UserID
        {
            get
            {
                if (!IsLogin)
                {
                    return ""; ;
                }
                return CurrentUser.Id.ToString();
            }
        }

        public static string Login_Account
        {
            get
            {
                if (!IsLogin)
                {
                    return ""; ;
                }
                return CurrentUser.Account;
            }
        }

        public static string Udid
        {
            get
            {
                return udid;
            }
        }

        /// <summary>
        /// Each non-null assignment adds one to loginSum before storing, so assigning the same
        /// object twice counts two logins. Null is stored unchanged.
        /// </summary>
        public static UserScore Score
        {
            set
            {
				if (value != null)
				{
					value.loginSum += 1;
				}
                score = value;
            }
			get 
			{
				return score;
			}
        }

        //登陆用户结构
        private static ALVOVIA.BLL.UserInfo currentUser = null;
    }

    public class AppLogFile
    {

        public AppLogFile() 
        {

        }

        private static object m_lock = null;

        public static void Log(string msg,bool logStackFrame = false)
        {
            try
            {
            }
            catch(Exception e)
            {
                Console.WriteLine("AppLogFile.Log(msg):" + e.ToString());
            }
            
        }

        /// <summary>
        /// Joins TAG and msg as "TAG:msg". logStackFrame is not forwarded, so the inner call gets
        /// its default false.
        /// </summary>
        public static void Log(string TAG,string msg,bool logStackFrame = false)
        {
            AppLogFile.Log(TAG + ":"+msg);
        }
    }
    public class ShowLoad
    {
        


        private static UIImage[] imgLoads;

        static UIImage[] imgMoneys = null;

        public ShowLoad()
        {

            
        }




        static void HandleDidHide(object sender,EventArgs e)
        {
        }




    }

    public class CommonControl
    {
        private  static UIButton btnGetVerifyCode = null;

        static nint timer;

        public CommonControl()
        {
        }

        /// <summary>
        /// Tracks one button at a time. The field is replaced, the countdown reset to 60 and the
        /// button disabled before a repeating one-second timer starts.
        /// </summary>
        public static void ShowBtnStatus(UIButton btn)
        {
            btnGetVerifyCode = btn;

            timer = 60;

            btn.Enabled = false;

            Foundation.NSTimer.CreateRepeatingScheduledTimer(TimeSpan.FromSeconds(1), GetBtnText);

        }

        /// <summary>
        /// Example: starting from 60, the ticks show 60, 59 ... 1 on the disabled title. The 61st
        /// tick, about 61 seconds in, restores the normal title, enables the button and invalidates
        /// the timer.
        /// </summary>
        static void GetBtnText(NSTimer obj) 
        {
            {
                if (timer > 0)
                {
                    btnGetVerifyCode.SetTitle("重新获取" + "(" + timer + ")秒", UIControlState.Disabled);

                    --timer;
                }
                else
                {
                    btnGetVerifyCode.SetTitle("重新获取", UIControlState.Normal);
                    btnGetVerifyCode.Enabled = true;
                    obj.Invalidate();
                }
                
           }
        }


        /// <summary>
        /// A selected button means hidden text: selecting it turns SecureTextEntry on and
        /// deselecting turns it off. A null btn does nothing.
        /// </summary>
        public static void ShowPasswordWay(UIButton btn, UITextField tfd)
        {
            if (btn != null)
            {
                if (btn.Selected == false)
                {
                    btn.Selected = true;
                    tfd.SecureTextEntry = true;
                }
                else
                {
                    btn.Selected = false;
                    tfd.SecureTextEntry = false;
                }
            }
            
        }
        public static void ShowError(string error)
        {
        }

        public static void ShowMessage(string msg)
        {
        }
        
    }
    
}
