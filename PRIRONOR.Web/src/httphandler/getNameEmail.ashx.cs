/*
 * HTTP handler that takes a posted val and writes the result of a FileAccessHelper registration
 * check: user names for type 0 and e-mail addresses for type 1. Requests without a referrer are
 * redirected to the site root. Posts missing val, par or type get the text "1". Before the check,
 * par is stored in a cookie through Util.SetCookie with 20 as its last argument.
 */
namespace PRIRONOR.Web.httphandler
{
    using PRIRONOR.TemplateAction;
    using System.Drawing.Imaging;
    using System.Web;
    using System.Web.Services;

    [WebService(Namespace="http://tempuri.org/"), WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    public class getNameEmail : IHttpHandler
    {
        /// <summary>
        /// Returning false means ASP.NET does not reuse an instance for another request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            if (context.Request.UrlReferrer != null)
            {
                // All three form fields must be non-empty; otherwise the response is "1".
                if (!(string.IsNullOrEmpty(context.Request.Form["val"]) || string.IsNullOrEmpty(context.Request.Form["par"]) || string.IsNullOrEmpty(context.Request.Form["type"])))
                {
                    Util.SetCookie("RVCEJLSFERE", context.Request.Form["par"], 20);
                    int intValue = 1;
                    string url = context.Request.UrlReferrer.ToString();
                    if (intValue > 0)
                    {
                        // The type is read through context.Request, which also searches the query
                        // string and cookies. A type other than "0" or "1" gets an empty response.
                        if (context.Request["type"] == "0")
                        {
                            // Characters other than letters, digits and underscore are stripped
                            // from val before the lookup.
                            context.Response.Write(FileAccessHelper.IsRegOfUserName(Util.ClearUnSafeString(context.Request["val"], "[^a-zA-Z0-9_]")));
                        }
                        else if (context.Request["type"] == "1")
                        {
                            // For e-mail, the allowed set also keeps '-', '@' and '.'.
                            context.Response.Write(FileAccessHelper.IsRegOfUserEmail(Util.ClearUnSafeString(context.Request["val"], @"[^a-zA-Z0-9_\-@\.]")));
                        }
                    }
                    else
                    {
                        context.Response.Write("1");
                    }
                }
                else
                {
                    context.Response.Write("1");
                }
            }
            else
            {
                context.Response.Redirect("/");
                context.Response.End();
            }
        }
    }
}
