using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ModernHttpClient;
using Newtonsoft.Json;

namespace ALVOVIA.WebApi
{
    /// <summary>
    /// Generic envelope: a success flag and message, plus data holding the total and list.
    /// </summary>
    public class AppResp<T>
	{
	    public bool success;
	    public string msg;
	    public AppData<T> data;
	}

	public class AppData<T>
	{
	    public int total;
	    /// <summary>
	    /// Either field may be null when the payload carries no matching value.
	    /// </summary>
	    public System.Collections.Generic.List<T> list;
	}

	public class PostResult
	{
		public string Result;
		public bool Success;
	}
    
	public class HttpClientHelper
	{
		public static string DefaultUserAgent
		{
			get { return DeviceUtil.UserAgent; }
		}

		/// <summary>
		/// Posts a request model as JSON to the server's X (for X_req) and returns its one answer;
		/// a failed exchange answers result 0 with the HTTP error and StatusCode 0 when nothing came back.
		/// </summary>
		public static async Task<ApiAnswer<T>> PostAsync<T>(string name, object req)
		{
			NetworkIndicator.EnterActivity();
			try
			{
				using (var client = new HttpClient(new NativeMessageHandler()))
				{
					client.DefaultRequestHeaders.UserAgent.ParseAdd("ALVOVIA-iOS");
					var content = new StringContent(JsonConvert.SerializeObject(req), Encoding.UTF8, "application/json");
					var resp = await client.PostAsync(ApiGlobal.ServiceApiUrli + "/" + name, content).ConfigureAwait(false);
					var text = await resp.Content.ReadAsStringAsync().ConfigureAwait(false);
					var answer = resp.IsSuccessStatusCode ? JsonConvert.DeserializeObject<ApiAnswer<T>>(text)
						: new ApiAnswer<T> { result = 0, Desc = ALVOVIA.ErrorCode.HttpClientOperError.Message };
					answer.StatusCode = resp.StatusCode;
					return answer;
				}
			}
			catch (Exception e)
			{
				return new ApiAnswer<T> { result = 0, Desc = ALVOVIA.ErrorCode.HttpClientOperError.Message + ":" + e.Message };
			}
			finally
			{
				NetworkIndicator.LeaveActivity();
			}
		}

		/// <summary>
		/// Reads a page or file of the server; a path is taken relative to the server's root.
		/// </summary>
		public static async Task<string> GetStringAsync(string pathOrUrl)
		{
			using (var client = new HttpClient(new NativeMessageHandler()))
			{
				var url = pathOrUrl.StartsWith("http") ? pathOrUrl : ApiGlobal.WebRootUri + pathOrUrl;
				return await client.GetStringAsync(url).ConfigureAwait(false);
			}
		}
	}

	/// <summary>
	/// The server's one answer: result 1 is ok, Desc says why not, data carries the payload.
	/// </summary>
	public class ApiAnswer<T>
	{
		public int result;
		public string Desc;
		public T data;
		[JsonIgnore]
		public HttpStatusCode StatusCode;
	}
}
