/*
 * Carries one login attempt record as unchecked get/set properties: who tried, from which address,
 * the in and out times, the outcome, the tried password and the operation.
 */
using System;
namespace PRIRONOR.Model
{
	/// <summary>
	/// 实体类MT_loginLog 。
	/// </summary>
	public class MT_loginLog
	{
		private int _id;
		private string _username;
		private string _loginip;
		/// <summary>
		/// DateTime is a value type, so an unset login or logout time reads as DateTime.MinValue
		/// and a null test cannot detect it.
		/// </summary>
		private DateTime _loginintime;
		private DateTime _loginouttime;
		private string _loginresult;
		private string _trypwd;
		private string _operate;
		public MT_loginLog()
		{}
		#region Model
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string userName
		{
			set{ _username=value;}
			get{return _username;}
		}
		public string loginIP
		{
			set{ _loginip=value;}
			get{return _loginip;}
		}
		public DateTime loginInTime
		{
			set{ _loginintime=value;}
			get{return _loginintime;}
		}
		public DateTime loginOutTime
		{
			set{ _loginouttime=value;}
			get{return _loginouttime;}
		}
		public string loginResult
		{
			set{ _loginresult=value;}
			get{return _loginresult;}
		}
		public string tryPWD
		{
			set{ _trypwd=value;}
			get{return _trypwd;}
		}
		public string operate
		{
			set{ _operate=value;}
			get{return _operate;}
		}
		#endregion Model

	}
}
