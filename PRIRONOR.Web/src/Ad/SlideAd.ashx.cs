/*
 * Answers every request with plain text produced by WebUtility.GetImagesNews(), and builds nothing
 * else itself.
 */
using System.Web;
using System.Web.Services;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.Ad
{
    /// <summary>
    /// SlideAd 的摘要说明
    /// </summary>
    /// 
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]

    public class SlideAd : System.Web.IHttpHandler
    {
        public void ProcessRequest(System.Web.HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            string returnStr = WebUtility.GetImagesNews();

            context.Response.Write(returnStr);
        }

        public bool IsReusable
        {
            get
            {
                // Returning false tells ASP.NET to create a new handler instance for each request
                // instead of pooling one.
                return false;
            }
        }

    }
}
