namespace ALVOVIA.Model
{
	/// <summary>
	/// Request for all article categories. Only account and udid are sent.
	/// </summary>
	public class all_article_cat_req
	{
		private string _account;
        
		private string _udid;
        
		public string account
		{
			set
			{}
		}
        
		public string udid
		{
			set
			{}
		}
	}

	/// <summary>
	/// One category. cat_sort is an int ordering key, and it stays 0 because the setter ignores
	/// assignments.
	/// </summary>
	public class all_article_cat_resp
	{
		private string _cat_id;
        
		private string _cat_title;
        
		private int _cat_sort;
        
		public string cat_id
		{
			set
			{}
		}
        
		public string cat_title
		{
			set
			{}
		}
        
		public int cat_sort
		{
			set
			{}
		}
	}

	/// <summary>
	/// Asks for the album images of a single article identified by article_id.
	/// </summary>
	public class article_album_list_req
	{
		private string _account;
        
		private string _udid;
        
		private string _article_id;
        
		public string account
		{
			set
			{}
		}
        
		public string udid
		{
			set
			{}
		}
        
		public string article_id
		{
			set
			{}
		}
	}

	/// <summary>
	/// One album entry. add_time is a string, so any date handling needs parsing.
	/// </summary>
	public class article_album_list_resp
	{
		private string _id;
        
		private string _article_id;
        
		private string _img_url;
        
		private string _remark;
        
		private string _title;
        
		private string _source;
        
		private string _add_time;
        
		public string id
		{
			set
			{}
		}
        
		public string article_id
		{
			set
			{}
		}
        
		public string img_url
		{
			set
			{}
		}
        
		public string remark
		{
			set
			{}
		}
        
		public string title
		{
			set
			{}
		}
        
		public string source
		{
			set
			{}
		}
        
		public string add_time
		{
			set
			{}
		}
	}

	/// <summary>
	/// Paged article query. page_index and page_size both remain 0 because their setters never
	/// store a value.
	/// </summary>
	public class article_list_req
	{
		private string _account;
        
		private string _udid;
        
		private string _cat_id;
        
		private int _page_index;
        
		private int _page_size;
        
		public string account
		{
			set
			{}
		}
        
		public string udid
		{
			set
			{}
		}
        
		public string cat_id
		{
			set
			{}
		}
        
		public int page_index
		{
			set
			{}
		}
        
		public int page_size
		{
			set
			{}
		}
	}

	/// <summary>
	/// One article summary. img_url and content_url are strings with no format checking here.
	/// </summary>
	public class article_list_resp
	{
		private string _id;
        
		private string _title;
        
		private string _content_type;
        
		private string _img_url;
        
		private string _zhaiyao;
        
		private string _content_url;
        
		public string id
		{
			set
			{}
		}
        
		public string title
		{
			set
			{}
		}
        
		public string content_type
		{
			set
			{}
		}
        
		public string img_url
		{
			set
			{}
		}
        
		public string zhaiyao
		{
			set
			{}
		}
        
		public string content_url
		{
			set
			{}
		}
	}

	/// <summary>
	/// sel_catid_list is one string, and this class defines no separator for the ids.
	/// </summary>
	public class my_article_cat_req
	{
		private string _account;
        
		private string _udid;
        
		private string _sel_catid_list;
        
		public string account
		{
			set
			{}
		}
        
		public string udid
		{
			set
			{}
		}
        
		public string sel_catid_list
		{
			set
			{}
		}
	}

	/// <summary>
	/// Has no members, so any reply payload has nowhere to land.
	/// </summary>
	public class my_article_cat_resp
	{}
}
