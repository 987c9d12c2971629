/*
 * Lists user grades from MT_grade, 20 per page, with edit and delete buttons that carry the grade
 * id in CommandArgument. Edit redirects to the grade edit page. Delete removes the grade, moves
 * its users to the grade marked gradedefault=1 and rebinds the list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.User
{
    public class Userleverlist : PageBase
    {
        protected HtmlForm form1;
        protected Repeater msglist;
        public string pagertext = "";
        /// <summary>
        /// This filter lists every grade whose id is not 0.
        /// </summary>
        private string setwhere = " id<>0";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind(setwhere);
            }
        }
        public void Bind(string where)
        {
            PageHelper ph = new PageHelper("id", 20, Request["page"]);
            this.msglist.DataSource = ph.PagerByKey("MT_grade", "*",1,where);
            this.msglist.DataBind();
            // Page links are built relative to the current URL, starting with "?".
            pagertext = ph.PageHref("?");
        }
        protected void editbtn_Click(object sender, EventArgs e)
        {
            string id = ((LinkButton)sender).CommandArgument;
            // The numeric check keeps a non-numeric argument out of the redirect. An empty or bad
            // id just leaves the page unchanged.
            if (!string.IsNullOrEmpty(id)&&Util.IsNumeric(id))
            {
                Response.Redirect("userlever_modi.aspx?gid=" + id);
            }
        }
        protected void delbtn_Click(object sender, EventArgs e)
        {
            string id = ((LinkButton)sender).CommandArgument;
            if (!string.IsNullOrEmpty(id) && Util.IsNumeric(id))
            {
                // The grade is deleted first, so the reassignment query below can never pick it.
                // If it was the only default grade, the subquery finds no row, and the users'
                // u_grade becomes NULL.
                SqlHelper.ExecuteNonQuery("delete from MT_grade where id=" + int.Parse(id));
                SqlHelper.ExecuteNonQuery("update MT_User set u_grade=(select top 1 id from MT_grade where gradedefault=1)  where u_grade=" + int.Parse(id));
            }
            Bind(setwhere);
        }
    }
}
