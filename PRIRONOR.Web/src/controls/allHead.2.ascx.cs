/*
 * Site header control. On first load it reads site info, binds top-level product classes to
 * reclasslist, and totals the item counts in the cart cookie. When a classid is in the query, it
 * builds a breadcrumb link to that class, or to the parent class for a subclass. getclass and
 * getkay return HTML for subclass links and up to four keyword links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;

using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.controls
{
    public class allHead : System.Web.UI.UserControl
    {
        /// <summary>
        /// Total item count from the cart cookie, set by getnum.
        /// </summary>
        public int temp = 0;
        public string webname = string.Empty;
        public string webDir = string.Empty;
        /// <summary>
        /// Default separator HTML, replaced by a breadcrumb block when a positive classid is given.
        /// </summary>
        public string classname = "<div class=\"nav_l\"></div>";

        protected Repeater reclasslist;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // GetSysInfo must run before BindData, which reads SystemLabel.WebName and WebDir.
                SystemLabel.GetSysInfo();
                BindData();
                temp = getnum();
                // Only a classid that converts to a positive integer builds the breadcrumb;
                // otherwise the default classname stays.
                if (Util.GetStringToInt32(Request.QueryString["classid"]) > 0)
                {
                    string classlink = string.Empty;
                    using (SqlDataReader Reader = DBUtility.SqlHelper.ExecuteReader("select top 1 Class_ID,Parent_ID,Class_Name from MT_Proclass where Class_ID=" + Util.GetStringToInt32(Request.QueryString["classid"])))
                    {
                        while (Reader.Read())
                        {
                            // Parent_ID 0 marks a top-level class, which links to itself; a
                            // subclass links to its parent, found by a second query.
                            if (Util.GetStringToInt32(Reader[1].ToString()) == 0)
                            {
                                classlink = "<a style='color:#ffffff' href='/Product/Pro.aspx?classid=" + Reader[0].ToString() + "&kindname=" + Reader[2].ToString() + "'>" + PRIRONOR.TemplateAction.Util.GetSomeString(Reader[2].ToString(), 10) + "</a>";
                            }
                            else
                            {

                                using (SqlDataReader tReader = DBUtility.SqlHelper.ExecuteReader("select top 1 Class_ID,Parent_ID,Class_Name from MT_Proclass where Class_ID=" + Reader[1].ToString()))
                                {
                                    while (tReader.Read())
                                    {
                                        classlink = "<a style='color:#ffffff' href='/Product/Pro.aspx?classid=" + tReader[0].ToString() + "&kindname=" + tReader[2].ToString() + "'>" + PRIRONOR.TemplateAction.Util.GetSomeString(tReader[2].ToString(), 10) + "</a>";
                                    }
                                }
                            }
                        }
                    }
                    // If no class row is found, classlink stays empty and the block renders
                    // without a link.
                    classname = "<div  style=\"color:#D0D0D0;float:left;height:28px;margin-left:3px;overflow:hidden;width:1px;\"></div> <div  id=\"ewer\" class=\"nav_homesa\">&nbsp;" + classlink + "&nbsp;</div><div class=\"nav_l\"></div>";
                }
            }
        }
        public void BindData()
        {

            // Top-level classes, highest Class_ID first.
            DataTable Dt = DBUtility.SqlHelper.ExecuteDataTable("select Class_ID,Class_Name from MT_Proclass where Parent_ID=0 order by Class_ID desc");
            reclasslist.DataSource = Dt;
            reclasslist.DataBind();

          




            webname = SystemLabel.WebName;
            webDir = SystemLabel.WebDir;
        }
        public string getclass(int classid)
        {
            StringBuilder str = new StringBuilder();
            // Returns one dd link per direct child of classid, with the name URL-encoded in
            // kindname and cut by GetSomeString to 6 for the text; returns an empty string when
            // there are no children.
            using (SqlDataReader Reader = DBUtility.SqlHelper.ExecuteReader("select Class_ID,Class_Name from MT_Proclass where Parent_ID=" + classid))
            {
                while (Reader.Read())
                {
                    str.Append("<dd><a title='" + Reader[1].ToString() + "' href='/Product/Pro.aspx?classid=" + Reader[0].ToString() + "&kindname=" + Server.UrlEncode(Reader[1].ToString()) + "'>" + Util.GetSomeString(Reader[1].ToString(), 6) + "</a></dd>");
                }
            }

            return str.ToString();
        }

        public string getkay()
        {
            StringBuilder str = new StringBuilder();
            // Up to four keyword links ordered by Number, skipping id 0.
            using (SqlDataReader Reader = DBUtility.SqlHelper.ExecuteReader("select top 4 id,prokey from MT_prokey where  id<>0 order by Number "))
            {
                while (Reader.Read())
                {
                    str.Append("<a title='" + Reader[1].ToString() + "' href='/Product/Pro.aspx?keywords=" + Reader[1].ToString() + " '>" + Util.GetSomeString(Reader[1].ToString(), 4) + "</a>");
                }
            }

            return str.ToString();

        }
        public int getnum()
        {

            int num = 0;
            if (!string.IsNullOrEmpty(PRIRONOR.TemplateAction.Util.GetCookie("cart")))
            {

                // The cart cookie holds "&"-separated entries of comma-separated fields, and the
                // fifth field of each is summed. For example, entries whose fifth fields are 2 and
                // 3 give 5. An entry with fewer than five fields throws IndexOutOfRangeException.
                string[] carts = PRIRONOR.TemplateAction.Util.GetEncryptCookie("cart").Split('&');
                string[] arr_pro;
                for (int j = 0; j < carts.Length; j++)
                {
                    arr_pro = carts[j].Split(',');
                    num += PRIRONOR.TemplateAction.Util.GetStringToInt32(arr_pro[4]);
                }




            }
            return num;


        }
    }
}
