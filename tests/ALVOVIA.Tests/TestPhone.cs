using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
		public const int Port = 5187;
		static Microsoft.AspNetCore.Builder.WebApplication server;

		static TestPhone()
		{
			Environment.SetEnvironmentVariable("IOS_HOME", Path.Combine(Path.GetTempPath(), "alvovia-tests-" + Environment.ProcessId));
			Environment.SetEnvironmentVariable("ALVOVIA_SERVER_URL", "http://127.0.0.1:" + Port);
		}

		/// <summary>
		/// Fresh server data and a freshly started app (the saved settings stay unless cleared).
		/// </summary>
		public static void Start(bool clearSaved = true)
		{
			if (server != null)
			{
				server.StopAsync().Wait();
			}
			server = Server.ServerApp.Start(Port);
			if (clearSaved)
			{
				Directory.Delete(Sandbox.Home, true);
				NSUserDefaults.ResetStandardUserDefaults();
			}
			App.Instance.game_account = null;
			getLoginInfo.Logout();
			Phone.Reset();
			Phone.Start("AlvoViaDelegate");
			Phone.Do("wait 500");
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
