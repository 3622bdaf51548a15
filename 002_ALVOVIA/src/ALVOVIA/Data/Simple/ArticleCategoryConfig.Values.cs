/*
 * Reads three saved values back from the preferences store under fixed keys: the category list and
 * the view history as strings, and the custom-category flag as a bool.
 */
namespace ALVOVIA.Data.Simple
{
    /// <summary>
    /// Reads back what ArticleCategoryConfig saves.
    /// </summary>
    public partial class ArticleCategoryConfig
    {
        public string CatList
        {
            get { return preferences.StringForKey(KEY_ARTICLE_CAT_LIST); }
        }

        public bool IsCustomCat
        {
            get { return preferences.BoolForKey(KEY_ARTICLE_CAT_IS_CUSTOM); }
        }

        public string ViewHistory
        {
            get { return preferences.StringForKey(KEY_ARTICLE_VIEW_HISTORY); }
        }
    }
}
