/*
 * HTTP handler that moves a channel class under a new parent. It needs Class_ID, Parent_ID and
 * Channel_ID, passes them to MT_ChannelClass.UpdateChannelClassSimple, and writes a one-character
 * status: "1" when that call returns 0, "2" when it returns 2, and "0" for any other result or
 * when a parameter is missing.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Services;
using PRIRONOR.BLL;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]

    public class dragClassUpdate : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            if ((!string.IsNullOrEmpty(context.Request["Class_ID"]) && !string.IsNullOrEmpty(context.Request["Parent_ID"]) && !string.IsNullOrEmpty(context.Request["Channel_ID"])))
            {
                int result = Update_Class(context.Request["Class_ID"].ToString(), context.Request["Parent_ID"].ToString(), context.Request["Channel_ID"].ToString());

                // A result of 0 is reported to the client as "1".
                if (result == 0)
                {
                    context.Response.Write("1");
                }
                else if (result == 2)
                {
                    context.Response.Write("2");
                }
                else
                {
                    context.Response.Write("0");
                }
            }
            else
            {
                context.Response.Write("0");
            }
        }

        /// <summary>
        /// Creates a new MT_ChannelClass for each call and returns its result code unchanged.
        /// </summary>
        public int Update_Class(string Class_ID, string Parent_ID, string Channel_ID)
        {
            MT_ChannelClass mtclass = new MT_ChannelClass();
            int result = mtclass.UpdateChannelClassSimple(Class_ID, Parent_ID, Channel_ID);
            return result;
        }
        /// <summary>
        /// Returning false means ASP.NET does not reuse this handler instance for a later request.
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
