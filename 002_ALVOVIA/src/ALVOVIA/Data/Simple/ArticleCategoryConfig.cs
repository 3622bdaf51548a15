/*
 * Saves three things into the standard NSUserDefaults: the chosen article category list, a flag
 * telling whether that list is the user's own or the app default, and the article view history.
 */
using CoreAnimation;
using Foundation;
using UIKit;

namespace ALVOVIA.Data.Simple
{
    public partial class ArticleCategoryConfig
    {
        //本地缓存栏目列表
        public static readonly string KEY_ARTICLE_CAT_LIST = "ArticleCatList";
        /// <summary>
        /// if IsCustomCat is true current user have a custom cat list to display
        /// </summary>
        public static readonly string KEY_ARTICLE_CAT_IS_CUSTOM = "IsCustomCat";
        public static readonly string KEY_ARTICLE_VIEW_HISTORY = "kxxwArticlesViewHistory";

        private NSUserDefaults preferences;
        public ArticleCategoryConfig()
        {
            preferences = NSUserDefaults.StandardUserDefaults;
        }

        /// <summary>
        /// The flag and the list are written back to back and flushed by one Synchronize call.
        /// </summary>
        public void SaveCatList(string sel_catid_list,bool UserCustomOrAppDefault)
        {
            preferences.SetBool(UserCustomOrAppDefault, ArticleCategoryConfig.KEY_ARTICLE_CAT_IS_CUSTOM);
            preferences.SetString(sel_catid_list, ArticleCategoryConfig.KEY_ARTICLE_CAT_LIST);
            preferences.Synchronize();
        }

        /// <summary>
        /// The history string replaces the stored one whole.
        /// </summary>
        public void SaveViewHistory(string his)
        {
            preferences.SetString(his, ArticleCategoryConfig.KEY_ARTICLE_VIEW_HISTORY);
            preferences.Synchronize();
        }

    }
}
