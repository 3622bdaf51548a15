using System.Collections.Generic;

namespace ALVOVIA.BLL
{
    public partial class NewsMap
    {
        /// <summary>
        /// Title of the "-1" entry in front of the categories; it opens the category sorting.
        /// </summary>
        public const string msg_mainview_cat_title_key = "栏目管理";

        /// <summary>
        /// The categories shown, the "-1" entry first.
        /// </summary>
        public List<NewsCat> Cats
        {
            get { return this.newsMap; }
        }
    }
}
