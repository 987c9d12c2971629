/*
 * Shows one MT_about entry with its class row and a breadcrumb trail. Page_Load picks the entry
 * directly by the adutid parameter through BindData, or as an entry of the adclassid class through
 * BindDataclass, and otherwise redirects to the site root. Both binders fill readutlist and
 * renewdateil and append the class name and the entry title to manin. guide builds the list of
 * entry links for a class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;
using PRIRONOR.Web.Old_App_Code;

namespace PRIRONOR.Web.Channel.about
{
    public partial class info : webconfigpage
    {
        /// <summary>
        /// Breadcrumb HTML built up by BindData or BindDataclass; each step adds a "&gt;" padded
        /// with non-breaking spaces, followed by a name.
        /// </summary>
        public string manin = string.Empty;
        public string webname = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            SystemLabel.GetSysInfo();
            webname = SystemLabel.WebName;
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["adutid"]))
                {
                    BindData(Util.GetStringToInt32(Request["adutid"]));
                }
                else if (!string.IsNullOrEmpty(Request["adclassid"]))
                {
                    BindDataclass(Util.GetStringToInt32(Request["adclassid"]));
                }
                else
                {
                    Response.Redirect("/");
                }
            }
        }
        /// <summary>
        /// 内容
        /// </summary>
        /// <param name="abutid"></param>
        public void BindData(int abutid)
        {
            int classid;
            // When the looked-up classID does not parse as a whole number, the visitor is sent to
            // the site root.
            if (!int.TryParse(Convert.ToString(SqlHelper.ExecuteScalar("select classID from MT_about where id=" + abutid)), out classid))
            {
                Response.Redirect("/");
                return;
            }
            manin = manin + "&nbsp;&gt;&nbsp;" + weballname.ClassName(classid);
            // Only a class in channel 6 is bound, so an entry whose class belongs to another
            // channel binds no class row.
            readutlist.DataSource = SqlHelper.ExecuteDataTable("select Class_ID,Class_Name,Parent_ID,Channel_ID from Class where Channel_ID=6 and Class_ID=" + classid);
            readutlist.DataBind();

            renewdateil.DataSource = SqlHelper.ExecuteDataTable("select id,classID,aboutname,aboutdes from MT_about where id=" + abutid);
            renewdateil.DataBind();

            // The breadcrumb ends with the entry's own title, placed after the class name added
            // above.
            manin = manin + "&nbsp;&gt;&nbsp;" + Convert.ToString(SqlHelper.ExecuteScalar("select aboutname from MT_about where id=" + abutid));
        }
        /// <summary>
        /// 内容
        /// </summary>
        /// <param name="classid"></param>
        public void BindDataclass(int classid)
        {
            readutlist.DataSource = SqlHelper.ExecuteDataTable("select Class_ID,Class_Name,Parent_ID,Channel_ID from Class where Channel_ID=6 and Class_ID=" + classid);
            readutlist.DataBind();
           
            manin = manin + "&nbsp;&gt;&nbsp;" + weballname.ClassName(classid);
           
          
            // The class view binds a single entry chosen with top 1. The breadcrumb title below
            // comes from its own top 1 query on the same classID.
            renewdateil.DataSource = SqlHelper.ExecuteDataTable("select top 1 id,classID,aboutname,aboutdes from MT_about where classID=" + classid);
            renewdateil.DataBind();

            manin = manin + "&nbsp;&gt;&nbsp;" + Convert.ToString(SqlHelper.ExecuteScalar("select top 1 aboutname from MT_about where classID=" + classid));
        }


        /// <summary>
        /// 导航
        /// </summary>
        /// <param name="classid"></param>
        /// <returns></returns>
        public string guide(int classid)
        {
            StringBuilder guide = new StringBuilder();



            using (SqlDataReader read = SqlHelper.ExecuteReader("select id,classID,aboutname,aboutdes from MT_about where classID=" + classid))
            {
                while (read.Read())
                {
                    // Each link points back to this page with adutid, so following it goes through
                    // BindData; the title is passed to Util.GetSomeString with 10 before display.
                    guide.Append("<li><a href='?adutid=" + read[0].ToString() + "'>" + Util.GetSomeString(read[2].ToString(), 10) + "</a></li>");
                }
            }


            return guide.ToString();
        }
    }
}
