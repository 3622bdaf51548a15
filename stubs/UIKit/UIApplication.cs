// Stand-in for UIKit's application objects (UIApplication, its delegate, UIDevice, UIScreen, UIAlertView,
// notification settings): the phone drives them; URLs opened and alerts shown are printed through PhoneLog.
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	public class UIApplication : UIResponder
	{
		readonly List<UIWindow> windows = new List<UIWindow>();
		internal UIApplication() { }

		public static UIApplication SharedApplication { get; internal set; }
		public virtual UIApplicationDelegate Delegate { get; set; }
		public virtual UIWindow[] Windows { get { return windows.ToArray(); } }
		public virtual UIWindow KeyWindow { get; private set; }
		public virtual bool NetworkActivityIndicatorVisible { get; set; }
		public virtual nint ApplicationIconBadgeNumber { get; set; }
		public virtual bool IdleTimerDisabled { get; set; }
		public virtual bool StatusBarHidden { get; set; }
		public virtual UIStatusBarStyle StatusBarStyle { get; set; }
		public virtual UIApplicationState ApplicationState { get; internal set; }
		public virtual UIUserNotificationSettings CurrentUserNotificationSettings { get; private set; }
		public virtual bool IsRegisteredForRemoteNotifications { get; private set; }

		internal static void Register(UIWindow window, bool key)
		{
			var app = SharedApplication;
			if (app == null) return;
			if (!app.windows.Contains(window)) app.windows.Add(window);
			if (key) app.KeyWindow = window;
		}

		/// <summary>Hands the URL to the system: printed as [url] and answered yes.</summary>
		public virtual bool OpenUrl(NSUrl url)
		{
			// Nothing is opened and true comes back even for a null URL, unlike UIKit, which hands
			// the URL to the system and returns false when it cannot be opened.
			PhoneLog.Print("[url] " + url);
			return true;
		}
		/// <summary>
		/// Any non-null URL counts as openable here, unlike UIKit, which checks whether an
		/// installed app handles the URL's scheme.
		/// </summary>
		public virtual bool CanOpenUrl(NSUrl url) { return url != null; }
		public virtual void SetStatusBarStyle(UIStatusBarStyle statusBarStyle, bool animated) { StatusBarStyle = statusBarStyle; }
		public virtual void SetStatusBarHidden(bool hidden, bool animated) { StatusBarHidden = hidden; }
		public virtual void SetStatusBarHidden(bool hidden, UIStatusBarAnimation animation) { StatusBarHidden = hidden; }
		public virtual void RegisterUserNotificationSettings(UIUserNotificationSettings notificationSettings)
		{
			// The requested settings are taken as granted at once; in UIKit the user is asked, and
			// the delegate gets the types actually allowed.
			CurrentUserNotificationSettings = notificationSettings;
			var d = Delegate;
			if (d != null) MainLoop.Post(() => d.DidRegisterUserNotificationSettings(this, notificationSettings));
		}
		/// <summary>There is no push service here: the delegate hears that registration failed.</summary>
		public virtual void RegisterForRemoteNotifications()
		{
			var d = Delegate;
			// UIKit instead delivers a device token through RegisteredForRemoteNotifications when
			// registration succeeds.
			if (d != null) MainLoop.Post(() => d.FailedToRegisterForRemoteNotifications(this, UIKitError.Make("NSCocoaErrorDomain", 3010, "remote notifications are not supported")));
		}
		public virtual void UnregisterForRemoteNotifications() { IsRegisteredForRemoteNotifications = false; }
		public virtual void BeginIgnoringInteractionEvents() { }
		public virtual void EndIgnoringInteractionEvents() { }

		/// <summary>
		/// No check is made here, while Xamarin.iOS by default throws when this is called off the
		/// main thread.
		/// </summary>
		public static void EnsureUIThread() { }

		/// <summary>The phone: starts the app delegate and runs the commands read from standard input.</summary>
		public static void Main(string[] args, string principalClassName, string delegateClassName)
		{
			Phone.Start(delegateClassName);
			string line;
			// The loop returns once standard input ends, whereas UIKit's Main runs the app and
			// does not return.
			while ((line = Console.In.ReadLine()) != null)
				if (line.Trim().Length > 0) Phone.Do(line);
		}
		public static void Main(string[] args, Type principalClass, Type delegateClass) { Main(args, principalClass?.Name, delegateClass?.Name); }
	}

	public class UIApplicationDelegate : UIResponder
	{
		public UIApplicationDelegate() { }
		public UIApplicationDelegate(IntPtr handle) : base(handle) { }
		public virtual UIWindow Window { get; set; }
		[Export("application:didFinishLaunchingWithOptions:")] public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions) { return true; }
		[Export("applicationDidBecomeActive:")] public virtual void OnActivated(UIApplication application) { }
		[Export("applicationWillResignActive:")] public virtual void OnResignActivation(UIApplication application) { }
		[Export("applicationDidEnterBackground:")] public virtual void DidEnterBackground(UIApplication application) { }
		[Export("applicationWillEnterForeground:")] public virtual void WillEnterForeground(UIApplication application) { }
		[Export("applicationWillTerminate:")] public virtual void WillTerminate(UIApplication application) { }
		[Export("applicationDidReceiveMemoryWarning:")] public virtual void ReceiveMemoryWarning(UIApplication application) { }
		[Export("application:openURL:sourceApplication:annotation:")] public virtual bool OpenUrl(UIApplication application, NSUrl url, string sourceApplication, NSObject annotation) { return false; }
		[Export("application:handleOpenURL:")] public virtual bool HandleOpenURL(UIApplication application, NSUrl url) { return false; }
		[Export("application:didRegisterUserNotificationSettings:")] public virtual void DidRegisterUserNotificationSettings(UIApplication application, UIUserNotificationSettings notificationSettings) { }
		[Export("application:didRegisterForRemoteNotificationsWithDeviceToken:")] public virtual void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken) { }
		[Export("application:didFailToRegisterForRemoteNotificationsWithError:")] public virtual void FailedToRegisterForRemoteNotifications(UIApplication application, NSError error) { }
		[Export("application:didReceiveRemoteNotification:")] public virtual void ReceivedRemoteNotification(UIApplication application, NSDictionary userInfo) { }
	}

	public class UIUserNotificationSettings : NSObject
	{
		UIUserNotificationSettings(UIUserNotificationType types, NSSet categories) { Types = types; Categories = categories; }
		public UIUserNotificationType Types { get; }
		public NSSet Categories { get; }
		public static UIUserNotificationSettings GetSettingsForTypes(UIUserNotificationType types, NSSet categories) { return new UIUserNotificationSettings(types, categories); }
	}

	public class UIDevice : NSObject
	{
		static readonly UIDevice current = new UIDevice();
		/// <summary>
		/// A new identifier is made on each run, while UIKit keeps the same one across launches for
		/// apps of one vendor.
		/// </summary>
		static readonly NSUuid vendorId = new NSUuid(Guid.NewGuid().ToString().ToUpperInvariant());
		public static UIDevice CurrentDevice { get { return current; } }
		public virtual UIUserInterfaceIdiom UserInterfaceIdiom { get { return UIUserInterfaceIdiom.Phone; } }
		public virtual string SystemVersion { get { return "9.3"; } }
		public virtual string SystemName { get { return "iPhone OS"; } }
		public virtual string Model { get { return "iPhone"; } }
		public virtual string LocalizedModel { get { return "iPhone"; } }
		public virtual string Name { get { return "iPhone"; } }
		public virtual NSUuid IdentifierForVendor { get { return vendorId; } }
		public virtual UIDeviceOrientation Orientation { get { return UIDeviceOrientation.Portrait; } }
		public virtual bool BatteryMonitoringEnabled { get; set; }
		/// <summary>
		/// This checks against the fixed 9.3 above, so (9, 0) is true and (10, 0) is false whatever
		/// the host runs.
		/// </summary>
		public bool CheckSystemVersion(int major, int minor) { return major < 9 || major == 9 && minor <= 3; }
		public virtual void BeginGeneratingDeviceOrientationNotifications() { }
		public virtual void EndGeneratingDeviceOrientationNotifications() { }
	}

	public class UIScreen : NSObject
	{
		static readonly UIScreen main = new UIScreen();
		public static UIScreen MainScreen { get { return main; } }
		public virtual CGRect Bounds { get { return new CGRect(0, 0, 320, 568); } }
		public virtual CGRect ApplicationFrame { get { return new CGRect(0, 20, 320, 548); } }
		public virtual nfloat Scale { get { return 2; } }
		public virtual nfloat Brightness { get; set; } = 0.5f;
	}

	public class UIAlertViewDelegate : NSObject
	{
		[Export("alertView:clickedButtonAtIndex:")] public virtual void Clicked(UIAlertView alertview, nint buttonIndex) { }
		[Export("alertView:didDismissWithButtonIndex:")] public virtual void Dismissed(UIAlertView alertView, nint buttonIndex) { }
		[Export("alertViewCancel:")] public virtual void Canceled(UIAlertView alertView) { }
	}

	public class UIAlertView : UIView
	{
		readonly List<string> buttons = new List<string>();

		public UIAlertView() { CancelButtonIndex = -1; }
		public UIAlertView(string title, string message, UIAlertViewDelegate del, string cancelButtonTitle, params string[] otherButtons) : this()
		{
			Title = title; Message = message; Delegate = del;
			if (cancelButtonTitle != null) { CancelButtonIndex = 0; buttons.Add(cancelButtonTitle); }
			if (otherButtons != null) buttons.AddRange(otherButtons.Where(b => b != null));
		}

		public virtual string Title { get; set; }
		public virtual string Message { get; set; }
		public virtual UIAlertViewDelegate Delegate { get; set; }
		public virtual nint CancelButtonIndex { get; set; }
		public virtual nint ButtonCount { get { return buttons.Count; } }
		public virtual bool Visible { get; private set; }
		public event EventHandler<UIButtonEventArgs> Clicked;
		public event EventHandler<UIButtonEventArgs> Dismissed;
		public event EventHandler Canceled;

		public virtual nint AddButton(string title) { buttons.Add(title); return buttons.Count - 1; }
		public virtual string ButtonTitle(nint index) { return index >= 0 && index < buttons.Count ? buttons[(int)index] : null; }

		/// <summary>Puts the alert on the phone's screen: printed as [alert] title | message | buttons.</summary>
		public virtual void Show()
		{
			Visible = true;
			PhoneLog.Print("[alert] " + Title + " | " + Message + " | " + string.Join(", ", buttons));
			Phone.Alerts.Add(this);
		}

		/// <summary>What pressing button n does: Clicked, then Dismissed (events and delegate).</summary>
		internal void Press(nint index)
		{
			Clicked?.Invoke(this, new UIButtonEventArgs(index));
			Delegate?.Clicked(this, index);
			DismissWithClickedButtonIndex(index, true);
		}
		public virtual void DismissWithClickedButtonIndex(nint index, bool animated)
		{
			if (!Visible) return;
			Visible = false;
			Phone.Alerts.Remove(this);
			Dismissed?.Invoke(this, new UIButtonEventArgs(index));
			Delegate?.Dismissed(this, index);
		}
	}
}
