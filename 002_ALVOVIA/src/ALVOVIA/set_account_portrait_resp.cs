namespace ALVOVIA
{
	/// <summary>
	/// Response model carrying the URL of the stored portrait.
	/// </summary>
	public class set_account_portrait_resp
	{
		string m_path;

		public set_account_portrait_resp()
		{			
		}

	
		public string path	
		{ 
			get { return this.m_path; }
			set { this.m_path = value; }		
		}

	}
}
