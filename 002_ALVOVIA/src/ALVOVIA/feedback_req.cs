namespace ALVOVIA
{
	/// <summary>
	/// Feedback request model. All five values can only be set, and each starts as null.
	/// </summary>
	public class feedback_req
	{	
		string m_account;
		string m_udid;
		string m_model;
		string m_desc;
		string m_contact;

		public feedback_req()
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
		public string model
		{ 
			set { this.m_model = value; }		
		}
		public string desc
		{ 
			set { this.m_desc = value; }		
		}
		public string contact
		{ 
			set { this.m_contact = value; }		
		}
		
	}
}
