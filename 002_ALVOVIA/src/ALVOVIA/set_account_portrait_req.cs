namespace ALVOVIA
{
	/// <summary>
	/// Request model whose three values can be set but not read back from outside.
	/// </summary>
	public class set_account_portrait_req
	{
		string m_account;
		string m_udid;
		string m_portrait;

		public set_account_portrait_req()
		{			
		}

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
