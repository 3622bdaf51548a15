using System.Collections.Generic;

namespace ALVOVIA.Model
{
	/// <summary>
	/// The server's verdict on an account call: result 1 is ok, Desc says why not.
	/// </summary>
	public class login_resp
	{
		public int result { get; set; }

		public string Desc { get; set; }
	}

	/// <summary>
	/// The account of this device as the server answers it and the app keeps it.
	/// </summary>
	public class account_strStruct
	{
		public string user_id { get; set; }

		public string login_token { get; set; }

		public string mobile { get; set; }

		public string password { get; set; }

		public string account_name { get; set; }

		public string account_sex { get; set; }

		public string account_portrait { get; set; }

		public string account_score { get; set; }

		public string guid { get; set; }
	}

	public class reset_password_req
	{
		public string user_id { get; set; }

		public string login_token { get; set; }

		public string mobile { get; set; }

		public string new_password { get; set; }

		public string verify_code { get; set; }

		public string time_stamp { get; set; }
	}

	public enum ResultType
	{
		Fail = 0,
		OK = 1,
		NotExist = 2
	}

	public static class Result_Define
	{
		static readonly Dictionary<int, string> texts = new Dictionary<int, string>
		{
			{ (int)ResultType.Fail, "失败" },
			{ (int)ResultType.OK, "成功" },
			{ (int)ResultType.NotExist, "不存在" },
		};

		public static string GetResult(int code)
		{
			string text;
			return texts.TryGetValue(code, out text) ? text : "错误" + code;
		}
	}
}
