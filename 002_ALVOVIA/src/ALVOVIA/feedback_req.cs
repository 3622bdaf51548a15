/*
 * Request model of six string properties: os is an auto-property, and the other five each wrap a
 * private field. Values are stored as assigned with no checks or trimming, so null or empty values
 * pass straight through.
 */
namespace ALVOVIA
{
	/// <summary>
	/// Feedback request model. Each value starts as null.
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

		public string os { get; set; }
		public string account
		{ 
			get { return this.m_account; } set { this.m_account = value; }		
		}
		public string udid
		{ 
			get { return this.m_udid; } set { this.m_udid = value; }		
		}
		public string model
		{ 
			get { return this.m_model; } set { this.m_model = value; }		
		}
		public string desc
		{ 
			get { return this.m_desc; } set { this.m_desc = value; }		
		}
		public string contact
		{ 
			get { return this.m_contact; } set { this.m_contact = value; }		
		}
		
	}
}
