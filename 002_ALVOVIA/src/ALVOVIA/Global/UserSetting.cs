using ALVOVIA.Data.Simple;

namespace ALVOVIA.Global
{
    /// <summary>
    /// The user's own switches, kept in the app's settings (AppConfig).
    /// </summary>
    public static class UserSetting
    {
        public static bool GetSoundSwitch()
        {
            return AppConfig.SoundSwitch == 1;
        }

        public static void SetSoundSwitch(bool on)
        {
            AppConfig.SoundSwitch = on ? 1 : 0;
            new AppConfig().UpdateAppSoundSwitch();
        }
    }
}
