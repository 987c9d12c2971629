/*
 * Holds one login log entry, with each private field declared just above its write-only setter,
 * and nothing here reads the fields back. Until set, strings are null, ID and Webconfig are 0, and
 * both times are DateTime.MinValue, the default for DateTime.
 */
namespace DalvoDor.Model
{
    public class MT_loginLog 
	{
		public MT_loginLog()
		{}

		private int _ID;
		public int ID 
		{
			set{ _ID=value;}
		}

		private string _userName;
		public string userName 
		{
			set{ _userName=value;}
		}

		private string _loginIP;
		public string loginIP 
		{
			set{ _loginIP=value;}
		}

		private System.DateTime _loginInTime;
		public System.DateTime loginInTime 
		{
			set{ _loginInTime=value;}
		}

		private System.DateTime _loginOutTime;
		public System.DateTime loginOutTime 
		{
			set{ _loginOutTime=value;}
		}


		private string _loginResult;
		public string loginResult 
		{
			set{ _loginResult=value;}
		}

		private string _tryPWD;
		public string tryPWD 
		{
			set{ _tryPWD=value;}
		}

		private string _operate;
		public string operate 
		{
			set{ _operate=value;}
		}

		private int _webconfig;
		public int Webconfig
		{
			set{ _webconfig=value;}
		}
	}
}
