/*
 * Returns the classes of one channel as one comma-separated text list. ProcessRequest takes the
 * channelId request value and passes it to Channel_Class_Menu, which reads class rows through
 * MT_ChannelClass and writes each row as an indented name and its id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data.SqlClient;
using System.Text;

using PRIRONOR.BLL;
using PRIRONOR.DBUtility;


namespace PRIRONOR.Web.admin
{
    /// <summary>
    /// Class_Active_Option 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Class_Active_Option : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            // A missing parameter is null, which is not equal to "", so the list is still built;
            // only an empty value writes nothing.
            if (HttpContext.Current.Request["channelId"] != "")
            {
                string s = Channel_Class_Menu(HttpContext.Current.Request["channelId"]);
                context.Response.Write(s);
            }
        }

        public string Channel_Class_Menu(string channelId)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                using (SqlDataReader dr = new MT_ChannelClass().SelectChannelClass_Readerlist(channelId))
                {
                    while (dr.Read())
                    {
                        string indent = "";
                        string d = string.Empty;
                        // Depth d adds d-1 marker characters: depth 1 adds none, depth 3 adds two.
                        for (int i = 1; i < Convert.ToInt32(dr["Class_Depth"]); i++)
                        {
                            d += "\uE800";
                        }
                        indent = d + "┝" + dr[1].ToString();

                        // Column 1 is the label and column 0 the value, so a row (5, "News", depth
                        // 1) gives ",┝News|5".
                        sb.Append("," + indent + "|" + dr[0].ToString());
                    }
                }
            }
            catch
            {

            }
            // Any exception while reading is swallowed, and the text built up to that point is
            // returned.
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
