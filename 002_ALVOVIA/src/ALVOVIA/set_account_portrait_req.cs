namespace ALVOVIA
{
	/// <summary>
	/// Request model for a new portrait: the JPEG bytes and the account they belong to.
	/// </summary>
	public class set_account_portrait_req
	{
		string m_account;
		string m_udid;
		string m_portrait;

		public set_account_portrait_req()
		{			
		}

		public byte[] account_portrait { get; set; }

		public string user_id { get; set; }

		public string login_token { get; set; }

		public string mobile { get; set; }

		public string password { get; set; }

		public string time_stamp { get; set; }

		public string account
		{ 
			set { this.m_account = value; }		
		}
		public string udid
		{ 
			set { this.m_udid = value; }		
		}
		public string portrait
		{ 
			set { this.m_portrait = value; }		
		}
		
	}
}
