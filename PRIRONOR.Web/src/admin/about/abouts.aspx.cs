/*
 * Lists MT_about rows for the admin area twenty per page, optionally narrowed to one Class_ID, and
 * handles the edit and delete buttons on each row. Editing redirects to addabout.aspx with the row
 * id; deleting removes the row and binds the list again.
 */
using System;
using System.Data;
using PRIRONOR.Web.admin;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using PRIRONOR.BLL;
namespace PRIRONOR.Web.admin.about
{
    /// <summary>
    /// 文章列表
    /// </summary>
    public partial class abouts : PageBase
    {
        public string pagertext = string.Empty;
        /// <summary>
        /// Always-true base condition so further clauses can be appended with "and". On a postback
        /// such as a delete, the Class_ID clause from the first load is not added again, so the
        /// rebound list uses only this condition.
        /// </summary>
        private string setwhere = " id<>0";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Class_ID is converted to an integer before it goes into the SQL text, and values
                // that do not convert to a positive number add no filter.
                if (Util.GetStringToInt32(Request["Class_ID"]) > 0)
                {
                    setwhere += " and classID=" + Util.GetStringToInt32(Request["Class_ID"]);
                }
                Bind(setwhere);
            }

        }

        public void Bind(string where)
        {
            PageHelper pagers = new PageHelper("id", 20, Request["page"]);
            DataTable dtTemp = pagers.PagerByKey("MT_about", "*", 1, where);
            this.msglist.DataSource = dtTemp;
            this.msglist.DataBind();
            //构造分页控件
            this.pagertext = pagers.PageHref("?");
        }

        public string getclassname(string id)
        {
            // Gives an empty string when no class matches, since Convert.ToString turns null into
            // "".
            return Convert.ToString(SqlHelper.ExecuteScalar(" select top 1 Class_Name from Class where Class_ID=" + Util.GetStringToInt32(id)));
        }
        //编辑
        protected void editbtn_Click(object sender, EventArgs e)
        {
            string id = ((System.Web.UI.WebControls.LinkButton)sender).CommandArgument;
            if (!string.IsNullOrEmpty(id) && Util.IsNumeric(id))
            {
                Response.Redirect("addabout.aspx?id=" + id);
            }
        }
        //删除
        protected void delbtn_Click(object sender, EventArgs e)
        {
            string id = ((System.Web.UI.WebControls.LinkButton)sender).CommandArgument;
            if (!string.IsNullOrEmpty(id) && Util.IsNumeric(id))
            {
                string sql = "delete from MT_about where id=" + int.Parse(id);
                SqlHelper.ExecuteNonQuery(sql);
            }
            // The list is bound again whether or not a row was deleted.
            Bind(setwhere);
        }
    }
}
