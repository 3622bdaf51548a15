/*
 * Shapes for article categories, an article's picture album and paged article lists.
 * all_article_cat_resp is the one type with shared state: two pairs of properties read and write
 * the same fields, so one category object also serves a second naming of the same data.
 * article_list_resp adds share fields and a from_type marker beside the display fields, and no
 * member links one to another.
 */
namespace ALVOVIA.Model
{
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
	/// One category. cat_sort is an int ordering key; column_id, name and is_select are the same
	/// category as kept on this phone.
	/// </summary>
	public class all_article_cat_resp
	{
		/// <summary>
		/// Backs both cat_id and column_id, so a write through either changes what both return.
		/// </summary>
		private string _cat_id;
        
		private string _cat_title;
        
		private int _cat_sort;
        
		public string cat_id
		{
			get { return _cat_id; }
			set
			{ _cat_id = value; }
		}
        
		public string cat_title
		{
			get { return _cat_title; }
			set
			{ _cat_title = value; }
		}
        
		public int cat_sort
		{
			get { return _cat_sort; }
			set
			{ _cat_sort = value; }
		}

		/// <summary>
		/// Alias of cat_id over _cat_id. Json.NET writes both keys with one value, and when reading
		/// {"cat_id":"5","column_id":"7"} the later key wins, leaving both at 7.
		/// </summary>
		public string column_id
		{
			get { return _cat_id; }
			set { _cat_id = value; }
		}

		/// <summary>
		/// Alias of cat_title over _cat_title, with the same rule that the later key wins when both
		/// names arrive.
		/// </summary>
		public string name
		{
			get { return _cat_title; }
			set { _cat_title = value; }
		}

		/// <summary>
		/// Stored on its own, unlike the aliases. It is an int, so a payload without it yields 0.
		/// </summary>
		public int is_select { get; set; }
	}

	public class article_album_list_req
	{
		private string _account;
        
		private string _udid;
        
		private string _article_id;
        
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
        
		public string article_id
		{
			get { return _article_id; }
			set
			{ _article_id = value; }
		}
	}

	public class article_album_list_resp
	{
		private string _id;
        
		private string _article_id;
        
		private string _img_url;
        
		private string _remark;
        
		private string _title;
        
		private string _source;
        
		/// <summary>
		/// Kept as the server's text. No date parsing happens here, so the format is whatever
		/// arrives.
		/// </summary>
		private string _add_time;
        
		public string id
		{
			get { return _id; }
			set
			{ _id = value; }
		}
        
		public string article_id
		{
			get { return _article_id; }
			set
			{ _article_id = value; }
		}
        
		public string img_url
		{
			get { return _img_url; }
			set
			{ _img_url = value; }
		}
        
		public string remark
		{
			get { return _remark; }
			set
			{ _remark = value; }
		}
        
		public string title
		{
			get { return _title; }
			set
			{ _title = value; }
		}
        
		public string source
		{
			get { return _source; }
			set
			{ _source = value; }
		}
        
		public string add_time
		{
			get { return _add_time; }
			set
			{ _add_time = value; }
		}
	}

	/// <summary>
	/// Paged article query: page_index counts from 1, page_size articles a page.
	/// </summary>
	public class article_list_req
	{
		private string _account;
        
		private string _udid;
        
		private string _cat_id;
        
		/// <summary>
		/// An int that defaults to 0. Since pages count from 1, page_index 3 with page_size 20
		/// covers the 41st to 60th articles.
		/// </summary>
		private int _page_index;
        
		private int _page_size;
        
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
        
		public string cat_id
		{
			get { return _cat_id; }
			set
			{ _cat_id = value; }
		}
        
		public int page_index
		{
			get { return _page_index; }
			set
			{ _page_index = value; }
		}
        
		public int page_size
		{
			get { return _page_size; }
			set
			{ _page_size = value; }
		}
	}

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
			get { return _id; }
			set
			{ _id = value; }
		}
        
		public string title
		{
			get { return _title; }
			set
			{ _title = value; }
		}
        
		public string content_type
		{
			get { return _content_type; }
			set
			{ _content_type = value; }
		}
        
		public string img_url
		{
			get { return _img_url; }
			set
			{ _img_url = value; }
		}
        
		public string zhaiyao
		{
			get { return _zhaiyao; }
			set
			{ _zhaiyao = value; }
		}
        
		public string content_url
		{
			get { return _content_url; }
			set
			{ _content_url = value; }
		}

		/// <summary>
		/// Has its own storage, apart from content_url, so setting one never fills the other.
		/// </summary>
		public string url { get; set; }

		/// <summary>
		/// The share_ fields are independent auto-properties; share_title does not fall back to
		/// title.
		/// </summary>
		public string share_title { get; set; }

		public string share_summary { get; set; }

		public string share_url { get; set; }

		public string share_articleid { get; set; }

		/// <summary>
		/// Set on articles that came from the social pages; null for the news lists.
		/// </summary>
		public string from_type { get; set; }
	}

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
	/// No members, so any payload fields are dropped on deserialization.
	/// </summary>
	public class my_article_cat_resp
	{}
}
