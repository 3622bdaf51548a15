/*
 * Declares request and response classes whose private fields are matched by same-named properties
 * that have only a setter. Each request starts with account and udid. route_token_req adds the
 * most: five strings for a URL, a gateway's address, port and id, and a mobile MAC.
 * set_connect_state_req adds a user name, a user IP and a type.
 */
namespace ALVOVIA.Model
{
	public class cmcc_passport_req
	{
		private string _account;
        
		private string _udid;
        
		/// <summary>
		/// The only non-string field in this file; every other value, gw_port included, is a
		/// string.
		/// </summary>
		private int _limit;
        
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
        
		public int limit
		{
			set
			{}
		}
	}

	public class cmcc_passport_resp
	{
		private string _username;
        
		private string _password;
        
		public string username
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

	public class route_token_req
	{
		private string _account;
        
		private string _udid;
        
		private string _url;
        
		private string _gw_address;
        
		private string _gw_port;
        
		private string _gw_id;
        
		private string _mobile_mac;
        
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
        
		public string url
		{
			set
			{}
		}
        
		public string gw_address
		{
			set
			{}
		}
        
		public string gw_port
		{
			set
			{}
		}
        
		public string gw_id
		{
			set
			{}
		}
        
		public string mobile_mac
		{
			set
			{}
		}
	}

	public class route_token_resp
	{
		private string _token;
        
		public string token
		{
			set
			{}
		}
	}

	public class set_connect_state_req
	{
		private string _account;
        
		private string _udid;
        
		private string _username;
        
		private string _user_ip;
        
		private string _type;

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
        
		public string username
		{
			set
			{}
		}
        
		public string user_ip
		{
			set
			{}
		}
        
		public string type
		{
			set
			{}
		}
	}

	public class set_connect_state_resp
	{}
}
