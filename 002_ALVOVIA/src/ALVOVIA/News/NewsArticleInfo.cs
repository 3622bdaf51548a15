using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ALVOVIA.Common;
using ALVOVIA.Model;

namespace ALVOVIA.Model
{
    public class format_article_info_req
    {
        public string channel { get; set; }
        public string article_id { get; set; }
        public string type { get; set; }
        public string uid { get; set; }
    }

    /// <summary>
    /// An article ready to show: its page (url), share link, index picture and album pictures.
    /// </summary>
    public class format_article_info_resp
    {
        public string id { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        public string source { get; set; }
        public string add_time { get; set; }
        public string url { get; set; }
        public string img_url { get; set; }
        public string shareLink { get; set; }
        public Uri indexPic { get; set; }
        public List<focus_pic> focus_pics { get; set; }
        public string article_storage { get; set; }
        public string article_ref { get; set; }

        /// <summary>
        /// Reads the article out of the server's answer.
        /// </summary>
        public static format_article_info_resp Execute(JToken data)
        {
            return data.ToObject<format_article_info_resp>();
        }
    }

    public class focus_pic
    {
        public string image { get; set; }
        public string alt { get; set; }
    }

    public class StatAddScore_Request
    {
        /// <summary>
        /// The page the points are for.
        /// </summary>
        public string url { get; set; }
    }
}

namespace ALVOVIA.WebApi
{
    /// <summary>
    /// An answer of AppWebRequest: code 1 is ok, msg the server's reason, data what the reader made of it.
    /// </summary>
    public class WebInfoResp<T>
    {
        public int code;
        public string msg;
        public T data;
    }

    public class StatAddScoreResult
    {
        public bool IsSuccess;
    }

    public static partial class AppWebRequest
    {
        /// <summary>
        /// Posts req to its call and hands the answer, read by execute, to callback on the main loop.
        /// </summary>
        public static async void GetWebInfo<T>(format_article_info_req req, Func<JToken, T> execute, Action<WebInfoResp<T>> callback)
        {
            var answer = await req.Request<JToken>();
            callback(new WebInfoResp<T>
            {
                code = answer.result,
                msg = answer.Desc,
                data = answer.result == 1 && answer.data != null ? execute(answer.data) : default(T)
            });
        }

        /// <summary>
        /// Records the score event of the logged-in user for that page; callback hears whether the server took it.
        /// </summary>
        public static async void StatAddScore(ScoreEventType type, StatAddScore_Request req, Action<StatAddScoreResult, Exception> callback)
        {
            var account = App.Instance.game_account;
            if (account == null || string.IsNullOrEmpty(account.mobile))
            {
                callback(new StatAddScoreResult(), null);
                return;
            }
            var answer = await HttpClientHelper.PostAsync<object>("score_event", new score_event_req { account = account.mobile, type = type.ToString() });
            callback(new StatAddScoreResult { IsSuccess = answer.result == 1 }, null);
        }
    }
}

namespace ALVOVIA.Common
{
    using ALVOVIA.WebApi;

    /// <summary>
    /// The logged-in user as the article pages read it: its id and points (kept in the app's account).
    /// </summary>
    public class AppUser
    {
        public string uid
        {
            get { return App.Instance.game_account == null ? null : App.Instance.game_account.user_id; }
        }

        public int score
        {
            get { int s; return App.Instance.game_account != null && int.TryParse(App.Instance.game_account.account_score, out s) ? s : 0; }
            set { if (App.Instance.game_account != null) App.Instance.game_account.account_score = value.ToString(); }
        }
    }

    public class UserHelper
    {
        public static readonly UserHelper Instance = new UserHelper();

        public readonly AppUser User = new AppUser();
    }

    /// <summary>
    /// The article font level: -25, 0, 25, 50, 75 or 100; null until chosen.
    /// </summary>
    public class FontStyleHeper
    {
        public static readonly FontStyleHeper Instance = new FontStyleHeper();

        public int? fontSizeAdjust;
    }

    public static class ScoreProcessHelper
    {
        /// <summary>
        /// Counts points just gained to the user.
        /// </summary>
        public static Task addscore(int score, ScoreEventType type)
        {
            UserHelper.Instance.User.score += score;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Takes the user's points from the server again.
        /// </summary>
        public static async Task SubmitScoreAsync()
        {
            var account = App.Instance.game_account;
            if (account == null || string.IsNullOrEmpty(account.mobile))
            {
                return;
            }
            var answer = await HttpClientHelper.PostAsync<score_info_resp>("score_info", new score_info_req { account = account.mobile });
            if (answer.result == 1 && answer.data != null)
            {
                UserHelper.Instance.User.score = answer.data.remain_score;
            }
        }
    }

    public static class AppConfigHelper
    {
        /// <summary>
        /// Where shared links point: the site's root, in front of an article's shareLink.
        /// </summary>
        public static string AppShareServerUrl
        {
            get { return ApiGlobal.WebRootUri; }
        }
    }
}
