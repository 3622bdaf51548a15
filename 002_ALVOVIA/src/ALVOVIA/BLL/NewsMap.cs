/*
 * Keeps one process-wide map of the user's news categories, built from the server's category lists
 * and a locally stored id list. CreateInstance creates the singleton and fetches both lists. On
 * the first successful run it calls Init, which filters and orders the categories and puts a
 * special "-1" entry first. Later runs only refresh the cached lists and may flag every category
 * for new news. ResetByUserCat rebuilds the map from a new id string and reports added and removed
 * categories. It keeps newsMap and oldMap on the same list once the server accepts the change, and
 * restores the previous list when it does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALVOVIA.WebApi;
using ALVOVIA.Model;
using msgLib;

using ALVOVIA.Data.Simple;
using ALVOVIA;

namespace ALVOVIA.BLL
{
    /// <summary>
    /// 新闻Map
    /// </summary>
    public partial class NewsMap
    {
        /// <summary>
        /// Null until CreateInstance first runs, and put back to null when a first load fails.
        /// </summary>
        private static NewsMap instance = null;

        public List<all_article_cat_resp> UserCatList;
        //旧的list，指向实际存储新闻列表
        private List<NewsCat> newsMap = null;
        //备份的list，每次load先备份之前的，完毕后指向到新的list。
        private List<NewsCat> oldMap = null;

        public List<all_article_cat_resp> AllCatList;


        private bool isInit;
        public bool IsInit { get { return this.isInit; } }
        private bool isInitComplete;
        public bool IsInitComplete { get { return this.isInitComplete; } }

        public string CurrentCatId { get; set; }

        /// <summary>
        /// Looks a category up by id, and the "-1" id reaches the special first entry. It returns
        /// null before Init or when no entry matches. SingleOrDefault throws if two entries share
        /// the id.
        /// </summary>
        public NewsCat this[string catId]
        {
            get
            {
                if (this.newsMap == null)
                    return null;

                return this.newsMap.Where(x => x.cat_id == catId).SingleOrDefault();

            }
        }
        private NewsMap()
        {
        }
        public static NewsMap Instance
        {
            get
            {

                return instance;
            }
        }

        public static string PushArticleID { get; set; }

        /// <summary>
        /// Callers cannot await this async void method; IsInitComplete tells when the first Init
        /// has finished. An instance that exists but is not yet initialised means a first load is
        /// under way, so a second call returns at once instead of fetching again.
        /// </summary>
        public static async void CreateInstance()
        {
            //防止重复加载数据
            if(instance != null && !instance.isInit)
            {
                return;
            }

            instance = instance ?? new NewsMap();

            List<all_article_cat_resp> allCats,
                userCatList;
            {
                // Each request gets a freshly generated Txtauth.
                var resp = await UserCenter.GetNewCatAllList(
                    new article_cat_req()
                    {
                        Txtauth  = await AuthManager.GenTxtauthAsync(),
                    });

                //读取本地数据失败
                if (resp.code != (int)msgLib.ResultCode.Success)
                {
                    // A map that never loaded is dropped, so the next call loads it again.
                    instance = instance.isInit ? instance : null;
                    return;
                }
                allCats = resp.data;
                instance.AllCatList = resp.data;
            }
            {

                var resp = await UserCenter.GetNewCatUserList(new article_cat_req()
                {
                    Txtauth = await AuthManager.GenTxtauthAsync(),
                });

                //读取本地数据失败
                if (resp.code != (int)msgLib.ResultCode.Success)
                {
                    // A map that never loaded is dropped, so the next call loads it again.
                    instance = instance.isInit ? instance : null;
                    return;
                }
                // The local list falls back to an empty list, while UserCatList keeps resp.data as
                // returned, which may be null.
                userCatList = resp.data == null ? new List<all_article_cat_resp>() : resp.data;
                instance.UserCatList = resp.data;
            }

            // An already initialised map is not rebuilt here; only the cached lists above change.
            if (instance.isInit)
            {
                // A pending push article marks every category NewNews once. The id is then cleared
                // so later refreshes do not repeat it.
                if (PushArticleID != null)
                {

                    foreach (NewsCat item in NewsMap.Instance.newsMap)
                    {
                        item.NewsLoadStatus = NewsLoadEnum.NewNews;
                    }

                    PushArticleID = null;
                }

                return;
            }

            // The first build takes its selection and order from the locally stored id string, not
            // from the user list just fetched, and Init then overwrites UserCatList.
            instance.Init(allCats, kxxwConfig.Instance.ReadAccountDefaultCatList());
        }



        /// <summary>
        /// Example: categories 1, 2, 3, 4 and userCatIds "3,1,9" give newsMap [-1, 3, 1], because 9
        /// is unknown and order follows the id string. UserCatList becomes [1, 3] in server order.
        /// A null or empty string leaves only the "-1" entry.
        /// </summary>
        private void Init(List<all_article_cat_resp> allCats, string userCatIds)
        {
            this.newsMap = allCats.Select(x => new NewsCat(x)).ToList();

            string[] userCats = null;
            if (!String.IsNullOrEmpty(userCatIds))
            {
                userCats = userCatIds.Split(',');
            }
            else
            {
                userCats = new string[] { };
            }
            
            // everyone need to add the category link,so that user can chang the cat.
            // only by this reason follow the add operation to refactor the end user code.
            all_article_cat_resp spCat = new all_article_cat_resp();
            // The special entry is told apart later by its title, which ResetByUserCat filters on.
            spCat.cat_id = "-1";
            spCat.cat_title = msg_mainview_cat_title_key;
            
            this.newsMap = (from c in this.newsMap
                            where userCats.Contains<string>(c.cat_id)
                            orderby Array.IndexOf(userCats, c.cat_id)
                            select c).ToList();


            this.newsMap.Insert(0, new NewsCat(spCat));


            // oldMap and newsMap now point to the same list, and ResetByUserCat falls back to it
            // when the server rejects a change.
            this.oldMap = this.newsMap;


            UserCatList = allCats.Where(x => userCats.Contains<string>(x.cat_id)).ToList();
            AllCatList = allCats;
            this.isInit = true;
            isInitComplete = true;
        }

        /// <summary>
        /// Example: a map of [-1, 1, 2, 3] and catIds "3,4" give delCats [1, 2], newCats [4] and a
        /// new map [-1, 3, 4]. Entries come from AllCatList, so an id missing there yields a null
        /// element. Every kept category gets a new NewsCat, so its loaded news state is not carried
        /// over.
        /// </summary>
        public void ResetByUserCat(string catIds, out List<all_article_cat_resp> newCats, out List<all_article_cat_resp> delCats)
        {
            var oldCatId = (from c in this.newsMap
                            where c.cat_title != msg_mainview_cat_title_key //SP cat list
                            select c).Select(x => x.cat_id).ToArray();

            // Duplicate ids in catIds appear once in the new map but can repeat in newCats.
            var newCatId = catIds.Split(',').ToArray();

            var intersectCatId = from c in oldCatId
                                 join n in newCatId on c equals n
                                 select c;

            delCats = (from c in this.newsMap
                       where c.cat_title != msg_mainview_cat_title_key && !intersectCatId.Contains(c.cat_id)
                       select this.AllCatList.Where(x => x.cat_id == c.cat_id).SingleOrDefault()).ToList();

            newCats = (from c in newCatId
                       where !intersectCatId.Contains(c)
                       select this.AllCatList.Where(x => x.cat_id == c).SingleOrDefault()).ToList();

            //regenerate newsMap
            this.newsMap = (from c in this.AllCatList
                            where newCatId.Contains<string>(c.cat_id)
                            orderby Array.IndexOf(newCatId, c.cat_id)
                            select new NewsCat(c)).ToList();

            // everyone need to add the category link,so that user can chang the cat.
            // only by this reason follow the add operation to refactor the end user code.
            all_article_cat_resp spCat = new all_article_cat_resp();
            spCat.cat_id = "-1";
            spCat.cat_title = msg_mainview_cat_title_key;

            this.newsMap.Insert(0, new NewsCat(spCat));



            // The server call is synchronous and uses the session's Txtauth. The out lists are
            // already filled whatever it returns.
            var resp = UserCenter.SetUserCatList(
                new article_cat_mod_req()
                {
                    iText = catIds,
                    Txtauth = AuthManager.Session.Txtauth,
                });

            // Acceptance is judged by SuccessMessage here, not by the Success code that
            // CreateInstance checks.
            if (resp.code == (int)msgLib.ResultCode.SuccessMessage)
            {
                // Commits the new list as the fallback for the next change.
                this.oldMap = this.newsMap;
            }
            else
            {
                //reset
                this.newsMap = this.oldMap;
            }
        }




    }
}
