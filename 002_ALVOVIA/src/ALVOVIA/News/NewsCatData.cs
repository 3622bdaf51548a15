using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Foundation;
using SQLite;
using ALVOVIA.BLL;
using ALVOVIA.Model;
using ALVOVIA.WebApi;

namespace msgLib
{
    /// <summary>
    /// Codes of the UserCenter answers: Success carries data, SuccessMessage only says the call went through.
    /// </summary>
    public enum ResultCode
    {
        Fail = 0,
        Success = 1,
        SuccessMessage = 2
    }
}

namespace ALVOVIA.Model
{
    public class article_cat_req
    {
        public string Txtauth { get; set; }
    }

    public class article_cat_mod_req
    {
        /// <summary>
        /// The chosen category ids in order, comma separated.
        /// </summary>
        public string iText { get; set; }

        public string Txtauth { get; set; }
    }

    /// <summary>
    /// A category on this phone: is_select 1 for the user's categories, sort_id their order.
    /// </summary>
    [Table("article_cat")]
    public class article_cat
    {
        [PrimaryKey]
        public string column_id { get; set; }

        public string name { get; set; }

        public int sort_id { get; set; }

        public int is_select { get; set; }
    }
}

namespace ALVOVIA.WebApi
{
    /// <summary>
    /// A UserCenter answer: code is a msgLib.ResultCode, msg the server's reason.
    /// </summary>
    public class CenterResp<T>
    {
        public int code;
        public string msg;
        public T data;
    }

    public static partial class UserCenter
    {
        public static async Task<CenterResp<List<all_article_cat_resp>>> GetNewCatAllList(article_cat_req req)
        {
            return Answer(await HttpClientHelper.PostAsync<List<all_article_cat_resp>>("all_article_cat", req), msgLib.ResultCode.Success);
        }

        public static async Task<CenterResp<List<all_article_cat_resp>>> GetNewCatUserList(article_cat_req req)
        {
            return Answer(await HttpClientHelper.PostAsync<List<all_article_cat_resp>>("my_article_cat", req), msgLib.ResultCode.Success);
        }

        /// <summary>
        /// Saves the user's categories on the server and waits for the answer.
        /// </summary>
        public static CenterResp<object> SetUserCatList(article_cat_mod_req req)
        {
            return Answer(HttpClientHelper.PostAsync<object>("article_cat_mod", req).Result, msgLib.ResultCode.SuccessMessage);
        }

        static CenterResp<T> Answer<T>(ApiAnswer<T> answer, msgLib.ResultCode ok)
        {
            return new CenterResp<T>
            {
                code = (int)(answer.result == 1 ? ok : msgLib.ResultCode.Fail),
                msg = answer.Desc,
                data = answer.data
            };
        }
    }

    public class AuthSession
    {
        public string Txtauth;
    }

    /// <summary>
    /// Txtauth names the user to the category calls: the login token, or this phone's own token before a login.
    /// </summary>
    public static class AuthManager
    {
        const string KEY_DEVICE_TXTAUTH = "device_txtauth";

        public static readonly AuthSession Session = new AuthSession();

        public static Task<string> GenTxtauthAsync()
        {
            var account = App.Instance.game_account;
            var token = account == null ? null : account.login_token;
            if (string.IsNullOrEmpty(token))
            {
                var prefs = NSUserDefaults.StandardUserDefaults;
                token = prefs.StringForKey(KEY_DEVICE_TXTAUTH);
                if (string.IsNullOrEmpty(token))
                {
                    token = Guid.NewGuid().ToString("N");
                    prefs.SetString(token, KEY_DEVICE_TXTAUTH);
                    prefs.Synchronize();
                }
            }
            Session.Txtauth = token;
            return Task.FromResult(token);
        }
    }
}

namespace ZenbeTec.Base
{
    /// <summary>
    /// The app's SQLite database (ApiGlobal.SqlLitePath under Documents); opened on first use.
    /// </summary>
    public class DbManager
    {
        static readonly object gate = new object();
        static DbManager instance;

