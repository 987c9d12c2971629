/*
 * Returns one channel's classes as a comma-separated list of "name|id" pairs for the "channelId"
 * request value. The list always starts with the top-level entry, whose id is 0. Each name is
 * indented by the class depth. Nothing is written when channelId is missing.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.Services;

namespace PRIRONOR.Web.admin
{
    /// <summary>
    /// Class_Active 的摘要说明
    /// </summary>
    /// 
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Class_Active_Option : System.Web.IHttpHandler
    {
        public void ProcessRequest(System.Web.HttpContext context)
        {
            context.Response.ContentType = "text/html";
            if (!string.IsNullOrEmpty(HttpContext.Current.Request["channelId"]))
            {
                string Total = Channel_Class_Menu(HttpContext.Current.Request["channelId"]);
                context.Response.Write(Total);
            }
        }

        public string Channel_Class_Menu(string channelId)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("→顶级类别|0");
                System.Data.SqlClient.SqlDataReader dr = new BLL.MT_ChannelClass().SelectChannelClass_Reader(channelId);
                while (dr.Read())
                {
                    string MenusClassName = "";
                    string s = "";
                    for (int i = 1; i < Convert.ToInt32(dr["Class_Depth"]); i++)
                    {
                        s += "\uE800";
                    }
                    // Columns are read by position: index 1 supplies the name and index 0 supplies
                    // the id.
                    MenusClassName = s + "┝" + dr[1].ToString();
                    sb.Append("," + MenusClassName + "|" + dr[0].ToString());
                }
                dr.Close();
            }
            catch
            { }
            // If the reader fails, the pairs built so far are still returned, and that is at least
            // the top-level entry.
            return sb.ToString();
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
