/*
 * Checks the settings, feedback and web-page screens and the app's persistence and network helpers
 * against the local test server. TestPhone commands and push helpers drive the UI. Restart drops
 * the in-memory user defaults and starts the phone without clearing storage, so saved values must
 * come back from disk. Failure paths use a port with no listener, a stopped server, a listener
 * that never answers, and a separate Linux network namespace for the reachability checks.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using ALVOVIA.BLL;
using ALVOVIA.Data.Simple;
using ALVOVIA.Global;
using DSoft.Messaging;
using Foundation;
using UIKit;
using Xunit;

namespace ALVOVIA.Tests
{
	public class SettingsTests
	{
		static readonly string Base = "http://127.0.0.1:" + TestPhone.Port;

		static string Get(string path) { using (var c = new HttpClient()) return c.GetStringAsync(Base + path).Result; }

		static void Restart() { NSUserDefaults.ResetStandardUserDefaults(); TestPhone.Start(clearSaved: false); }

		/// <summary>
		/// Asks the OS for a free loopback port and releases it at once, giving a port with no
		/// listener for requests to fail against.
		/// </summary>
		static int FreePort() { var l = new TcpListener(System.Net.IPAddress.Loopback, 0); l.Start(); var p = ((System.Net.IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }

		/// <summary>
		/// Pushes onto the current navigation stack and gives the page 300 ms to load.
		/// </summary>
		static T Show<T>(T vc) where T : UIViewController { Phone.Top.NavigationController.PushViewController(vc, true); Phone.Do("wait 300"); return vc; }

		/// <summary>
		/// Reads the error view's state from the screen dump: it counts as shown unless its line
		/// says hidden.
		/// </summary>
		static bool ErrorShown() { return !TestPhone.Screen().Contains("UIView vWebError \"\" hidden"); }

		static UIWebView Web() { return Phone.Top.View.Subviews.OfType<UIWebView>().First(); }

		[Fact]
		public void FeedbackIsSentAndKept()
		{
			TestPhone.Start();
			TestPhone.Do("open SysConfigFeedBackViewController", "type txtFeedBack 路灯坏了", "type tfdContact 13900000000");
			// The counter shows characters left: four typed and 196 remaining, so the limit is
			// 200.
			Assert.Contains("UILabel txtNum \"196\"", TestPhone.Screen());
			var shown = TestPhone.Do("tap btnPost", "wait 300");
			Assert.Contains("[toast] 您的意见已成功发送.", shown);
			// The server's feedback list holds the text, the contact and the platform.
			Assert.Contains("\"feedback\":\"路灯坏了\",\"contact\":\"13900000000\",\"os\":\"ios\"", Get("/feedback/list"));
			// The text box is emptied after sending.
			Assert.Contains("UITextView txtFeedBack \"\"", TestPhone.Screen());
			System.Threading.Thread.Sleep(1000); // the screen pops after a second of real time (Task.Delay)
			Assert.Contains("[pop] SysConfigFeedBackViewController", TestPhone.Do("wait 300"));
		}

		[Fact]
		public void FeedbackScreenLeftBeforeItsPop()
		{
			TestPhone.Start();
			// Leaving the screen before its delayed pop must not throw once the delay ends.
			TestPhone.Do("open SysConfigFeedBackViewController", "type txtFeedBack 路灯坏了", "tap btnPost", "wait 300", "back");
			System.Threading.Thread.Sleep(1000);
			Assert.DoesNotContain(TestPhone.Do("wait 300"), l => l.StartsWith("[exception]"));
		}

		[Fact]
		public void FeedbackRejectsBlankTextAndKeepsTextWhenTheRequestFails()
		{
			TestPhone.Start();
			// Spaces alone count as empty: refused before any request, so no HUD appears and
			// nothing reaches the server.
			var shown = TestPhone.Do("open SysConfigFeedBackViewController", "type txtFeedBack    ", "tap btnPost", "wait 300");
			Assert.Contains("[toast] 请输入您的意见.", shown);
			Assert.DoesNotContain(shown, l => l.StartsWith("[hud]"));
			Assert.Contains("\"data\":[]", Get("/feedback/list"));

			TestPhone.StopServer();
			// With the server down the send fails; the screen stays open and keeps the text for
			// another try.
			shown = TestPhone.Do("type txtFeedBack 没有网络", "tap btnPost", "wait 1000", "wait 300");
			Assert.Contains("[toast] 请求失败！", shown);
			Assert.DoesNotContain(shown, l => l.StartsWith("[pop]"));
			Assert.Contains("UITextView txtFeedBack \"没有网络\"", TestPhone.Screen());
		}

		[Fact]
		public void SettingsRowsSwitchSoundCallAndOpenScreens()
		{
			TestPhone.Start();
			TestPhone.Login();
			// The sound switch starts off.
			Assert.Contains("image=sys_setting_switch_off.png", TestPhone.Do("open SysConfigViewController", "screen").First(l => l.Contains("imvSoundSwitchStatus")));
			var shown = TestPhone.Do("tap vSoundSwitch", "screen");
			// Turning it on makes the chat client leave the group for user 1001, saves the state
			// in UserSetting and leaves notification types enabled.
			Assert.Contains("[chat] leave group (all) user 1001", shown);
			Assert.Contains(shown, l => l.Contains("imvSoundSwitchStatus") && l.Contains("switch_on"));
			Assert.True(UserSetting.GetSoundSwitch());
			Assert.NotEqual(UIUserNotificationType.None, UIApplication.SharedApplication.CurrentUserNotificationSettings.Types);
			// The hotline row opens a tel URL to AppConst.Phone.
			Assert.Contains("[url] tel://" + AppConst.Phone, TestPhone.Do("tap vHotline"));
			Assert.Contains("[push] AboutViewController", TestPhone.Do("tap vAbout"));
			Assert.Contains("[push] SysConfigSetFontViewController", TestPhone.Do("back", "tap vSetFont"));
		}

		[Fact]
		public void SoundSwitchWorksWithNoOneLoggedIn()
		{
			TestPhone.Start();
			// With no user logged in, the switch still turns on without an exception.
			var shown = TestPhone.Do("open SysConfigViewController", "tap vSoundSwitch");
			Assert.DoesNotContain(shown, l => l.StartsWith("[exception]"));
			Assert.True(UserSetting.GetSoundSwitch());
		}

		[Fact]
		public void ClearCacheAsksThenRemovesOnlyCachedFiles()
		{
			TestPhone.Start();
			// A file placed in the web view image cache must be removed, while the preferences
			// file must stay.
			Directory.CreateDirectory(ApiGlobal.WebViewImageCachePath);
			var cached = Path.Combine(ApiGlobal.WebViewImageCachePath, "a.png");
			File.WriteAllText(cached, "x");
			// alert 0 is the cancel button, so the file is kept; alert 1 clears the cache.
			var shown = TestPhone.Do("open SysConfigViewController", "tap vCache", "alert 0", "wait 300");
			Assert.Contains("[alert] 清理提示 | 确定要清除缓存文件并退出应用吗？ | 取消, 清理", shown);
			Assert.True(File.Exists(cached));
			TestPhone.Do("tap vCache", "alert 1", "wait 500");
			Assert.False(File.Exists(cached));
			Assert.True(File.Exists(Path.Combine(Sandbox.Library, "Preferences", "defaults.json")));
		}

		[Fact]
		public void SavedAccountAndSoundSwitchSurviveRestart()
		{
			TestPhone.Start();
			TestPhone.Login();
			TestPhone.Do("open SysConfigViewController", "tap vSoundSwitch");
			// Restart rereads defaults from storage, so the login and the switch state come back.
			Restart();
			Assert.True(getLoginInfo.IsLogin);
			Assert.Equal("1001", App.Instance.game_account.user_id);
			Assert.Contains("switch_on", TestPhone.Do("open SysConfigViewController", "screen").First(l => l.Contains("imvSoundSwitchStatus")));
		}

		[Fact]
		public void ConfigValuesSurviveRestartAndClearedAccountStaysLoggedOut()
		{
			TestPhone.Start();
			// Each config class writes through the user defaults; the Restart below shows each
			// value reached storage.
			new AppConfig().UpdateFontSize(3);
			AppConfig.StartupCount = 5;
			new AppConfig().UpdateAppStartupTimes();
			new ArticleCategoryConfig().SaveCatList("1,3", true);
			new ArticleCategoryConfig().SaveViewHistory("24");
			new PhoneCache().SetPhoneCache("13900000000");
			new AccountConfig().SaveAccountOtherInfo("小明", "女", "p.png", "g1");
			Restart();
			Assert.Equal((nint)3, AppConfig.FontSize);
			Assert.Equal((nint)5, AppConfig.StartupCount);
			var cats = new ArticleCategoryConfig();
			// The category list, custom flag and view history are read back together.
			Assert.Equal(("1,3", true, "24"), (cats.CatList, cats.IsCustomCat, cats.ViewHistory));
			Assert.Equal("13900000000", NSUserDefaults.StandardUserDefaults.StringForKey(PhoneCache.KEY_APP_PHONE_CACHE));
			var user = new UserInfo();
			new AccountConfig().ReadAccountOtherInfo(user);
			Assert.Equal(("小明", "女", "p.png", "g1"), (user.Nickname, user.Sex, user.Portrait, user.Guid));

			TestPhone.Login();
			// ClearAccount after a login means the next start is logged out, with an empty saved
			// account.
			new AccountConfig().ClearAccount();
			Restart();
			Assert.False(getLoginInfo.IsLogin);
			Assert.Equal("", new AccountConfig().ReadAccountAccount());
		}

		[Fact]
		public void WebPagesLoadFromTheServer()
		{
			TestPhone.Start();
			var shown = TestPhone.Do("open FindHomeViewController", "wait 300");
			Assert.Contains("[web] " + Base + "/pages/find.htm -> 200", shown);
			Assert.False(ErrorShown());
			Show(new SysConfigWebViewController { webUrl = Base + "/pages/about.htm" });
			Assert.Contains("<html", Web().Html);

			// Here webUrl is text, not an address: the page is built from it with the server's
			// background image, and its progress bar is gone within 600 ms.
			var wifi = Show(new WiFiWebViewController { webUrl = "今日要闻" });
			Assert.Contains("background-image:url(" + Base + "/images/appbk.png)", Web().Html);
			Assert.Contains("<img src=\"" + Base + "/images/appbk.png\" style=\"width:100%\"/>", Web().Html);
			Assert.Contains("<div>今日要闻</div>", Web().Html);
			Assert.Single(wifi.View.Subviews.OfType<UIProgressView>());
			TestPhone.Do("wait 600");
			Assert.Empty(wifi.View.Subviews.OfType<UIProgressView>());
		}

		[Fact]
		public void FailedPagesShowTheErrorViewAndReloadOnTap()
		{
			TestPhone.Start();
			// A port with no listener makes every load fail.
			var dead = "http://127.0.0.1:" + FreePort() + "/pages/";
			foreach (var vc in new UIViewController[] { new SysConfigWebViewController { webUrl = dead + "about.htm" }, new FindWebViewController { webUrl = dead + "find.htm" } })
			{
				Show(vc);
				Assert.True(ErrorShown());
				// Tapping the error view retries; the retry fails too, so the error stays.
				var shown = TestPhone.Do("tap vWebError", "wait 300");
				Assert.Contains(shown, l => l.StartsWith("[web] " + dead) && l.Contains("-> error"));
				Assert.True(ErrorShown());
			}
			var wifi = Show(new WiFiWebViewController { webUrl = dead + "wifi.htm" });
			// The WiFi page removes its progress bar even when loading fails.
			TestPhone.Do("wait 600");
			Assert.Empty(wifi.View.Subviews.OfType<UIProgressView>());

			var port = FreePort();
			// The account page fails first, then must reload by itself within 500 ms of a server
			// appearing on that port, without throwing.
			var account = Show(new AccountWebViewController { webUrl = "http://127.0.0.1:" + port + "/pages/account.htm" });
			Assert.True(ErrorShown());
			var server = Server.ServerApp.Start(port);
			try
			{
				var shown = TestPhone.Do("wait 500");
				Assert.Contains("[web] http://127.0.0.1:" + port + "/pages/account.htm -> 200", shown);
				Assert.DoesNotContain(shown, l => l.StartsWith("[exception]"));
				TestPhone.Do("wait 1000");
				Assert.Empty(account.View.Subviews.OfType<UIProgressView>());
			}
			finally { Task.Run(() => server.StopAsync()).Wait(); }
		}

		/// <summary>
		/// Linux calls that move this thread into its own network namespace and back.
		/// </summary>
		[DllImport("libc", SetLastError = true)] static extern int unshare(int flags);
		[DllImport("libc", SetLastError = true)] static extern int setns(IntPtr fd, int nstype);
		/// <summary>
		/// Linux's flag for a new network namespace.
		/// </summary>
		const int CLONE_NEWNET = 0x40000000;

		[Fact]
		public void NetworkStateFollowsReachability()
		{
			TestPhone.Start();
			var context = AppNetworkContext.Instance;
			Assert.True(context.ConnectivityImp.IsConnected);
			var seen = new System.Collections.Generic.List<bool>();
			// Records, in order, each connectivity change announced on the message bus.
			var h = MessageBus.Default.Register<ConnectivityChangeNotificationEvent>((s, e) => seen.Add(((ConnectivityChangeNotificationEvent)e).IsConnected));
			// A handle to the current namespace, opened before leaving it, is the way back.
			using (var home = File.OpenHandle("/proc/thread-self/ns/net"))
			{
				try
				{
					// This thread (the phone's main loop) alone leaves the machine's network for one with nothing up.
					Assert.Equal(0, unshare(CLONE_NEWNET));
					// Reachability needs time to notice the change; a check after that reports no
					// network.
					TestPhone.Do("wait 2500");
					context.CheckNetwork();
					Assert.Equal(InternetStateEnum.NoNetwork, context.InternetState);
					Assert.False(context.ConnectivityImp.IsConnected);
				}
				finally { setns(home.DangerousGetHandle(), CLONE_NEWNET); }
			}
			// Back in the machine's namespace reachability reports connected again; the bus saw
			// exactly one change each way, while InternetState still reads no network after this
			// check.
			TestPhone.Do("wait 2500");
			context.ConnectivityImp.CheckNetwork();
			context.CheckNetwork();
			MessageBus.Default.DeRegister(h);
			Assert.Equal(new[] { false, true }, seen);
			Assert.Equal(InternetStateEnum.NoNetwork, context.InternetState);
		}

		[Fact]
		public void NetworkIndicatorShowsWhileAPageLoads()
		{
			TestPhone.Start();
			// The listener accepts connections but never answers, so the page load hangs with the
			// indicator on until the listener stops and the load fails.
			var hang = new TcpListener(System.Net.IPAddress.Loopback, 0);
			hang.Start();
			Show(new NewsHomeWebViewController { webUrl = "http://127.0.0.1:" + ((System.Net.IPEndPoint)hang.LocalEndpoint).Port + "/" });
			Assert.True(UIApplication.SharedApplication.NetworkActivityIndicatorVisible);
			hang.Stop();
			TestPhone.Do("wait 500");
			Assert.False(UIApplication.SharedApplication.NetworkActivityIndicatorVisible);
		}

		[Fact]
		public void NetworkIndicatorChangesOnTheMainThread()
		{
			TestPhone.Start();
			var done = new TaskCompletionSource<bool>();
			// The indicator follows the task and is on while it runs.
			NetworkIndicator.AttachToTask(done.Task);
			TestPhone.Do("wait 50");
			Assert.True(UIApplication.SharedApplication.NetworkActivityIndicatorVisible);
			done.SetResult(true);
			// Sleeping blocks this thread, which is the phone's main loop, so the indicator stays
			// on until a wait lets the main thread apply the change.
			System.Threading.Thread.Sleep(200);
			Assert.True(UIApplication.SharedApplication.NetworkActivityIndicatorVisible);
			TestPhone.Do("wait 50");
			Assert.False(UIApplication.SharedApplication.NetworkActivityIndicatorVisible);
		}
	}
}
