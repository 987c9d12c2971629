/*
 * Shows MT_Notice rows 15 per page and deletes one notice, named by the noticeId query value, when
 * action=del. Page_Load sets pageIndexNow before BindData reads it. Any delete runs before the
 * list is bound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using PRIRONOR.Common;


namespace PRIRONOR.Web.admin.Notice
{
    public partial class Notice_Manage : PageBase
    {
        public int pageIndexNow = 1;//当前页
        public string ShowPageText = "";//分页

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A non-numeric page value makes Convert throw, and the catch resets to page
                    // 1.
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {
                    pageIndexNow = 1;
                }
            }
            else
            {
                pageIndexNow = 1;
            }
            if (!IsPostBack)
            {
                if (Request["noticeId"] != "" && Request["action"] == "del")
                {
                    DelBind();
                }
                BindData();
            }
        }
        public void BindData()
        {
            Pager page = new Pager();
            // The empty last argument passes no filter to PageSelect.
            notice.DataSource = page.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Notice", "*", "MT_ID", 15, pageIndexNow, 1, "");
            notice.DataBind();
            // Pager text is built on every bind, including for a single page or an empty list.
            ShowPageText = page.PageText("Notice_Manage.aspx");
        }
        public void DelBind()
        {
            try
            {
                SqlParameter _parm = new SqlParameter("@MT_ID", SqlDbType.Int);
                // int.Parse throws for a missing or non-numeric id. The catch then skips both the
                // delete and the rebind, but Page_Load still binds afterward.
                _parm.Value = int.Parse(Request["noticeId"]);
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Notice where MT_ID=@MT_ID", new SqlParameter[] { _parm });
                BindData();
            }
            catch { }
        }
        public string CutString(string str)
        {
            return WebUtility.GetLengthAll(str, 22) + "...";
        }
    }
}
