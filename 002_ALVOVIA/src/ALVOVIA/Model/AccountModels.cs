namespace ALVOVIA.Model
{
	/// <summary>
	/// Request body for updating account details, keyed by account and udid. Every setter has an
	/// empty body, so values assigned here never reach the private fields.
	/// </summary>
	public class set_account_info_req
	{
		private string _account;
        
		private string _udid;
        
		private string _nickname;
        
		private string _sex;
        
		private string _password;
        
		private string _properties;
        
		/// <summary>
		/// Setter only, with no getter, so a serializer reading public getters finds nothing to
		/// write from this property.
		/// </summary>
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
        
		public string nickname
		{
			set
			{}
		}
        
		public string sex
		{
			set
			{}
		}
        
		public string password
		{
			set
			{}
		}
        
		public string properties
		{
			set
			{}
		}
	}

	/// <summary>
	/// Carries account, udid and the new nickname. Its response type set_nickname_resp declares no
	/// members.
	/// </summary>
	public class set_nickname_req
	{
		private string _account;
        
		private string _udid;
        
		private string _nickname;
        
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
        
		public string nickname
		{
			set
			{}
		}
	}

	public class set_nickname_resp
	{}

	/// <summary>
	/// Carries account, udid and the new password. Assignments are discarded, like every setter in
	/// this file.
	/// </summary>
	public class set_password_req
	{
		private string _account;
        
		private string _udid;
        
		private string _password;
        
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
        
		public string password
		{
			set
			{}
		}
	}

	public class set_password_resp
	{}

	/// <summary>
	/// Declares the same six members as set_account_info_req, and nothing here holds image data.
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
			set
			{}
		}
        
		public string udid
		{
			set
			{}
		}
        
		public string nickname
		{
			set
			{}
		}
        
		public string sex
		{
			set
			{}
		}
        
		public string password
		{
			set
			{}
		}
        
		public string properties
		{
			set
			{}
		}
	}

	public class set_portrait_resp
	{}

	/// <summary>
	/// Carries account, udid and sex as a string, with no set of allowed values shown.
	/// </summary>
	public class set_sex_req
	{
		private string _account;
        
		private string _udid;
        
		private string _sex;
        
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
        
		public string sex
		{
			set
			{}
		}
	}

	public class set_sex_resp
	{}


}
