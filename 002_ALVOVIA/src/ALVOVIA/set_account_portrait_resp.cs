namespace ALVOVIA
{
	/// <summary>
	/// Response model whose path can be set but not read back from outside.
	/// </summary>
	public class set_account_portrait_resp
	{
		string m_path;

		public set_account_portrait_resp()
		{			
		}

	
		public string path	
		{ 
			set { this.m_path = value; }		
		}

	}
}
