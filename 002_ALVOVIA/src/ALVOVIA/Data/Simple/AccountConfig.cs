/*
 * Stores the signed-in account in the standard NSUserDefaults under fixed keys. Each writer sets
 * its strings and then calls Synchronize, with credentials and profile details going through
 * separate writers. The readers either turn missing keys into empty strings or leave the target
 * fields untouched. ClearAccount blanks the credentials and sets the user id key named by
 * kxxwConfig to "0".
 */
using System;
using CoreAnimation;
using Foundation;
using UIKit;
using ALVOVIA.BLL;

namespace ALVOVIA.Data.Simple
{
    public class AccountConfig
    {
        //帐号
        public static readonly string KEY_ACCOUNT_IDENTITY = "AccountIdentity";
        //密码
        public static readonly string KEY_ACCOUNT_PWD = "AccountPWD";

        public static readonly string KEY_ACCOUNT_NICKNAME = "account_nickname";

        public static readonly string KEY_ACCOUNT_SEX = "account_sex";

        public static readonly string KEY_ACCOUNT_PORTRAIT = "account_portrait";
        public static readonly string KEY_ACCOUNT_GUID = "account_guid";

        private NSUserDefaults preferences;
        public AccountConfig()
        {
            preferences = NSUserDefaults.StandardUserDefaults;

        }
        /// <summary>
        /// Both values are written before a single Synchronize call.
        /// </summary>
        public void SaveAccount(string account, string password)
        {
            preferences.SetString(account, AccountConfig.KEY_ACCOUNT_IDENTITY);
            preferences.SetString(password, AccountConfig.KEY_ACCOUNT_PWD);
            preferences.Synchronize();
        }
        //退出登陆后清除账户信息
        public void ClearAccount()
        {
            // Writes empty strings rather than removing the keys, so the readers return ""
            // afterwards. Nickname, sex, portrait and guid are left in place.
            preferences.SetString("", AccountConfig.KEY_ACCOUNT_IDENTITY);
            preferences.SetString("", AccountConfig.KEY_ACCOUNT_PWD);
            preferences.SetString("0", kxxwConfig.KEY_ACCOUNT_USERID);
            preferences.Synchronize();
        }

        public void SaveAccountOtherInfo(string nickName, string sex, string portrait,string guid)
        {
            preferences.SetString(nickName, AccountConfig.KEY_ACCOUNT_NICKNAME);
            preferences.SetString(sex, AccountConfig.KEY_ACCOUNT_SEX);
            preferences.SetString(portrait, AccountConfig.KEY_ACCOUNT_PORTRAIT);
            preferences.SetString(guid, AccountConfig.KEY_ACCOUNT_GUID);
            preferences.Synchronize();
        }
        public string ReadAccountAccount()
        {
            return preferences.StringForKey(AccountConfig.KEY_ACCOUNT_IDENTITY) ?? "";
        }

        public string ReadAccountPassword()
        {
            return preferences.StringForKey(AccountConfig.KEY_ACCOUNT_PWD) ?? "";
        }

        /// <summary>
        /// Reads the account_guid key, which is the value SaveAccountOtherInfo stores as guid.
        /// </summary>
        public string ReadAccountIdentity()
        {
            return preferences.StringForKey(AccountConfig.KEY_ACCOUNT_GUID) ?? "";
        }

        /// <summary>
        /// Copies only values that are stored and non-empty; otherwise the fields on userInfo keep
        /// their current value.
        /// </summary>
        public void ReadAccountOtherInfo(UserInfo userInfo)
        {
            string nickname = preferences.StringForKey(AccountConfig.KEY_ACCOUNT_NICKNAME);
            if (!String.IsNullOrEmpty(nickname))
                userInfo.Nickname = nickname;

            string sex = preferences.StringForKey(AccountConfig.KEY_ACCOUNT_SEX);
            if (!String.IsNullOrEmpty(sex))
                userInfo.Sex = sex;

            string portrait = preferences.StringForKey(AccountConfig.KEY_ACCOUNT_PORTRAIT);
            if (!String.IsNullOrEmpty(portrait))
                userInfo.Portrait = portrait;

            string guid = preferences.StringForKey(AccountConfig.KEY_ACCOUNT_GUID);
            if (!String.IsNullOrEmpty(guid))
                userInfo.Guid = guid;
        }
    }
}
