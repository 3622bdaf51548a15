using System.Net.Http;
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
		/// <summary>
		/// Get-only and never assigned here, so the value stays null.
		/// </summary>
		public static string DefaultUserAgent
		{
			get;
		}
	}
}
