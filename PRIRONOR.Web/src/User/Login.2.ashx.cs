/*
 * Handles a login post and answers in plain text. ProcessRequest reduces the user name, password
 * and verification code to letters, digits and underscores, hashes the password with MD5, and
 * checks the code against the ULVCode cookie before calling CheckUser. CheckUser runs the same
 * parameterized lookup twice, once without and once with the u_Flag=1 condition, to tell an
 * unapproved account apart from wrong credentials. On success it sets the username and userid
 * login cookies, updates the login date and count, and writes "1" as the whole body for the client
 * to detect.
 */
namespace PRIRONOR.Web.User
{
    using PRIRONOR.DBUtility;
    using PRIRONOR.TemplateAction;
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Web.Services;

    [WebService(Namespace="http://tempuri.org/"), WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    public class Login : IHttpHandler
    {
        public void CheckUser(string _uName, string _uPwd)
        {
            webconfigpage page = new webconfigpage();
            int num = 0;
            int num2 = 0;
            SqlParameter[] commandParameters = new SqlParameter[] { new SqlParameter("@u_Name", System.Data.SqlDbType.NVarChar, 30), new SqlParameter("@u_Pwd", System.Data.SqlDbType.NVarChar, 50) };
            commandParameters[0].Value = _uName;
            commandParameters[1].Value = _uPwd;
            // The first lookup ignores u_Flag, so num2 is nonzero for any account whose name and
            // hashed password match.
            string cmdText = "select top 1 u_ID from MT_User where u_Name=@u_Name and u_Pwd=@u_Pwd ";
            num2 = Util.GetStringToInt32(Convert.ToString(SqlHelper.ExecuteScalar(System.Data.CommandType.Text, cmdText, commandParameters)));
            // The same parameter array is reused here; this time only approved accounts (u_Flag=1)
            // can match, and num holds their ID.
            cmdText = "select top 1 u_ID from MT_User where u_Name=@u_Name and u_Pwd=@u_Pwd and u_Flag=1";
            num = Util.GetStringToInt32(Convert.ToString(SqlHelper.ExecuteScalar(System.Data.CommandType.Text, cmdText, commandParameters)));
            // There are three outcomes. A match that is not approved (num2 > 0, num 0) gets the
            // not-reviewed message. No match at all gets the wrong name or password message.
            // Otherwise num is the user ID that is stored in the cookie.
            if ((num2 > 0) && (num == 0))
            {
                HttpContext.Current.Response.Write("提示：登录失败,用户未审核");
            }
            else if (num2 == 0)
            {
                HttpContext.Current.Response.Write("提示：登录失败,用户名或密码错误");
            }
            else
            {
                Util.SetULoginCookie("username", _uName);
                Util.SetULoginCookie("userid", num.ToString());
                try
                {
                    // The "1" is written inside the try, after the update. An exception from the
                    // update skips it and is swallowed, while the cookies set above remain.
                    SqlHelper.ExecuteNonQuery("update MT_User set u_LoginDate='" + DateTime.Now.ToString() + "', u_LoginTimes=u_LoginTimes+1 where u_ID=" + num);
                    HttpContext.Current.Response.Write("1");
                }
                catch
                {
                }
            }
        }

        public string GetVCode()
        {
            return Util.GetCookie("ULVCode");
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string uName = Util.ClearUnSafeString(context.Request["UserName"], "[^0-9a-zA-Z_]");
            string str2 = FormsAuthentication.HashPasswordForStoringInConfigFile(Util.ClearUnSafeString(context.Request["Pwd"], "[^0-9a-zA-Z_]"), "md5");
            string str3 = Util.ClearUnSafeString(context.Request.Form["NS_Code_V"], "[^0-9a-zA-Z_]");
            // A missing or empty code gets the same verification-code error as a wrong one.
            if (!string.IsNullOrEmpty(str3))
            {
                // The comparison ignores case. A wrong code also sets the isshowcheckcode cookie
                // with 100 as its seconds argument, and CheckUser is not reached.
                if (string.Compare(this.GetVCode(), str3, true) != 0)
                {
                    Util.SetCookie_expiresSeconds("isshowcheckcode", "1", 100);
                    context.Response.Write("提示：登录失败,验证码错误");
                }
                else if (!(string.IsNullOrEmpty(uName) || string.IsNullOrEmpty(str2)))
                {
                    this.CheckUser(uName, str2);
                }
            }
            else
            {
                context.Response.Write("提示：登录失败,验证码错误");
            }
        }
    }
}
