/*
 * Saves one phones string into the standard NSUserDefaults under the phone_cache key,
 * synchronizing on every write.
 */
using CoreAnimation;
using Foundation;
using UIKit;
namespace ALVOVIA.Data.Simple
{
    public class PhoneCache
    {
        private NSUserDefaults preferences;
        public static readonly string KEY_APP_PHONE_CACHE = "phone_cache";

        public PhoneCache()
        {
            preferences = NSUserDefaults.StandardUserDefaults;
        }

        public void SetPhoneCache(string phones)
        {
            preferences.SetString(phones, PhoneCache.KEY_APP_PHONE_CACHE);
            preferences.Synchronize();
        }
    }
}
