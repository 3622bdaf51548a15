using System;
using Foundation;
using UIKit;
using ToastIOS;
using ALVOVIA.BLL;

namespace ALVOVIA
{
	/// <summary>
	/// The app delegate: sets up what the start needs and shows the news home in the window.
	/// </summary>
	[Register("AlvoViaDelegate")]
	public class AlvoViaDelegate : UIApplicationDelegate
	{
		/// <summary>
		/// The app's window.
		/// </summary>
		public static UIWindow PWindow;

		/// <summary>
		/// Columns of the category labels.
		/// </summary>
		public static int XAlign = 4;

		public override UIWindow Window
		{
			get { return PWindow; }
			set { PWindow = value; }
		}

		public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
		{
			AppNetworkContext.Init();
			NewsMap.CreateInstance();
			getLoginInfo.BackgroundLogin();

			PWindow = new UIWindow(UIScreen.MainScreen.Bounds);
			PWindow.RootViewController = new UINavigationController(new ArticleCatViewController());
			PWindow.MakeKeyAndVisible();
			return true;
		}

		public static void ToastMsg(string msg, int seconds)
		{
			Toast.MakeText(msg, seconds * 1000).Show();
		}
	}
}
