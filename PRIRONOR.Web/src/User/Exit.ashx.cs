/*
 * Logs a user out by clearing the login cookies and redirecting to the login page under the
 * application's webInstallDir path.
 */
using System.Web;
using System.Web.Services;
using PRIRONOR.BLL;

namespace PRIRONOR.Web.User
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Exit : IHttpHandler
    {
        //删除cookies,退出
        public void ProcessRequest (HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Cookie.delCookie(0);
            PRIRONOR.TemplateAction.Util.ClearCookie("userid");
            PRIRONOR.TemplateAction.Util.ClearCookie("username");
            context.Response.Redirect(context.Application["webInstallDir"].ToString() + "User/Login.aspx");
        }

        /// <summary>
        /// Returning false means ASP.NET creates a new handler instance for each request.
        /// </summary>
        public bool IsReusable {
            get {
                return false;
            }
        }
    }
}
