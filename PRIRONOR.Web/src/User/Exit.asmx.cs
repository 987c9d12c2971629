/*
 * Handles a request by calling Cookie.delCookie(0), then redirecting to /User/Login.html and
 * passing the referring page in a url parameter.
 */
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using PRIRONOR.BLL;


namespace PRIRONOR.Web.User
{
    /// <summary>
    /// Exit 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Exit : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            Cookie.delCookie(0);
            System.Uri referrer = context.Request.UrlReferrer;
            // With no Referer the target is the bare login page; a referrer of /a/b?x=1 becomes
            // ?url=%2fa%2fb%3fx%3d1.
            context.Response.Redirect("/User/Login.html" + (referrer != null ? "?url=" + HttpUtility.UrlEncode(referrer.PathAndQuery) : ""));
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
