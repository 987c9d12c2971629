/*
 * Returns the name from the "username" cookie followed by a space, as plain text. A name is
 * returned only when both the username and userid cookies are non-empty; otherwise the result is
 * an empty string.
 */
namespace PRIRONOR.Web.httphandler
{
    using PRIRONOR.DBUtility;
    using PRIRONOR.TemplateAction;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Services;

    [WebService(Namespace="http://tempuri.org/")]
    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    public class topName : IHttpHandler
    {
        public string getusername()
        {
            string str = string.Empty;
            string userName = string.Empty;
            try
            {
                // Both cookies must be present; having only a username cookie gives an empty
                // result.
                if (!string.IsNullOrEmpty(Util.GetCookie("username")) && !string.IsNullOrEmpty(Util.GetCookie("userid")))
                {
                    userName = Util.GetCookie("username") + " ";
                }
            }
            catch
            {
                userName = string.Empty;
            }
            return userName;
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write(this.getusername());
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
