/*
 * Writes app settings as integers into the standard NSUserDefaults through one helper that
 * synchronizes after every write.
 */
using System;

using Foundation;
using UIKit;

using ALVOVIA.Config;

namespace ALVOVIA.Data.Simple
{
    public partial class AppConfig
    {

        public static readonly string KEY_APP_STARTUP_TIMES = "appStartupTimes";

        public static readonly string KEY_APP_FONT_SIZE = "appFontSize";

        public static readonly string KEY_APP_SOUND_SWITCH = "appSoundSwitch";

        private NSUserDefaults preferences;
        public AppConfig()
        {
            preferences = NSUserDefaults.StandardUserDefaults;

        }

        public void UpdateFontSize(nint val)
        {
            this.UpdateInt(AppConfig.KEY_APP_FONT_SIZE, val);
        }

        /// <summary>
        /// The nint is cast to int before storing, so on 64-bit a value outside int range keeps
        /// only its low 32 bits.
        /// </summary>
        private void UpdateInt(string key, nint val)
        {
            preferences.SetInt((int)val, key);
            preferences.Synchronize();
        }

        public void UpdateAppStartupTimes()
        {
            // Stores the current StartupCount as it is; nothing here increments it.
            this.UpdateInt(AppConfig.KEY_APP_STARTUP_TIMES, AppConfig.StartupCount);
        }

        public void UpdateAppSoundSwitch()
        {
            this.UpdateInt(AppConfig.KEY_APP_SOUND_SWITCH, AppConfig.SoundSwitch);
        }
    }
}
