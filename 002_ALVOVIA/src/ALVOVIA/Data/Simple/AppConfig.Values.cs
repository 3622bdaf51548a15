using Foundation;

namespace ALVOVIA.Data.Simple
{
    /// <summary>
    /// The values AppConfig saves, read from the settings on first use (again when the settings file changes).
    /// </summary>
    public partial class AppConfig
    {
        static NSUserDefaults loadedFrom;
        static nint startupCount;
        static nint soundSwitch;

        static void Load()
        {
            var prefs = NSUserDefaults.StandardUserDefaults;
            if (prefs != loadedFrom)
            {
                loadedFrom = prefs;
                startupCount = prefs.IntForKey(KEY_APP_STARTUP_TIMES);
                soundSwitch = prefs.IntForKey(KEY_APP_SOUND_SWITCH);
            }
        }

        public static nint StartupCount
        {
            get { Load(); return startupCount; }
            set { Load(); startupCount = value; }
        }

        /// <summary>
        /// 1 on, 0 off.
        /// </summary>
        public static nint SoundSwitch
        {
            get { Load(); return soundSwitch; }
            set { Load(); soundSwitch = value; }
        }

        public static nint FontSize
        {
            get { return NSUserDefaults.StandardUserDefaults.IntForKey(KEY_APP_FONT_SIZE); }
        }
    }
}
