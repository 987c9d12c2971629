/*
 * HTTP handler that answers with plain text "1" when the "userid" cookie read through
 * Cookie.getCookie(0, ...) is non-empty, and "0" otherwise.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using PRIRONOR.BLL;

namespace PRIRONOR.Web.User
{
    /// <summary>
    /// 检查用户是否已登录
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class loginShow : IHttpHandler {

        public void ProcessRequest (HttpContext context) {
            context.Response.ContentType = "text/plain";
            context.Response.Write(checkShowType());
        }

        public string checkShowType() 
        {
            // The default "0" covers both a missing and an empty cookie value.
            string strback = "0";
            if(!string.IsNullOrEmpty(Cookie.getCookie(0,"userid")))
            {
                strback = "1";
            }
            return strback;
        }

        public bool IsReusable {
            get {
                // Not reusable, so ASP.NET creates a new handler instance for each request.
                return false;
            }
        }
    }
}
