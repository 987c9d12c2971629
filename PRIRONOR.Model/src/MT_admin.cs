/*
 * Holds one administrator account behind plain get/set properties with no checks: login name,
 * stored password string, sex code, real name, last login address and time, and two flags.
 */
using System;
namespace PRIRONOR.Model
{
	/// <summary>
	/// 实体类MT_admin 。
	/// </summary>
	public class MT_admin
	{
		public MT_admin()
		{}

		/// <summary>
		/// Id-first form; each field is assigned in the same order as its parameter.
		/// </summary>
		public MT_admin(int iD, string username, string password, int sex, string realName, string lastLoginIP, DateTime lastLoginTime, bool isOnline, bool isManyUserLogin)
		{
			this._iD = iD;
			this._username = username;
			this._password = password;
			this._sex = sex;
			this._realName = realName;
			this._lastLoginIP = lastLoginIP;
			this._lastLoginTime = lastLoginTime;
			this._isOnline = isOnline;
			this._isManyUserLogin = isManyUserLogin;
		}

        /// <summary>
        /// Takes the same nine values in a different order: name, real name, sex and password, then
        /// the login data, with the id last. Real name and password are both strings, so swapping
        /// them at a call site still compiles. The first parameter's type, string here and int
        /// above, decides which overload runs.
        /// </summary>
        public MT_admin(string username, string realName, int sex, string password, string lastLoginIP, DateTime lastLoginTime, bool isOnline, bool isManyUserLogin,int id)
        {
            this._username = username;
            this._password = password;
            this._sex = sex;
            this._realName = realName;
            this._lastLoginIP = lastLoginIP;
            this._lastLoginTime = lastLoginTime;
            this._isOnline = isOnline;
            this._isManyUserLogin = isManyUserLogin;
            this._iD = id;
        }


		protected int _iD;
		protected string _username;
		protected string _password;
		protected int _sex;
		protected string _realName;
		protected string _lastLoginIP;
		/// <summary>
		/// An unset last login time reads as DateTime.MinValue, since a DateTime cannot be null.
		/// </summary>
		protected DateTime _lastLoginTime;
		protected bool _isOnline;
		protected bool _isManyUserLogin;


		public int ID
		{
			set{ _iD = value;}
			get{return _iD;}
		}
		public string username
		{
			set{ _username = value;}
			get{return _username;}
		}
		public string Password
		{
			set{ _password = value;}
			get{return _password;}
		}
		public int Sex
		{
			set{ _sex = value;}
			get{return _sex;}
		}
		public string realName
		{
			set{ _realName = value;}
			get{return _realName;}
		}
		public string lastLoginIP
		{
			set{ _lastLoginIP = value;}
			get{return _lastLoginIP;}
		}
		public DateTime lastLoginTime
		{
			set{ _lastLoginTime = value;}
			get{return _lastLoginTime;}
		}
		public bool IsOnline
		{
			set{ _isOnline = value;}
			get{return _isOnline;}
		}
		public bool IsManyUserLogin
		{
			set{ _isManyUserLogin = value;}
			get{return _isManyUserLogin;}
		}
	}
}
