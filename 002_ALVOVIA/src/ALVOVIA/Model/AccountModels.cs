/*
 * Data shapes for editing an account. Every request keeps its values in private fields exposed
 * through get/set properties. Json.NET, which HttpClientHelper.PostAsync uses to send a model,
 * therefore writes one JSON key per property and includes unset ones as null. Three response types
 * are empty, and set_password_resp holds only an error member, so as the T of ApiAnswer<T> they
 * add nothing or one member beside its result and Desc.
 */
namespace ALVOVIA.Model
{
	/// <summary>
	/// Request body for updating account details, keyed by account and udid.
	/// </summary>
	public class set_account_info_req
	{
		/// <summary>
		/// Starts null, so a request posted without setting it sends "account": null rather than
		/// leaving the key out.
		/// </summary>
		private string _account;
        
		private string _udid;
        
		private string _nickname;
        
		private string _sex;
        
		private string _password;
        
		private string _properties;
        
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
        
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
        
		public string nickname
		{
			get { return _nickname; }
			set { _nickname = value; }
		}
        
		public string sex
		{
			get { return _sex; }
			set { _sex = value; }
		}
        
		public string password
		{
			get { return _password; }
			set { _password = value; }
		}
        
		public string properties
		{
			get { return _properties; }
			set { _properties = value; }
		}
	}

	public class set_nickname_req
	{
		/// <summary>
		/// An auto-property, unlike the members below, yet Json.NET treats both kinds the same and
		/// writes it under the name login_token.
		/// </summary>
		public string login_token { get; set; }

		private string _account;
        
		private string _udid;
        
		private string _nickname;
        
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
        
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
        
		public string nickname
		{
			get { return _nickname; }
			set { _nickname = value; }
		}
	}

	/// <summary>
	/// No members, so any fields in a payload deserialized into it are dropped without error.
	/// </summary>
	public class set_nickname_resp
	{}

	/// <summary>
	/// Carries account, udid, the verify code sent to the account's mobile and the new password.
	/// </summary>
	public class set_password_req
	{
		public string verify_code { get; set; }

		private string _account;
        
		private string _udid;
        
		private string _password;
        
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
        
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
        
		public string password
		{
			get { return _password; }
			set { _password = value; }
		}
	}

	public class set_password_resp
	{
		/// <summary>
		/// The only member; filled from a JSON key named error, and left null when the payload
		/// lacks that key.
		/// </summary>
		public ALVOVIA.BLL.OpResult error { get; set; }
	}

	/// <summary>
	/// Carries the same six strings as set_account_info_req, field for field.
	/// </summary>
	public class set_portrait_req
	{
		private string _account;
        
		private string _udid;
        
		private string _nickname;
        
		private string _sex;
        
		private string _password;
        
		private string _properties;
        
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
        
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
        
		public string nickname
		{
			get { return _nickname; }
			set { _nickname = value; }
		}
        
		public string sex
		{
			get { return _sex; }
			set { _sex = value; }
		}
        
		public string password
		{
			get { return _password; }
			set { _password = value; }
		}
        
		public string properties
		{
			get { return _properties; }
			set { _properties = value; }
		}
	}

	public class set_portrait_resp
	{}

	public class set_sex_req
	{
		/// <summary>
		/// As in set_nickname_req, the token sits beside account and udid and is sent as its own
		/// key.
		/// </summary>
		public string login_token { get; set; }

		private string _account;
        
		private string _udid;
        
		private string _sex;
        
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
        
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
        
		public string sex
		{
			get { return _sex; }
			set { _sex = value; }
		}
	}

	public class set_sex_resp
	{}


}
