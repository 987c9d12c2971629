/*
 * Holds one admin record in nine protected fields plus a private _webconfig. Two constructors fill
 * the nine fields from the same values in different parameter orders, and write-only properties
 * set them one at a time. With no getters, the values are visible only to this class and its
 * subclasses, through the protected fields.
 */
using System;

namespace DalvoDor.Model
{
	/// <summary>
	/// admin.
	/// </summary>
	public class MT_admin
	{
        protected int _iD;
        protected string _username;
        protected string _password;
        protected int _sex;
        protected string _realName;
        protected string _lastLoginIP;
        protected DateTime _lastLoginTime;
        protected bool _isOnline;
        protected bool _isManyUserLogin;
        private int _webconfig;

        public MT_admin()
		{}
        #region Model
        /// <summary>
        /// Takes iD first. Overload resolution tells it apart from the other constructor by the
        /// types of the leading parameters: int, string, string here against string, string, int
        /// there.
        /// </summary>
        public MT_admin(
        int iD,
        string username,
        string password,
        int sex,
        string realName,
        string lastLoginIP,
        DateTime lastLoginTime,
        bool isOnline,
        bool isManyUserLogin
        )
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
        /// Takes the same nine values with iD last. For example, new MT_admin("name", "real", 1,
        /// "pw", ip, time, false, false, 5) sets _iD to 5 and _sex to 1. Neither constructor sets
        /// _webconfig, which stays 0 until Webconfig is assigned.
        /// </summary>
        public MT_admin(
        string username,
        string realName,
        int sex,
        string password,
        string lastLoginIP,
        DateTime lastLoginTime,
        bool isOnline,
        bool isManyUserLogin,
        int iD
            )
        {
            this._username = username;
            this._password = password;
            this._sex = sex;
            this._realName = realName;
            this._lastLoginIP = lastLoginIP;
            this._lastLoginTime = lastLoginTime;
            this._isOnline = isOnline;
            this._isManyUserLogin = isManyUserLogin;
            this._iD = iD;
        }

        public int ID
        {
            set { this._iD = value; }
        }

        public string username
        {
            set { this._username = value; }
        }

        public string Password
        {
            set { this._password = value; }
        }

        public int Sex
        {
            set { this._sex = value; }
        }

        public string realName
        {
            set { this._realName = value; }
        }
  
        public string lastLoginIP
        {
            set { this._lastLoginIP = value; }
        }

        public DateTime lastLoginTime
        {
            set { this._lastLoginTime = value; }
        }

        public bool IsOnline
        {
            set { this._isOnline = value; }
        }

        public bool IsManyUserLogin
        {
            set { this._isManyUserLogin = value; }
        }
        public int Webconfig
        {
            set { this._webconfig = value; }
        }
        #endregion
    }
}