        readonly SQLiteConnection db;

        DbManager(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            db = new SQLiteConnection(path);
            db.CreateTable<article_cat>();
        }

        public static DbManager Instance
        {
            get
            {
                lock (gate)
                {
                    return instance ?? (instance = new DbManager(ALVOVIA.ApiGlobal.SqlLitePath));
                }
            }
        }

        /// <summary>
        /// Saves a category's place: sort_id and is_select.
        /// </summary>
        public int Update(article_cat cat)
        {
            lock (gate)
            {
                return db.Execute("UPDATE article_cat SET sort_id = ?, is_select = ? WHERE column_id = ?", cat.sort_id, cat.is_select, cat.column_id);
            }
        }

        public List<article_cat> GetArticleCats()
        {
            lock (gate)
            {
                return db.Query<article_cat>("SELECT * FROM article_cat ORDER BY sort_id");
            }
        }

        /// <summary>
        /// Adds the server's new categories (selected when they are among selIds, else after the others),
        /// renames changed ones and drops those the server no longer has; saved places stay.
        /// </summary>
        public void SyncArticleCats(List<all_article_cat_resp> serverCats, List<string> selIds)
        {
            lock (gate)
            {
                var rows = db.Query<article_cat>("SELECT * FROM article_cat ORDER BY sort_id");
                foreach (var row in rows.Where(r => !serverCats.Any(c => c.cat_id == r.column_id)))
                {
                    db.Execute("DELETE FROM article_cat WHERE column_id = ?", row.column_id);
                }
                int next = rows.Count == 0 ? selIds.Count + 1 : rows.Max(r => r.sort_id) + 1;
                foreach (var cat in serverCats)
                {
                    var row = rows.FirstOrDefault(r => r.column_id == cat.cat_id);
                    int sel = selIds.IndexOf(cat.cat_id);
                    if (row == null && rows.Count == 0 && sel >= 0)
                    {
                        db.Insert(new article_cat { column_id = cat.cat_id, name = cat.cat_title, sort_id = sel, is_select = 1 });
                    }
                    else if (row == null)
                    {
                        db.Insert(new article_cat { column_id = cat.cat_id, name = cat.cat_title, sort_id = next++, is_select = 0 });
                    }
                    else if (row.name != cat.cat_title)
                    {
                        db.Execute("UPDATE article_cat SET name = ? WHERE column_id = ?", cat.cat_title, cat.cat_id);
                    }
                }
            }
        }
    }
}

namespace ALVOVIA
{
    using ZenbeTec.Base;

    public static class DataAccess
    {
        /// <summary>
        /// The categories on this phone in their saved order, brought in step with the server's once the news map is loaded.
        /// </summary>
        public static List<all_article_cat_resp> GetArticleCatList()
        {
            var map = NewsMap.Instance;
            if (map != null && map.IsInitComplete)
            {
                DbManager.Instance.SyncArticleCats(map.AllCatList, map.Cats.Where(c => c.cat_id != "-1").Select(c => c.cat_id).ToList());
            }
            return DbManager.Instance.GetArticleCats()
                .Select(c => new all_article_cat_resp { cat_id = c.column_id, cat_title = c.name, cat_sort = c.sort_id, is_select = c.is_select })
                .ToList();
        }
    }

    public partial class kxxwConfig
    {
        /// <summary>
        /// The user's categories in order as saved on this phone; before anything is saved, the account's list from the server.
        /// </summary>
        public string ReadAccountDefaultCatList()
        {
            var ids = DataAccess.GetArticleCatList().Where(c => c.is_select == 1).Select(c => c.cat_id).ToList();
            if (ids.Count == 0 && NewsMap.Instance != null && NewsMap.Instance.UserCatList != null)
            {
                ids = NewsMap.Instance.UserCatList.Select(c => c.cat_id).ToList();
            }
            return string.Join(",", ids);
        }
    }
}
