/*
 * Stores a user name and a user ID as two URL-encoded values, username and userid, in one browser
 * cookie, reads them back, and expires the cookie. The public static methods turn a type number
 * into a cookie name through GetName and then call the private instance helpers of the same name;
 * the instances hold no state. Writes and deletes go to the current response, and reads come from
 * the current request.
 */
using System;
using System.Web;

namespace PRIRONOR.BLL
{
	/// <summary>
	/// L.Cookie 的摘要说明。
	/// </summary>
	public class Cookie
	{
		/// <summary> 
		/// 将值写到客户端的COOKIES 中
		/// </summary>
		/// <param name="strName">Cookie名字</param>
		/// <param name="name">用户名</param>
		/// <param name="id">ID号</param>
		/// <param name="strDay">Cookie保存时间（天）</param>
		/// <returns>成功返回true,失败返回false</returns>
		private bool setCookie(string strName,string name,string id,int strDay)
		{
			// Any exception, such as there being no current HttpContext, is caught and reported as
			// false.
			try
			{
				// Encoding keeps characters such as ; or = from breaking the cookie's key=value
				// format, and getCookie decodes them again.
				string Username = HttpUtility.UrlEncode(name);
				string Userid = HttpUtility.UrlEncode(id);

				HttpCookie myCookie = new HttpCookie(strName);
				// Expiry is counted from the server's local clock, strDay days ahead.
				myCookie.Expires = DateTime.Now.AddDays(strDay);//Cookie有效期
				myCookie.Values.Add("username",Username);
				myCookie.Values.Add("userid",Userid);
  
				HttpContext.Current.Response.Cookies.Add(myCookie);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 获取Cookie值
		/// </summary>
		/// <param name="strName">Cookie名称</param>
		/// <param name="strValue">Cookie对应名称</param>
		/// <returns></returns>
		private string getCookie(string strName,string strValue)
		{
			// Only cookies that the browser sent with this request are seen here.
			HttpCookie myCookie = HttpContext.Current.Request.Cookies[strName];   
			//如果客户端有MyCookie登录过，那么此时MyCookie 不为空
			if (myCookie != null)
			{	
				//返回指定键对应的值，没有则返回 null
				return HttpUtility.UrlDecode(myCookie.Values[strValue]);//读取
			} 
			else 
			{
				return null;
			}
		}

		/// <summary>
		/// 清除Cookies值
		/// </summary>
		/// <param name="strName">Cookie名称</param>
		/// <returns>成功返回true,反之false</returns>
		private bool delCookie(string strName)
		{
			try
			{
				//传入Cookie名称
				HttpCookie myCookie = new HttpCookie(strName);
				// Deleting means sending an empty cookie of the same name whose expiry is already
				// past, so the browser drops it.
				myCookie.Expires = DateTime.Now.AddDays(-1);
				HttpContext.Current.Response.Cookies.Add(myCookie);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary> 
		/// 根据类别通过switch语句设置不同的cookie逇名字，做一定修改~~~type=0 表示 PersonCookie,type=1 表示 OteherCookie
		/// </summary> 
		/// <param name="dateType">Cookie类型 type=0 表示 PersonCookie,type=1 表示 OteherCookie</param>
		/// <returns></returns> 
		private string GetName(int dateType) 
		{
			string strName = string.Empty;//default;
			// Only 0 maps to Person; 1 and every other value, for example 5 or -1, map to Other.
			switch(dateType)
			{
				case 0:
					strName="Person";
					break; 
				case 1:
					strName="Other";
					break; 
				default:
					strName="Other";
					break;
			}
			return strName;
		}

		/// <summary> 
		/// 向Cookie中写入信息
		/// </summary>
		/// <param name="dateType">dataType=0 或者 dataType=1 ，用来判断写入cookie类型</param>
		/// <param name="name">用户名</param>
		/// <param name="id">ID号</param>
		/// <returns>成功返回true,反之false</returns>
		public static bool setCookie(int dateType,string name,string id) 
		{
			// A throwaway instance is created only to reach the private helpers; the same pattern
			// is used in getCookie and delCookie.
			Cookie cookie = new Cookie();
			string strDataType = cookie.GetName(dateType);
			int strDays = 1; //定义cookie有效时间为一天
			return cookie.setCookie(strDataType,name,id,strDays);
 
		}

		/// <summary>
		/// Cookie中信息的获取,将userName，ID 设置为 public static string,以便外部调用
		/// </summary>
		/// <param name="dataType">Cookie类型 type=0 表示 PersonCookie,type=1 表示 OteherCookie</param>
		/// <param name="strValue">Cookie信息：username,userid</param>
		/// <returns>成功返回信息，失败返回null</returns>
		public static string getCookie(int dataType,string strValue) 
		{
			Cookie cookie=new Cookie();
			string strDataType = cookie.GetName(dataType);
			return cookie.getCookie(strDataType , strValue);
		}
		
		/// <summary>
		/// 删除指定Cookie信息
		/// </summary>
		/// <param name="dataType">Cookie类型 type=0 表示 PersonCookie,type=1 表示 OteherCookie</param>
		/// <returns>成功返回true,反之false</returns>
		public static bool delCookie(int dataType) 
		{
			Cookie cookie = new Cookie();
			string strDataType = cookie.GetName(dataType);
			return cookie.delCookie(strDataType);
		}
	}

}
