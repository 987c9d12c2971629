/*
 * Lists delivery methods from the MT_Delivery table in the dlist repeater and deletes one when the
 * request carries action=del with a delid. After a delete it redirects to the referring page, or
 * to this page's own path when there is no referrer.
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
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.admin.PayType
{
    public partial class Delivery_Manage : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is bound only on the first request, but the delete check below runs on
            // postbacks too.
            if (!IsPostBack)
            {
                BindData();
            }

            if (!string.IsNullOrEmpty(Request["delid"]) && Request["action"] == "del")
            {
                DelAction(Request["delid"]);
                // Redirecting sends the browser to a fresh request, which binds the list again
                // without the deleted row.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
            }
        }

        #region 绑定配送方式列表
        public void BindData()
        {
            try
            {
                dlist.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_Delivery");
                dlist.DataBind();
            }
            catch
            { }
        }
        #endregion

        #region 删除操作
        public void DelAction(string id)
        {
            if(!string.IsNullOrEmpty(id))
            {
               // int.Parse throws for a non-numeric id such as "abc", so no delete is sent in that
               // case.
               SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Delivery where id=" + int.Parse(id));
            }
        }
        #endregion

    }
}
