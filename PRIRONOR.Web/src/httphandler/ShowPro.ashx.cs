/*
 * An HTTP handler that renders the visitor's recently viewed products as an HTML list.
 * ProcessRequest calls ECS_ShowPro and writes the result as text/plain. ECS_ShowPro takes the id
 * list from the "showpro" cookie and loads matching MT_Pro rows with flag=1. It emits one list
 * item per product, with an image link, a shortened name and two prices. An empty cookie, a "0"
 * cookie or a database error leaves the output empty or holding only what was built before the
 * failure.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.Services;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
using PRIRONOR.Web.Old_App_Code;
using System.Text;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.httphandler
{
    /// <summary>
    /// ShowPro 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ShowPro : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // One column by eight rows, so at most eight products, each with a 50 by 50 image.
            context.Response.Write(ECS_ShowPro(1, 8, 15, 50, 50));
        }
        /// <summary>
        /// 显示浏览记录
        /// </summary>
        /// <param name="col">每行多少列</param>
        /// <param name="row">共多少行</param>
        /// <param name="fontnum">截取多少字符</param>
        /// <param name="width">图宽</param>
        /// <param name="height">高</param>
        public string ECS_ShowPro(int col, int row, int fontnum, int width, int height)
        {
            StringBuilder v_str = new StringBuilder();
            // The raw cookie passes through GetSafeStringByIntList, and its result is what goes
            // inside the IN list.
            string proids = Util.GetSafeStringByIntList(Util.GetCookie("showpro"));
            if (!string.IsNullOrEmpty(proids) && proids != "0")
            {
                int num = 0;
                // The product of the two gives the top count, e.g. 1 * 8 = 8.
                num = col * row;
                try
                {
                    using (SqlDataReader dr = SqlHelper.ExecuteReader("select top " + num + " pro_id,pro_brandName,pro_type,pro_picpath,pro_vipprice,pro_price from MT_Pro where flag=1 and pro_id in (" + proids + ") "))
                    {
                        // The opening ul is only written once the reader exists, so a failed query
                        // adds no markup.
                        v_str.Append("<ul>");
                        while (dr.Read())
                        {
                            v_str.Append("<li >");
                            // The link carries the product id, a class id looked up per row and
                            // the URL-encoded brand name. onerror swaps in nopic.gif when the
                            // image fails to load.
                            v_str.Append(" <div class='p-img'><a href='/Product/ProInfo.aspx?id=" + dr[0].ToString() + "&classid=" + weballname.GetClassid(dr[0].ToString()) + "&kindname=" + System.Web.HttpContext.Current.Server.UrlEncode(dr[1].ToString()) + "'> <IMG style=\"BORDER:#FDE7ED 1px solid;\"   onerror=\"this.src='/images/nopic.gif'\" height=" + height + " src=\"" + dr[3].ToString() + "\" width=" + width + " border=1  title='" + dr[2].ToString() + "'></a></div>");
                            // The visible name is cut to 10 characters by GetSomeString, while the
                            // full name stays in the title. The column at index 4 follows the
                            // first price label and index 5 the second.
                            v_str.Append("<div style='height:50px' class='p-name'><FONT><a target=_top href=\"/Product/ProInfo.aspx?id=" + dr[0].ToString() + "&classid=" + weballname.GetClassid(dr[0].ToString()) + "&kindname=" + Util.GetSomeString(System.Web.HttpContext.Current.Server.UrlEncode(dr[1].ToString()), 15) + "'\" style='line-height:17px;color:#ff7916;font-size:12px;' title='" + dr[2].ToString() + "'>" + Util.GetSomeString(dr[2].ToString(), 10) + "</a></FONT><br/><font style='line-height:17px; font-size:12px;'>市场价￥" + dr[4].ToString() + "</font><br/><font style='font-size:12px;'>商城价￥<font style='line-height:17px;font-size:12px;color:red;'>" + dr[5].ToString() + "</font></font></div></li>");
                        }
                        v_str.Append(" </ul> ");
                    }
                }
                catch { }
            }
            return v_str.ToString();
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
