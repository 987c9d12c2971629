/*
 * An HTTP handler that writes an HTML snippet for the page header. Visitors with both the
 * "username" and "userid" cookies set get a member-center link and an exit link. Everyone else
 * gets login and free-registration links. The request's "url" value is passed along as the login
 * return address.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Services;
using PRIRONOR.TemplateAction;
using PRIRONOR.Web.Old_App_Code;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;

namespace PRIRONOR.Web.httphandler
{
    /// <summary>
    /// tophttps 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class tophttps : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // A missing "url" parameter arrives as null and simply adds no query string.
            context.Response.Write(getusername(context.Request["url"]));
        }
        public string getusername(string urls)
        {
            string output = System.String.Empty;
            if (!string.IsNullOrEmpty(urls)) 
            {
                // UrlEncode makes the value safe to embed, e.g. "a b" becomes "?url=a+b".
                urls = "?url=" + HttpUtility.UrlEncode(urls);
            }
            output = "请<a href=\"/User/Login.html" + urls + "\">[登录]</a>，新用户？<a target='_blank' href=\"/User/Reg.html\">[免费注册]</a>"; 
            try
            {
                // Both cookies must be non-empty; one alone still counts as logged out.
                if (!string.IsNullOrEmpty(Util.GetCookie("username")) && !string.IsNullOrEmpty(Util.GetCookie("userid")))
                {
                    output = " ！进入<a  href=\"/User/Index.aspx\" style='color:red'>会员中心</a>&nbsp;&nbsp;<a href=\"/User/Index.aspx?Exit=1\">[退出]</a>";
                }
            }
            catch
            {
                // Matches the default text, so a failing cookie read falls back to the login
                // prompt.
                output = "请<a href=\"/User/Login.html" + urls + "\">[登录]</a>，新用户？<a target='_blank' href=\"/User/Reg.html\">[免费注册]</a>"; 
            }
            return output;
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
