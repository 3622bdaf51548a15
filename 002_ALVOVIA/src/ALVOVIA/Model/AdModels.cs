/*
 * Ad slot names, plus the query and answer shapes for fetching ads. An adv_list_req names a slot
 * in adtype and can narrow the result by category and count. Each adv_list_resp is one ad with its
 * image source, text, link, type, id and size.
 */
namespace ALVOVIA.Model
{
	/// <summary>
	/// Ad slot names used as adtype values; app_start is null explicitly.
	/// </summary>
	public class ad_type
	{
		//// 启动页广告。
		public static string app_start = null;
        
		/// <summary>
		/// Like every slot below except channel_head, this has no initializer and so starts null,
		/// the same value app_start is given. None is readonly, so any code may reassign a slot
		/// name at run time.
		/// </summary>
		public static string success;
        
		//// 首页banner。
		public static string home_top;
        
		//// 首页插页。
		public static string home_fullpage;
        
		//// 首页列表。
		public static string home_content;
        
		//// 首页主要广告。
		public static string home_main;
        
		//// 频道顶部广告。
		public static string channel_head = "channel_head";
        
		//// 频道底部广告。
		public static string channel_foot;
        
		//// 底部导航广告。
		public static string nav_foot;
	}

	/// <summary>
	/// Ad list query. limit and cat_id narrow the result.
	/// </summary>
	public class adv_list_req
	{
		private string _account;
        
		private string _udid;
        
		/// <summary>
		/// When set from an ad_type field that is still null, this is posted as "adtype": null.
		/// </summary>
		private string _adtype;
        
		/// <summary>
		/// 0 asks for all.
		/// </summary>
		private int _limit;
        
		private string _cat_id;
        
		public string account
		{
			get { return _account; }
			set
			{ _account = value; }
		}
        
		public string udid
		{
			get { return _udid; }
			set
			{ _udid = value; }
		}
        
		public string adtype
		{
			get { return _adtype; }
			set
			{ _adtype = value; }
		}
        
		public int limit
		{
			get { return _limit; }
			set
			{ _limit = value; }
		}
        
		public string cat_id
		{
			get { return _cat_id; }
			set
			{ _cat_id = value; }
		}
	}

	/// <summary>
	/// One ad. height and width stay strings, so a caller needing pixel sizes must parse them, and
	/// a missing key leaves null.
	/// </summary>
	public class adv_list_resp
	{
		private string _src;
        
		private string _text;
        
		private string _link;
        
		/// <summary>
		/// Plain text; nothing here ties it to the ad_type slot names.
		/// </summary>
		private string _type;
        
		private string _id;
        
		private string _height;
        
		private string _width;
        
		public string src
		{
			get { return _src; }
			set
			{ _src = value; }
		}
        
		public string text
		{
			get { return _text; }
			set
			{ _text = value; }
		}
        
		public string link
		{
			get { return _link; }
			set
			{ _link = value; }
		}
        
		public string type
		{
			get { return _type; }
			set
			{ _type = value; }
		}
        
		public string id
		{
			get { return _id; }
			set
			{ _id = value; }
		}
        
		public string height
		{
			get { return _height; }
			set
			{ _height = value; }
		}
        
		public string width
		{
			get { return _width; }
			set
			{ _width = value; }
		}
	}

	public class shop_info_req
	{
		private string _account;
        
		private string _mac;
        
		public string account
		{
			set
			{}
		}
        
		public string mac
		{
			set
			{}
		}
	}

	public class shop_info_resp
	{
		private string _shop_id;
        
		private string _shop_name;
        
		private string _id;
        
		private string _link;
        
		public string shop_id
		{
			set
			{}
		}
        
		public string shop_name
		{
			set
			{}
		}
        
		public string id
		{
			set
			{}
		}
        
		public string link
		{
			set
			{}
		}
	}
}
