/*
 * Calls the account endpoints through HttpClientHelper.PostAsync and reshapes each ApiAnswer into
 * what its callers read: ReqResult for the account screens, WebResult or OpResult for the web
 * layer, with a server result of 1 meaning success. Login and account refresh go through
 * LoginHelper.Keep, which writes the server's account into App.Instance.game_account and replaces
 * UserCenter.UserInfo. GetUserInfo, ModifyNickname and ModifySex read game_account, so it must be
 * set first; LogOut clears it. Those three block on the post's Result, while the remaining posts
 * are awaited.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ALVOVIA.BLL;
using ALVOVIA.Data.Simple;
using ALVOVIA.Model;

namespace ALVOVIA.WebApi
{
	/// <summary>
	/// One client call as the account screens read it: StatusCode is the HTTP status, Status 1 the server's ok,
	/// Result the payload (or the server's login_resp verdict), Result_Define and Desc the failure.
	/// </summary>
	public class ReqResult<T>
	{
		public int StatusCode;
		public int Status;
		public T Result;
		public int Result_Define;
		public string Desc;

		/// <summary>
		/// Status is -1 when the HTTP status is not OK, else 1 for server result 1 and 0 for any
		/// other; Result_Define holds the server result on OK and the HTTP code otherwise. Example:
		/// a 404 gives StatusCode 404, Status -1, Result_Define 404; a 200 with result 3 gives
		/// Status 0, Result_Define 3.
		/// </summary>
		internal static ReqResult<T> From<A>(ApiAnswer<A> answer, T result)
		{
			return new ReqResult<T>
			{
				StatusCode = (int)answer.StatusCode,
				Status = answer.StatusCode == HttpStatusCode.OK ? (answer.result == 1 ? 1 : 0) : -1,
				Result = result,
				Result_Define = answer.StatusCode == HttpStatusCode.OK ? answer.result : (int)answer.StatusCode,
				Desc = answer.Desc,
			};
		}
	}

	/// <summary>
	/// The answer as the web layer's callers read it: Data carries the payload, or error when the server said no.
	/// </summary>
	public class WebResult<T>
	{
		/// <summary>
		/// Shape sets this to the HTTP status only when the server result is 1, otherwise to
		/// BadRequest even if the HTTP answer was 200.
		/// </summary>
		public HttpStatusCode StatusCode;
		public T Data;
	}

	public static class TNetWork
	{
		public static async Task<ReqResult<send_verify_code_resp>> UserSendVerifyCodeMobile(send_verify_code_req req)
		{
			var answer = await HttpClientHelper.PostAsync<send_verify_code_resp>("send_verify_code", req);
			// A new response is used when no payload came back, so result and Desc can still be
			// written onto it.
			var resp = answer.data ?? new send_verify_code_resp();
			resp.result = answer.result;
			resp.Desc = answer.Desc;
			return ReqResult<send_verify_code_resp>.From(answer, resp);
		}

		public static async Task<ReqResult<T>> UserExist<T>(account_exist_req req) where T : account_exist_resp, new()
		{
			// The payload is not read; T carries only the server's verdict and Desc, which is why
			// T needs a parameterless constructor.
			var answer = await HttpClientHelper.PostAsync<object>("account_exist", req);
			return ReqResult<T>.From(answer, new T { result = answer.result, Desc = answer.Desc });
		}

		public static async Task<ReqResult<register_account_resp>> RegisterAccount(register_account_req req)
		{
			var answer = await HttpClientHelper.PostAsync<account_strStruct>("register_account", req);
			var resp = new register_account_resp { result = new login_resp { result = answer.result, Desc = answer.Desc } };
			return ReqResult<register_account_resp>.From(answer, resp);
		}
	}

	public static class TOpBLL
	{
		public static async Task<ReqResult<object>> ResetPassword(reset_password_req req)
		{
			var answer = await HttpClientHelper.PostAsync<object>("reset_password", req);
			return ReqResult<object>.From(answer, new login_resp { result = answer.result, Desc = answer.Desc });
		}

		public static async Task<ReqResult<object>> SetAccountPortrait(set_account_portrait_req req)
		{
			var answer = await HttpClientHelper.PostAsync<set_account_portrait_resp>("set_account_portrait", req);
			// Result is the portrait's path as a string, or null when the server sent no data.
			return ReqResult<object>.From(answer, answer.data == null ? null : answer.data.path);
		}
	}

	public static partial class UserCenter
	{
		/// <summary>
		/// The logged-in user as the settings screens read it; getLoginInfo.CurrentUser and LoginHelper's
		/// currentUser are this one.
		/// </summary>
		public static UserInfo UserInfo { get; set; }
	}

	public static partial class WebCommon
	{
		public static async Task<WebResult<send_verify_code_resp>> SendVerifyCodeAsync(send_verify_code_req req)
		{
			var answer = await HttpClientHelper.PostAsync<send_verify_code_resp>("send_verify_code", req);
			return Shape(answer, answer.data ?? new send_verify_code_resp());
		}

		public static async Task<WebResult<set_password_resp>> SetPasswordAsync(set_password_req req)
		{
			var answer = await HttpClientHelper.PostAsync<object>("set_password", req);
			// error stays null on success; otherwise it carries the server's Desc as msg.
			return Shape(answer, new set_password_resp { error = answer.result == 1 ? null : new OpResult { msg = answer.Desc } });
		}

		public static OpResult ModifyNickname(string nickname, UserInfo user)
		{
			// Needs App.Instance.game_account set for its login_token; .Result blocks the calling
			// thread until the post completes.
			var req = new set_nickname_req { account = user.Account, login_token = App.Instance.game_account.login_token, nickname = nickname };
			return Op(HttpClientHelper.PostAsync<object>("set_nickname", req).Result);
		}

		public static OpResult ModifySex(string sex, UserInfo user)
		{
			var req = new set_sex_req { account = user.Account, login_token = App.Instance.game_account.login_token, sex = sex };
			return Op(HttpClientHelper.PostAsync<object>("set_sex", req).Result);
		}

		static OpResult Op<T>(ApiAnswer<T> answer)
		{
			return new OpResult { success = answer.result == 1, msg = answer.Desc };
		}

		static WebResult<T> Shape<A, T>(ApiAnswer<A> answer, T data)
		{
			return new WebResult<T> { StatusCode = answer.result == 1 ? answer.StatusCode : HttpStatusCode.BadRequest, Data = data };
		}
	}

	public static class UBLL
	{
		/// <summary>
		/// Re-reads the logged-in account from the server into the app's account and returns it as UserInfo.
		/// </summary>
		public static UserInfo GetUserInfo()
		{
			var account = App.Instance.game_account;
			var answer = HttpClientHelper.PostAsync<account_strStruct>("account_info",
				new account_info_req { account = account.mobile }).Result;
			if (answer.result == 1)
			{
				// The server's account is kept with the password already held here, updating the
				// in-memory account and user.
				LoginHelper.Keep(answer.data, account.password);
			}
			// On failure this is whatever user was set before, possibly null.
			return UserCenter.UserInfo;
		}

		public static void SavePassword(string password)
		{
			var config = new AccountConfig();
			config.SaveAccount(config.ReadAccountAccount(), password);
		}

		public static Task LogOut()
		{
			// Returns an already completed task because the work is done synchronously.
			getLoginInfo.Logout();
			App.Instance.game_account = null;
			return Task.CompletedTask;
		}
	}
}

namespace ALVOVIA
{
	using ALVOVIA.WebApi;

	public class LoginHelper
	{
		static readonly LoginHelper instance = new LoginHelper();
		public static LoginHelper Instance { get { return instance; } }

		public UserInfo currentUser
		{
			get { return UserCenter.UserInfo; }
			set { UserCenter.UserInfo = value; }
		}

		/// <summary>
		/// As async void this cannot be awaited and its verdict is dropped; LoginAsync returns it.
		/// </summary>
		public async void Login(string account, string password, string identity)
		{
			await LoginAsync(account, password);
		}

		/// <summary>
		/// Logs in with mobile and password; on success the server's account becomes the app's account.
		/// </summary>
		public async Task<ReqResult<object>> LoginAsync(string mobile, string password)
		{
			var answer = await HttpClientHelper.PostAsync<account_strStruct>("login_by_password",
				new login_by_password_req { account = mobile, password = password });
			if (answer.result == 1)
			{
				// Account and user are filled in before LoginStatus turns Logined, so anything
				// reading Logined finds them set.
				Keep(answer.data, password);
				getLoginInfo.LoginStatus = LoginStatusEnum.Logined;
			}
			else
			{
				getLoginInfo.LoginStatus = LoginStatusEnum.NotLogin;
			}
			return ReqResult<object>.From(answer, new login_resp { result = answer.result, Desc = answer.Desc });
		}

		/// <summary>
		/// Copies the server's account into the app's account (the same object AppSettings keeps) and the user.
		/// </summary>
		internal static void Keep(account_strStruct server, string password)
		{
			// The existing account object is updated in place, so every holder of it sees the new
			// values; one is created only when none exists.
			var account = App.Instance.game_account ?? (App.Instance.game_account = new account_strStruct());
			account.user_id = server.user_id;
			account.login_token = server.login_token;
			account.mobile = server.mobile;
			account.password = password;
			account.account_name = server.account_name;
			account.account_sex = server.account_sex;
			account.account_portrait = server.account_portrait;
			account.account_score = server.account_score;
			account.guid = server.guid;
			// int.Parse throws on a non-numeric user_id, after the account fields above were
			// already written. account_sex "1" gives the first label; any other value, null
			// included, gives the second.
			UserCenter.UserInfo = new UserInfo
			{
				Id = int.Parse(server.user_id),
				Account = server.mobile,
				Password = password,
				Nickname = server.account_name,
				Sex = server.account_sex == "1" ? "男" : "女",
				Portrait = server.account_portrait,
				Guid = server.guid,
			};
		}
	}

	/// <summary>
	/// Score tasks of the logged-in user.
	/// </summary>
	public class TaskBiz
	{
		public async void TaskSign()
		{
			var account = App.Instance.game_account;
			// Without an account nothing is posted; the server's answer is not read.
			if (account != null)
			{
				await HttpClientHelper.PostAsync<object>("score_event",
					new Model.score_event_req { account = account.mobile, type = Common.ScoreEventType.SIGN_IN.ToString() });
			}
		}
	}
}
