/*
 * HTTP handler that adds one to the hits counter of the MT_Article row whose articleID matches the
 * id request value. It returns an empty text/plain response.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.Channel.news
{
    /// <summary>
    /// 新闻或者帮助中心点击次数更新类
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class news1 : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            UpdateTimes(context.Request["id"]);
        }

        /// <summary>
        /// A null or empty id skips the update. Otherwise the id is converted with
        /// Util.GetStringToInt32 before it is placed in the statement, and any database error is
        /// caught so the response stays empty.
        /// </summary>
        public void UpdateTimes(string _times)
        {
            if (!string.IsNullOrEmpty(_times))
            {
                try
                {
                    SqlHelper.ExecuteNonQuery("update MT_Article set   hits=hits+1  where articleID=" + Util.GetStringToInt32(_times));
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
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
