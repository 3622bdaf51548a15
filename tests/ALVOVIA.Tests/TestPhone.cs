using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Foundation;
using UIKit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ALVOVIA.Tests
{
	/// <summary>
	/// Runs the app on the phone in this process against a fresh server replacement.
	/// </summary>
	public static class TestPhone
	{
		public static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("ALVOVIA_TEST_PORT") ?? "5187");
		public static Microsoft.AspNetCore.Builder.WebApplication Server { get; private set; }

		static TestPhone()
		{
			// The server runs in this process too: enough pool threads that the app's blocking calls don't starve it.
			System.Threading.ThreadPool.SetMinThreads(32, 32);
			Environment.SetEnvironmentVariable("IOS_HOME", Path.Combine(Path.GetTempPath(), "alvovia-tests-" + Environment.ProcessId));
			Environment.SetEnvironmentVariable("ALVOVIA_SERVER_URL", "http://127.0.0.1:" + Port);
		}

		/// <summary>
		/// A new start of the app, as after a restart of its process: with fresh server data and fresh saved
		/// settings unless told to keep them.
		/// </summary>
		public static void Start(bool clearSaved = true, bool freshServer = true)
		{
			// Work the last start left under way ends here, not in the next test's output.
			MainLoop.Run(300);
			if (freshServer)
			{
				StopServer();
				Server = global::Server.ServerApp.Start(Port);
			}
			if (clearSaved)
			{
				Directory.Delete(Sandbox.Home, true);
				NSUserDefaults.ResetStandardUserDefaults();
			}
			const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Static;
			typeof(BLL.NewsMap).GetField("instance", any).SetValue(null, null);
			typeof(ZenbeTec.Base.DbManager).GetField("instance", any).SetValue(null, null);
			NewsPicsDetailViewController.ViewHistory = null;
			Common.FontStyleHeper.Instance.fontSizeAdjust = null;
			NativeShare.UMSocialData.DefaultData = null;
			App.Instance.game_account = null;
			getLoginInfo.Logout();
			Phone.Reset();
			Phone.Start("AlvoViaDelegate");
			Phone.Do("wait 500");
		}

		public static void StopServer()
		{
			if (Server != null)
			{
				var running = Server;
				Server = null;
				System.Threading.Tasks.Task.Run(() => running.StopAsync()).Wait();
			}
		}

		/// <summary>
		/// Runs the commands and returns all they printed.
		/// </summary>
		public static List<string> Do(params string[] commands)
		{
			return commands.SelectMany(c => Phone.Do(c)).ToList();
		}

		public static string Screen()
		{
			return string.Join("\n", Phone.Do("screen"));
		}

		public static void Login(string mobile = "13800000000", string password = "123456")
		{
			Do("open LoginViewController", "type tfdMobile " + mobile, "type tfdPassword " + password, "tap btnLogin", "wait 800");
		}
	}
}
