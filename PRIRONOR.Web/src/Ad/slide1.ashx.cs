/*
 * Returns, as plain text, the markup that WebUtility.GetImagesNews builds for the adid request
 * value, but only when Util.GetStringToInt32 turns adid into a number above zero; otherwise the
 * body stays empty.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.Ad
{
    /// <summary>
    /// 首页大广告轮换
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class SlideAd : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
                if (!string.IsNullOrEmpty(context.Request["adid"]) && Util.GetStringToInt32(context.Request["adid"]) > 0)
                {
                    context.Response.Write(WebUtility.GetImagesNews(Util.GetStringToInt32(context.Request["adid"])));
                }
                context.Response.Write("");
        }
        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request instead of
        /// reusing one.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
