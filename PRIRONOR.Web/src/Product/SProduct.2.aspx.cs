/*
 * Builds an HTML thumbnail list for the product whose id comes in the pid request value, and keeps
 * the parsed id in the public pid field. Each MT_Propic row becomes one list item whose link and
 * image both point at the stored picture path with a leading slash.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.Product
{
    public class SProduct : System.Web.UI.Page
    {
        protected HtmlHead Head1;

        public int pid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns an empty string when pid is missing or empty. Otherwise it returns one li
        /// element per propicUrl row, in the order the reader returns them.
        /// </summary>
        public string GetPic()
        {
            StringBuilder Str = new StringBuilder();
            if (!string.IsNullOrEmpty(Request["pid"]))
            {
                pid = Util.GetStringToInt32(Server.UrlDecode(Request["pid"].ToString()));
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select propicUrl from MT_Propic where proid=" + pid))
                {
                    while (dr.Read())
                    {
                        Str.Append("<li><a href='/" + dr[0].ToString() + "'><img height='74' width='74' src='/" + dr[0].ToString() + "'></a></li>");
                    }
                }
            }
            return Str.ToString();
        }
    }
}
