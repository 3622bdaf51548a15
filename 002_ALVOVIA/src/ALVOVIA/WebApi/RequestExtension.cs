using System;
using System.Threading.Tasks;
using ALVOVIA.WebApi;

namespace ALVOVIA
{
	/// <summary>
	/// req.Request&lt;T&gt;(): sends a request model to the server call named after its type (X_req goes to X).
	/// </summary>
	public static class RequestExtension
	{
		static string CallName(object req)
		{
			var name = req.GetType().Name;
			return name.EndsWith("_req") ? name.Substring(0, name.Length - 4) : name;
		}

		public static Task<ApiAnswer<T>> Request<T>(this object req)
		{
			return HttpClientHelper.PostAsync<T>(CallName(req), req);
		}

		public static async void Request<T>(this object req, Action<T> onData)
		{
			var answer = await HttpClientHelper.PostAsync<T>(CallName(req), req);
			if (answer.result == 1)
			{
				onData(answer.data);
			}
		}
	}
}
