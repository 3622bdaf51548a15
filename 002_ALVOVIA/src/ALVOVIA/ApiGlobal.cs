using System.Collections.Generic;
using UIKit;

namespace ALVOVIA
{
    /// <summary>
    /// Static app-wide settings. The readonly fields are never assigned here, so they stay null or
    /// 0 unless a static constructor sets them.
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
        /// Readonly and not set in this class, so it stays 0 unless set elsewhere; the drop check
        /// in category sorting compares against it.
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
        /// <summary>
        /// Debug flag, off by default.
        /// </summary>
        public static bool _DEBUG_ = false;

        public ApiGlobal()
        {
        }
    }
}
