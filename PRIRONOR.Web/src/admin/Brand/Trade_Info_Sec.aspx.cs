/*
 * Lists the secondary trade categories from MT_TradeClass_Sec in a GridView with inline rename and
 * delete. Every handler changes the grid state or calls the Trade_Class business object, then
 * rebinds from the database. DataKeyNames supplies each row's Sec_Class_ID, which the delete and
 * update calls use as the key.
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
namespace PRIRONOR.Web.admin.Brand
{
    public partial class Trade_Info_Sec : PageBase
    {
        protected HtmlForm form1;
        protected GridView GridView_Class;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                BindData();
            }
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        public void BindData()
        {
            PRIRONOR.BLL.Trade_Class mt = new PRIRONOR.BLL.Trade_Class();

            GridView_Class.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_TradeClass_Sec");
            GridView_Class.DataKeyNames = new string[] { "Sec_Class_ID" };
            GridView_Class.DataBind();
        }
        protected void GridView_Class_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex has no visible effect until the grid is bound again.
            GridView_Class.EditIndex = e.NewEditIndex;

            BindData();
        }
        protected void GridView_Class_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            PRIRONOR.BLL.Trade_Class mt = new PRIRONOR.BLL.Trade_Class();

            mt.ClassSec_Delete(GridView_Class.DataKeys[e.RowIndex].Value.ToString());

            BindData();
        }
        protected void GridView_Class_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            PRIRONOR.BLL.Trade_Class mt = new PRIRONOR.BLL.Trade_Class();

            // The new name is read from the first cell's first control, which in edit mode must be
            // a TextBox; surrounding spaces are trimmed.
            mt.ClassSec_Update(GridView_Class.DataKeys[e.RowIndex].Value.ToString(), ((TextBox)GridView_Class.Rows[e.RowIndex].Cells[0].Controls[0]).Text.Trim());
            // Setting EditIndex to -1 takes the grid out of edit mode before the rebind.
            GridView_Class.EditIndex = -1;
            BindData();
        }
        protected void GridView_Class_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            GridView_Class.EditIndex = -1;
            BindData();
        }

        protected void GridView_Class_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The confirmation is attached only to rows in plain normal or alternate state,
                // not to a row being edited. Cells[2] must hold the delete link, and Cells[0]
                // holds the name shown in the prompt.
                if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
                {

                    ((LinkButton)e.Row.Cells[2].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('你确认要删除：\"" + e.Row.Cells[0].Text + "\"吗?')");

                }
            }

        }
    }
}
