// Replacement for the app's backend server: the in-memory store (accounts, news, ads, scores, feedback) and the API handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace Server
{
    public class Reply
    {
        public int Result;
        public string Desc;
        public JToken Data;
    }

    class Account
    {
        public string UserId, Mobile, Password, Name, Sex = "1", Guid, PortraitUrl, Token;
        public byte[] Portrait;
        public int Score, Minutes;
        public readonly Dictionary<string, int> Earned = new Dictionary<string, int>();
    }

    public class Store
    {
        readonly object gate = new object();
        readonly List<JObject> cats, articles, albums, ads, rules;
        readonly JObject pages;
        readonly List<Account> accounts = new List<Account>();
        readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
        readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        readonly Dictionary<string, string> catLists = new Dictionary<string, string>();
        readonly List<JObject> feedback = new List<JObject>();
        int nextUserId = 1001;
        public readonly Dictionary<string, Func<JObject, string, Reply>> Api;

        public Store(JObject seed)
        {
            List<JObject> L(string key) => ((JArray)seed[key] ?? new JArray()).Cast<JObject>().ToList();
            cats = L("categories").OrderBy(c => (int)c["cat_sort"]).ToList();
            articles = L("articles").OrderByDescending(a => (string)a["add_time"]).ThenByDescending(a => int.Parse((string)a["id"])).ToList();
            albums = L("albums");
            ads = L("ads");
            rules = L("score_rules");
            pages = (JObject)seed["pages"] ?? new JObject();
            foreach (var a in L("accounts"))
            {
                var acc = new Account
                {
                    UserId = (string)a["user_id"], Mobile = (string)a["mobile"], Password = (string)a["password"],
                    Name = (string)a["account_name"], Sex = (string)a["account_sex"] ?? "1", Guid = NewHex(), Score = (int?)a["score"] ?? 0,
                };
                accounts.Add(acc);
                nextUserId = Math.Max(nextUserId, int.Parse(acc.UserId) + 1);
            }
            Api = new Dictionary<string, Func<JObject, string, Reply>>
            {
                ["send_verify_code"] = SendVerifyCode, ["account_exist"] = AccountExist, ["register_account"] = Register,
                ["login_by_password"] = Login, ["account_info"] = AccountInfo, ["score_info"] = ScoreInfo,
                ["score_event"] = ScoreEvent, ["score_rule"] = (r, b) => Ok(new JArray(rules.Select(x => x.DeepClone()))),
                ["set_password"] = SetPassword, ["reset_password"] = ResetPassword, ["set_nickname"] = SetNickname,
                ["set_sex"] = SetSex, ["set_account_portrait"] = SetPortrait, ["feedback"] = Feedback,
                ["all_article_cat"] = (r, b) => Ok(new JArray(cats.Select(CatJson))), ["my_article_cat"] = MyCats,
                ["article_cat_mod"] = CatMod, ["article_list"] = ArticleList, ["adv_list"] = AdList,
                ["article_album_list"] = AlbumList, ["format_article_info"] = ArticleInfo,
                ["ArticleAchievementMsg"] = ArticleReward, ["Report"] = Report,
            };
        }

        /// <summary>Runs one API call under the store's lock.</summary>
        public Reply Call(string name, JObject req, string b)
        {
            lock (gate) return Api[name](req, b);
        }

        // ---- helpers ----
        static string S(JObject o, params string[] names)
        {
            foreach (var n in names)
            {
                var t = o[n];
                if (t != null && t.Type != JTokenType.Null && t.Type != JTokenType.Array && t.Type != JTokenType.Object)
                {
                    var s = ((string)t).Trim();
                    if (s.Length > 0) return s;
                }
            }
            return null;
        }

        static int I(JObject o, int def, params string[] names)
        {
            return int.TryParse(S(o, names), out int v) ? v : def;
        }

        static Reply Ok(JToken data = null) => new Reply { Result = 1, Desc = "成功", Data = data };
        static Reply Fail(string desc, int code = 0) => new Reply { Result = code, Desc = desc };
        static string NewHex() => Guid.NewGuid().ToString("N");
        static string Expand(string s, string b) => s?.Replace("{base}", b);

        Account ByMobile(string m) => m == null ? null : accounts.FirstOrDefault(a => a.Mobile == m);

        Account FindUser(JObject r)
        {
            var id = S(r, "user_id");
            if (id != null) return accounts.FirstOrDefault(a => a.UserId == id);
            var m = S(r, "mobile", "account");
            if (m != null) return ByMobile(m);
            var t = S(r, "login_token", "Txtauth");
            return t != null && tokens.TryGetValue(t, out var acc) ? acc : null;
        }

        bool Authed(Account a, JObject r)
        {
            var t = S(r, "login_token", "Txtauth");
            var p = S(r, "password");
            return (t != null && tokens.TryGetValue(t, out var owner) && owner == a) || (p != null && p == a.Password);
        }

        string NewToken(Account a)
        {
            a.Token = NewHex();
            tokens[a.Token] = a;
            return a.Token;
        }

        string PortraitUrl(Account a, string b)
        {
            if (a.Portrait != null) return b + "/portrait/" + a.UserId + ".jpg";
            return string.IsNullOrEmpty(a.PortraitUrl) ? b + "/images/portrait_default.png" : a.PortraitUrl;
        }

        string UserCats(Account a) => catLists.TryGetValue("u:" + a.UserId, out var l) ? l : string.Join(",", DefaultCats());

        // A user's list before any choice: the categories the seed does not mark "more" (offered, not shown).
        IEnumerable<string> DefaultCats() => cats.Where(c => c["more"] == null).Select(c => (string)c["cat_id"]);

        JObject AccountJson(Account a, string b)
        {
            var portrait = PortraitUrl(a, b);
            return new JObject
            {
                ["user_id"] = a.UserId, ["login_token"] = a.Token, ["mobile"] = a.Mobile, ["password"] = a.Password,
                ["account_name"] = a.Name, ["account_sex"] = a.Sex, ["account_portrait"] = portrait,
                ["account_score"] = a.Score.ToString(), ["guid"] = a.Guid, ["nickname"] = a.Name,
                ["sex"] = a.Sex == "1" ? "男" : "女", ["portrait_url"] = portrait, ["sel_catid_list"] = UserCats(a),
            };
        }

        static string NormSex(string s)
        {
            switch ((s ?? "").ToLowerInvariant())
            {
                case "1": case "男": case "male": case "m": return "1";
                case "0": case "女": case "female": case "f": return "0";
                default: return null;
            }
        }

        // ---- accounts ----
        Reply SendVerifyCode(JObject r, string b)
        {
            var m = S(r, "mobile", "account");
            if (m == null) return Fail("手机号为空");
            var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
            codes[m] = code;
            Console.WriteLine($"[sms] {m} {code}");
            return Ok();
        }

        Reply AccountExist(JObject r, string b)
        {
            var m = S(r, "mobile", "account");
            if (m == null) return Fail("手机号为空");
            return ByMobile(m) != null ? new Reply { Result = 1, Desc = "手机号已经注册" } : Fail("手机号未注册", 2);
        }

        Reply Register(JObject r, string b)
        {
            var m = S(r, "mobile", "account");
            var p = S(r, "password");
            if (m == null || p == null) return Fail("手机号或密码为空");
            if (ByMobile(m) != null) return Fail("手机号已经注册");
            var code = S(r, "verify_code");
            if (code == null || !codes.TryGetValue(m, out var sent) || sent != code) return Fail("验证码错误");
            var a = new Account
            {
                UserId = (nextUserId++).ToString(), Mobile = m, Password = p, Guid = NewHex(),
                Name = S(r, "account_name", "nickname") ?? "用户" + m.Substring(Math.Max(0, m.Length - 4)),
                Sex = NormSex(S(r, "account_sex", "sex")) ?? "1", PortraitUrl = S(r, "account_portrait"),
            };
            accounts.Add(a);
            NewToken(a);
            return Ok(AccountJson(a, b));
        }

        Reply Login(JObject r, string b)
        {
            var a = ByMobile(S(r, "mobile", "account"));
            if (a == null) return Fail("手机号未注册");
            if (a.Password != S(r, "password")) return Fail("密码错误");
            NewToken(a);
            return Ok(AccountJson(a, b));
        }

        Reply AccountInfo(JObject r, string b)
        {
            var a = FindUser(r);
            if (a == null) return Fail("账户不存在");
            var t = S(r, "login_token");
            if (t != null && !(tokens.TryGetValue(t, out var owner) && owner == a)) return Fail("登录已失效");
            return Ok(AccountJson(a, b));
        }

        Reply SetPassword(JObject r, string b)
        {
            var m = S(r, "mobile", "account");
            var a = ByMobile(m);
            if (a == null) return Fail("手机号未注册");
            var code = S(r, "verify_code");
            if (code == null || !codes.TryGetValue(m, out var sent) || sent != code) return Fail("验证码错误");
            var p = S(r, "password", "new_password");
            if (p == null) return Fail("密码为空");
            a.Password = p;
            codes.Remove(m);
            return Ok();
        }

        Reply ResetPassword(JObject r, string b)
        {
            var a = FindUser(r);
            if (a == null) return Fail("账户不存在");
            var t = S(r, "login_token");
            var code = S(r, "verify_code");
            bool tokenOk = t != null && tokens.TryGetValue(t, out var owner) && owner == a;
            bool codeOk = code != null && codes.TryGetValue(a.Mobile, out var sent) && sent == code;
            if (!tokenOk || !codeOk) return Fail("验证码错误或登录已失效");
            var p = S(r, "new_password", "password");
            if (p == null) return Fail("密码为空");
            a.Password = p;
            return Ok();
        }

        Reply SetNickname(JObject r, string b)
        {
            var a = FindUser(r);
            if (a == null) return Fail("账户不存在");
            if (!Authed(a, r)) return Fail("未登录或登录已失效");
            var n = S(r, "nickname", "account_name");
            if (n == null) return Fail("昵称为空");
            a.Name = n;
            return Ok(AccountJson(a, b));
        }

        Reply SetSex(JObject r, string b)
        {
            var a = FindUser(r);
            if (a == null) return Fail("账户不存在");
            if (!Authed(a, r)) return Fail("未登录或登录已失效");
            var s = NormSex(S(r, "sex", "account_sex"));
            if (s == null) return Fail("性别无效");
            a.Sex = s;
            return Ok(AccountJson(a, b));
        }

        Reply SetPortrait(JObject r, string b)
        {
            var a = FindUser(r);
            if (a == null) return Fail("账户不存在");
            if (!Authed(a, r)) return Fail("未登录或登录已失效");
            var tok = r["account_portrait"] ?? r["portrait"];
            byte[] bytes = null;
            try
            {
                if (tok is JArray arr) bytes = arr.Select(x => (byte)(int)x).ToArray();
                else if (tok != null && tok.Type == JTokenType.String) bytes = Convert.FromBase64String((string)tok);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException) { bytes = null; }
            if (bytes == null || bytes.Length == 0) return Fail("头像数据无效");
            a.Portrait = bytes;
            return Ok(new JObject { ["path"] = PortraitUrl(a, b) });
        }

        public byte[] PortraitBytes(string userId)
        {
            lock (gate) return accounts.FirstOrDefault(a => a.UserId == userId)?.Portrait;
        }

        // ---- scores ----
        Reply ScoreInfo(JObject r, string b)
        {
            var a = FindUser(r);
            if (a == null) return Fail("账户不存在");
            return Ok(new JObject { ["remain_score"] = a.Score, ["remain_minute"] = a.Minutes });
        }

        Reply ScoreEvent(JObject r, string b)
        {
            var a = FindUser(r);
            if (a == null) return Fail("账户不存在");
            var type = S(r, "type");
            if (type == null) return Fail("积分类型为空");
            var rule = rules.FirstOrDefault(x => (string)x["type"] == type);
            int change = I(r, 0, "score");
            if (change == 0 && rule != null) change = (int)rule["score"];
            var key = DateTime.Today.ToString("yyyyMMdd") + "|" + type;
            a.Earned.TryGetValue(key, out int today);
            int max = rule == null ? 0 : (int)rule["max"];
            if (max > 0 && change > 0) change = Math.Max(0, Math.Min(change, max - today));
            a.Earned[key] = today + change;
            a.Score += change;
            return Ok(new JObject { ["score_total"] = a.Score, ["score_change"] = change });
        }

        // ---- feedback ----
        Reply Feedback(JObject r, string b)
        {
            var text = S(r, "feedback", "desc");
            if (text == null) return Fail("反馈内容为空");
            feedback.Add(new JObject
            {
                ["feedback"] = text, ["contact"] = S(r, "contact"), ["os"] = S(r, "os"), ["account"] = S(r, "account"),
                ["udid"] = S(r, "udid"), ["model"] = S(r, "model"), ["time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            });
            return Ok();
        }

        public JArray FeedbackList()
        {
            lock (gate) return new JArray(feedback.Select(f => f.DeepClone()));
        }

        // ---- categories ----
        static JObject CatJson(JObject c) => new JObject { ["cat_id"] = c["cat_id"], ["cat_title"] = c["cat_title"], ["cat_sort"] = c["cat_sort"] };

        string CatKey(JObject r)
        {
            var a = FindUser(r);
            return a != null ? "u:" + a.UserId : "t:" + (S(r, "Txtauth", "login_token") ?? "");
        }

        Reply MyCats(JObject r, string b)
        {
            var ids = catLists.TryGetValue(CatKey(r), out var l) ? l.Split(',') : DefaultCats().ToArray();
            return Ok(new JArray(ids.Select(id => cats.First(c => (string)c["cat_id"] == id)).Select(CatJson)));
        }

        Reply CatMod(JObject r, string b)
        {
            var text = S(r, "iText", "sel_catid_list");
            if (text == null) return Fail("栏目为空");
            var ids = text.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).Distinct().ToArray();
            var unknown = ids.FirstOrDefault(id => !cats.Any(c => (string)c["cat_id"] == id));
            if (unknown != null) return Fail("栏目不存在: " + unknown);
            if (ids.Length == 0) return Fail("栏目为空");
            catLists[CatKey(r)] = string.Join(",", ids);
            return Ok();
        }

        // ---- articles and ads ----
        JObject FindArticle(string id) => id == null ? null : articles.FirstOrDefault(a => (string)a["id"] == id);

        static JObject ArticleJson(JObject a, string b)
        {
            var url = b + "/article/" + a["id"] + ".htm";
            return new JObject
            {
                ["id"] = a["id"], ["title"] = a["title"], ["content_type"] = a["content_type"], ["img_url"] = Expand((string)a["img_url"], b),
                ["zhaiyao"] = a["zhaiyao"], ["content_url"] = url, ["url"] = url, ["share_title"] = a["title"], ["share_url"] = url,
                ["share_summary"] = a["zhaiyao"], ["cat_id"] = a["cat_id"], ["add_time"] = a["add_time"],
            };
        }

        Reply ArticleList(JObject r, string b)
        {
            var cat = S(r, "cat_id");
            int page = Math.Max(1, I(r, 1, "page_index", "page"));
            int size = I(r, 10, "page_size");
            if (size <= 0) size = 10;
            var list = articles.Where(a => cat == null || (string)a["cat_id"] == cat).Skip((page - 1) * size).Take(size);
            return Ok(new JArray(list.Select(a => ArticleJson(a, b))));
        }

        Reply AdList(JObject r, string b)
        {
            var type = S(r, "adtype");
            var cat = S(r, "cat_id");
            int limit = I(r, 0, "limit");
            var list = ads.Where(a => (type == null || (string)a["adtype"] == type)
                && (cat == null || string.IsNullOrEmpty((string)a["cat_id"]) || (string)a["cat_id"] == cat));
            if (limit > 0) list = list.Take(limit);
            return Ok(new JArray(list.Select(a => new JObject
            {
                ["src"] = Expand((string)a["src"], b), ["text"] = a["text"], ["link"] = Expand((string)a["link"], b), ["type"] = a["type"],
                ["id"] = a["id"], ["height"] = a["height"], ["width"] = a["width"],
            })));
        }

        IEnumerable<JObject> AlbumOf(string id, string b) => albums.Where(p => (string)p["article_id"] == id).Select(p =>
        {
            var o = (JObject)p.DeepClone();
            o["img_url"] = Expand((string)o["img_url"], b);
            return o;
        });

        Reply AlbumList(JObject r, string b)
        {
            var a = FindArticle(S(r, "article_id", "id"));
            if (a == null) return Fail("文章不存在");
            return Ok(new JArray(AlbumOf((string)a["id"], b)));
        }

        Reply ArticleInfo(JObject r, string b)
        {
            var a = FindArticle(S(r, "article_id", "id"));
            if (a == null) return Fail("文章不存在");
            var img = Expand((string)a["img_url"], b);
            return Ok(new JObject
            {
                ["id"] = a["id"], ["title"] = a["title"], ["content"] = a["content"], ["source"] = a["source"], ["add_time"] = a["add_time"],
                ["url"] = b + "/article/" + a["id"] + ".htm", ["img_url"] = img, ["shareLink"] = "/article/" + a["id"] + ".htm",
                ["indexPic"] = img, ["focus_pics"] = new JArray(AlbumOf((string)a["id"], b).Select(p => new JObject { ["image"] = p["img_url"], ["alt"] = p["remark"] })),
            });
        }

        /// <summary>Album read reward: credits the NEWS_VIEW rule to the account (when one is named) and answers its points.</summary>
        Reply ArticleReward(JObject r, string b)
        {
            if (FindArticle(S(r, "ArticleId", "article_id")) == null) return Fail("文章不存在");
            var a = FindUser(r);
            if (a != null) ScoreEvent(new JObject { ["user_id"] = a.UserId, ["type"] = "NEWS_VIEW" }, b);
            return Ok(new JObject { ["remain_score"] = a?.Score ?? 0, ["remain_minute"] = a?.Minutes ?? 0 });
        }

        Reply Report(JObject r, string b)
        {
            return FindArticle(S(r, "ArticleId", "article_id")) == null ? Fail("文章不存在") : Ok();
        }

        // ---- GET pages ----
        public string ArticlePage(string id, string b)
        {
            lock (gate)
            {
                var a = FindArticle(id);
                if (a == null) return null;
                var title = WebUtility.HtmlEncode((string)a["title"]);
                var pics = string.Concat(AlbumOf(id, b).Select(p => "<p><img src=\"" + p["img_url"] + "\"/><br/>" + WebUtility.HtmlEncode((string)p["remark"]) + "</p>"));
                return ServerApp.Html((string)a["title"], "<h1>" + title + "</h1><p class=\"info\">" + WebUtility.HtmlEncode((string)a["source"])
                    + " " + a["add_time"] + "</p>" + a["content"] + pics);
            }
        }

        public string Page(string name, string b)
        {
            var body = (string)pages[name];
            return body == null ? null : ServerApp.Html(name, Expand(body, b));
        }
    }
}
