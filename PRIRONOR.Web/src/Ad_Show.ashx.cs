/*
 * Turns one MT_Ad row, chosen by the "Ad" request value, into a JavaScript document.write
 * statement. The statement draws a one-cell HTML table holding either an image link or a text
 * link. ProcessRequest only calls Ad_Content when the value is present, and Ad_Content returns an
 * empty string for a disabled ad or any failure.
 */
using System.Linq;
using System.Web;
using System.Text;
using System.Data;
using System.Web.Services;

namespace PRIRONOR.Web
{
    /// <summary>
    /// Ad_Show 的摘要说明
    /// </summary>
    /// 
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]

    public class Ad_Show : System.Web.IHttpHandler
    {
        public void ProcessRequest(System.Web.HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            if (!string.IsNullOrEmpty(context.Request["Ad"]))
            {
                context.Response.Write(Ad_Content(context.Request["Ad"]));
            }
        }

        public string Ad_Content(string _id)
        {
            string returnString = "";

            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    int _IsUse = 1;
                    StringBuilder sb = new StringBuilder();
                    // int.Parse throws for a non-numeric id such as "abc"; the catch below then
                    // leaves returnString empty.
                    System.Data.SqlClient.SqlDataReader sdr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1  * from MT_Ad where ad_ID=" + int.Parse(_id));

                    sb.Append("<table border=0 cellpadding=0 cellspacing=0 width=\"100%\"><tr><td align=center>");
                    while (sdr.Read())
                    {
                        // A flag of "1" renders an image whose path is the application's
                        // webInstallDir value followed by ad_PicPath; any other value renders
                        // ad_Text as the link text.
                        if (sdr["ad_IsPic"].ToString() == "1")
                        { sb.Append("<a href=\"" + sdr["ad_url"].ToString() + "\"   title=" + sdr["ad_Text"].ToString() + "  target=\"_blank\"><img src=\"" + HttpContext.Current.Application["webInstallDir"].ToString() + sdr["ad_PicPath"].ToString() + "\" width=" + sdr["ad_width"].ToString() + " height=" + sdr["ad_height"].ToString() + "  border=0></a>"); }
                        else
                        { sb.Append("<a href=\"" + sdr["ad_url"].ToString() + "\"   target=\"_blank\">" + sdr["ad_Text"].ToString() + "</a>"); }
                        // The table is built before the flag is checked, but a value of "0" blanks
                        // the whole result further down.
                        if (sdr["ad_IsUse"].ToString() == "0")
                        { _IsUse = 0; }
                    }
                    sb.Append("</td></tr></table>");
                    sdr.Close();

                    // Backslashes are escaped first, so the backslashes added for quotes and line
                    // breaks are not doubled again: it's becomes it\'s, and a newline becomes \n,
                    // inside the single-quoted JS string.
                    returnString = "document.write('" + sb.ToString().Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n") + "')";
                    if (_IsUse == 0)
                    { returnString = ""; }
                }
            }

            catch { }
            // If no row matches, the script still writes an empty table, because _IsUse stays 1.
            return returnString;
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
