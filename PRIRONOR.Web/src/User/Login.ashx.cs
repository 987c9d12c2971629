/*
 * Handles a form login post. ProcessRequest filters the name and password with replaceStr,
 * MD5-hashes the password and passes both to CheckUser. CheckUser looks up an approved account
 * (u_Flag=1) with a parameterized query. For a match it writes the login cookies and increments
 * the login date and count. Whatever the outcome, the request ends with a redirect to
 * User/Login.aspx under the application's webInstallDir.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using PRIRONOR.DBUtility;
using System.Web.Services;
using PRIRONOR.BLL;
namespace PRIRONOR.Web.User
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Login : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
 
            string _uName = WebUtility.replaceStr(context.Request["txtUserName"]);
            string _uPwd = WebUtility.replaceStr(context.Request["txtPwd"]);
            // The hash is taken before the emptiness test below. An empty password therefore still
            // yields a non-empty hash, and only the name check can keep CheckUser from running.
            _uPwd = FormsAuthentication.HashPasswordForStoringInConfigFile(_uPwd, "md5");
            if (!string.IsNullOrEmpty(_uName) && !string.IsNullOrEmpty(_uPwd))
            {
                CheckUser(_uName, _uPwd);
            }
  
        }

        public void CheckUser(string _uName, string _uPwd)
        {

            string uid = "";
            SqlParameter[] parm =     { 
                                         new SqlParameter("@u_Name",SqlDbType.NVarChar,20),
                                         new SqlParameter("@u_Pwd",SqlDbType.NVarChar,50)
                                  };
            parm[0].Value = _uName;
            parm[1].Value = _uPwd;
            string sqlstr = "select  top 1 u_ID from MT_User where u_Name=@u_Name and u_Pwd=@u_Pwd and u_Flag=1";
            SqlDataReader Rea = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sqlstr, parm);
            // Because of "top 1" the loop body runs at most once. With no match no cookie is
            // written, and the redirect still follows.
            while (Rea.Read())
            {
                uid = Rea["u_ID"].ToString();
                //写Cookie
                Cookie.setCookie(0, _uName, uid);
                // Login state is written twice: once through Cookie.setCookie, and once as
                // separate username and userid cookies given 24 * 60 = 1440 as their lifetime
                // argument.
                PRIRONOR.TemplateAction.Util.SetCookie("username", _uName, 24 * 60);
                PRIRONOR.TemplateAction.Util.SetCookie("userid", uid, 24 * 60);

                //写入登入时间及 次数
                try
                {
                    SqlParameter[] dateParm = { new SqlParameter("@u_LoginDate", DateTime.Now.ToString()) };
                    // Only the date travels as a parameter. The user ID comes from the database
                    // row and is parsed back to int before being concatenated.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_User set u_LoginDate=@u_LoginDate, u_LoginTimes=u_LoginTimes+1 where u_ID=" + int.Parse(uid), dateParm);
                }
                catch
                {
                }
            }
            Rea.Close();

            // The response is a redirect with no text body, so the caller sees the result only
            // through the cookies that were or were not set.
            HttpContext.Current.Response.Redirect(HttpContext.Current.Application["webInstallDir"].ToString() + "User/Login.aspx");

  
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
