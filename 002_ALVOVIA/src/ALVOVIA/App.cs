using System;
using System.Linq;
using Foundation;
using UIKit;
using Newtonsoft.Json;
using UMSocialSdk;
using ALVOVIA.Data.Simple;
using ALVOVIA.Model;
using ALVOVIA.WebApi;

namespace ALVOVIA
{
	/// <summary>
	/// The running app: the device's account and the services the screens share.
	/// </summary>
	public class App
	{
		static readonly App instance = new App();
		public static App Instance { get { return instance; } }

		public account_strStruct game_account;
		public bool AppIsActive;
		public int frist_time = 1;
		public UmengSocialService UmengSocialService = new UmengSocialService();
		public MessagesPanel MessagesPanel = new MessagesPanel();
	}

	/// <summary>
	/// The share service: sets up the share SDK with the app key and the WeChat app.
	/// </summary>
	public class UmengSocialService
	{
		public UmengSocialService()
		{
			UMSocialData.AppKey = ApiGlobal.UMengAppKey;
			UMSocialWechatHandler.SetWXAppId(ApiGlobal.WxAppid, ApiGlobal.WxAppSecret, ApiGlobal.WebRootUri);
		}

		/// <summary>
		/// A random id made from the vendor id: Result the id text, Result_Define its number.
		/// </summary>
		public ReqResult<string> GetRadomStringFromIDFV(string idfv)
		{
			var number = new Random(idfv.GetHashCode()).Next();
			return new ReqResult<string> { Status = 1, Result = number.ToString("x8"), Result_Define = number };
		}
	}

	/// <summary>
	/// The slide-in messages panel over the screens.
	/// </summary>
	public class MessagesPanel : UIView
	{
		public void Close(bool animated, bool clear)
		{
			Hidden = true;
			if (clear)
			{
				foreach (var v in Subviews)
				{
					v.RemoveFromSuperview();
				}
			}
		}
	}

	public class AppClient
	{
		static readonly AppClient instance = new AppClient();
		public static AppClient Instance { get { return instance; } }

		public string client_id = "ALVOVIA-iOS";
	}

	public static class AppPage
	{
		/// <summary>
		/// Opens the screen of that class name on the window's navigation controller.
		/// </summary>
		public static void OpenPage(string name, UIViewAnimationOptions options)
		{
			var type = typeof(AppPage).Assembly.GetTypes().First(t => t.Name == name);
			var nav = AlvoViaDelegate.PWindow.RootViewController as UINavigationController;
			nav.PushViewController((UIViewController)Activator.CreateInstance(type), true);
		}
	}

	public static class AppItem
	{
		/// <summary>
		/// Shows the current account (or none) in the header.
		/// </summary>
		public static void AppItemReset()
		{
			var account = App.Instance.game_account;
			var header = MGHeaderViewController.DefaultInstance();
			header.AccountNameLabel.Text = account == null ? "" : account.account_name;
			header.AccountIntegralLabel.Text = account == null ? "" : "积分:" + account.account_score + "分";
		}
	}

	/// <summary>
	/// Keeps the device's account across starts.
	/// </summary>
	public static class AppSettings
	{
		const string KEY_GAME_ACCOUNT = "game_account";
		const string KEY_FIRST_RUN = "AppStartFirstRunOnIPhone";

		public static bool AppStartFirstRunOnIPhone
		{
			get { return NSUserDefaults.StandardUserDefaults.StringForKey(KEY_FIRST_RUN) != "0"; }
			set { NSUserDefaults.StandardUserDefaults.SetString(value ? "1" : "0", KEY_FIRST_RUN); }
		}

		/// <summary>
		/// The app's account: the one in memory, else the saved one, else a new empty one.
		/// </summary>
		public static System.Threading.Tasks.Task<ReqResult<account_strStruct>> ReadAccountInfo()
		{
			if (App.Instance.game_account == null)
			{
				var json = NSUserDefaults.StandardUserDefaults.StringForKey(KEY_GAME_ACCOUNT);
				App.Instance.game_account = string.IsNullOrEmpty(json) ? new account_strStruct() : JsonConvert.DeserializeObject<account_strStruct>(json);
			}
			return System.Threading.Tasks.Task.FromResult(new ReqResult<account_strStruct> { Status = 1, Result = App.Instance.game_account });
		}

		public static void SaveAccountInfo()
		{
			var account = App.Instance.game_account;
			NSUserDefaults.StandardUserDefaults.SetString(JsonConvert.SerializeObject(account), KEY_GAME_ACCOUNT);
			var config = new AccountConfig();
			config.SaveAccount(account.mobile, account.password);
			config.SaveAccountOtherInfo(account.account_name, account.account_sex, account.account_portrait, account.guid);
		}

		public static void DeleteAccountInfo()
		{
			NSUserDefaults.StandardUserDefaults.RemoveObject(KEY_GAME_ACCOUNT);
			new AccountConfig().ClearAccount();
			getLoginInfo.Logout();
		}
	}
}
