/*
 * Holds app-wide static state. A static constructor fills the readonly server addresses and keys
 * from the bundled Settings.json and builds the input patterns and file-system paths. The writable
 * fields are global values that any code can change. The constructor runs once, before the first
 * use of any static member, so every path and address is ready by then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Foundation;
using Newtonsoft.Json.Linq;
using UIKit;

namespace ALVOVIA
{
    /// <summary>
    /// Static app-wide settings. The readonly fields come from the Settings.json file shipped with the app.
    /// </summary>
    public class ApiGlobal
    {
        public static UIColor NavBarColor;
        public static UIColor TitleColor;
        public static UIColor ProgressTintColor;
        public static string PhoneReg;
        public static string PasswordReg;
        public static string NickNameReg;
        /// <summary>
        /// The most categories a user may select; the drop check in category sorting compares against it.
        /// </summary>
        public static readonly int UserCatSelectedMax;
        public static bool TitleStatus;
        private static string[] paths;
        public static string documentsDirectroy;
        public static int CurrentItem;
        public static bool LoginStatus;
        public static readonly string WebRootUri;
        public static readonly string ServiceApiUrli;
        public static readonly string WebSiteNavUri;
        public static readonly string TAG;
        public static readonly string AppKeySharedPreferences;
        public static readonly string IntentFilter_FreeWiFiService;
        public static string HttpUserAgent;
        public static string RootFilePath;
        public static string LogPath;
        public static string DbPath;
        public static string SqlLitePath;
        public static string WebViewImageCachePath;
        public static string NewsFormatInfoCachePath;
        public static readonly string WxAppid;
        public static readonly string WxAppSecret;
        public const string UMengAppKey = "YOUR_UMENG_APP_KEY";
        public static string version;
        public static string model;
        public static int FontSize;
        public static bool SoundSwitch;
        public static List<KV> listFont;
        public static bool _DEBUG_ = false;

        public ApiGlobal()
        {
        }

        static ApiGlobal()
        {
            // PathForResource returns null when Settings.json is not in the main bundle. Any
            // exception here surfaces as a TypeInitializationException, and every later use of the
            // class fails the same way.
            var settings = JObject.Parse(File.ReadAllText(NSBundle.MainBundle.PathForResource("Settings", "json")));
            // A run on this machine may point the app at another local server port.
            ServiceApiUrli = (Environment.GetEnvironmentVariable("ALVOVIA_SERVER_URL") ?? (string)settings["ServerUrl"]).TrimEnd('/');
            // WebRootUri and the service address are the same string. Because trailing slashes
            // were trimmed, an address ending in "/" loses it, and WebSiteNavUri below joins it to
            // a path that starts with "/" without doubling the slash.
            WebRootUri = ServiceApiUrli;
            WebSiteNavUri = ServiceApiUrli + (string)settings["WebSiteNavUri"];
            UserCatSelectedMax = (int)settings["UserCatSelectedMax"];
            TAG = (string)settings["TAG"];
            AppKeySharedPreferences = (string)settings["AppKeySharedPreferences"];
            IntentFilter_FreeWiFiService = (string)settings["IntentFilter_FreeWiFiService"];
            WxAppid = (string)settings["WxAppid"];
            WxAppSecret = (string)settings["WxAppSecret"];
            // Matches exactly 11 digits starting with 1, so a 1 followed by any ten digits passes;
            // 10 or 12 digits fail.
            PhoneReg = @"^1\d{10}$";
            // One to ten digits only, so an empty password or one containing letters fails.
            PasswordReg = @"^\d{1,10}$";
            // One to fifteen characters of any kind except a line break.
            NickNameReg = @"^.{1,15}$";
            paths = NSSearchPath.GetDirectories(NSSearchPathDirectory.DocumentDirectory, NSSearchPathDomain.User);
            // The first user Documents directory is the root for the log and database paths; the
            // web image and news caches go under Caches instead, which iOS may purge.
            documentsDirectroy = paths[0];
            RootFilePath = documentsDirectroy;
            LogPath = Path.Combine(documentsDirectroy, "log");
            DbPath = Path.Combine(documentsDirectroy, "db");
            SqlLitePath = Path.Combine(DbPath, "alvovia.db3");
            WebViewImageCachePath = Path.Combine(NSSearchPath.GetDirectories(NSSearchPathDirectory.CachesDirectory, NSSearchPathDomain.User)[0], "webimage");
            NewsFormatInfoCachePath = Path.Combine(NSSearchPath.GetDirectories(NSSearchPathDirectory.CachesDirectory, NSSearchPathDomain.User)[0], "newsinfo");
        }
    }
}
