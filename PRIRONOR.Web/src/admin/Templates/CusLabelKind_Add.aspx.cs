/*
 * Admin page for custom label kinds. It adds a kind from the CusLabelKindName box and lists all
 * kinds in GridView_LabelKind, keyed by CusLabelKind_ID, with inline edit and delete. Names are
 * checked with CheckLabelKindNameSame before an add or an update, and 1 means the name is taken.
 * Each handler finishes by calling BindData, so changes to the data or to EditIndex show at once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;

namespace PRIRONOR.Web.admin.Templates
{
    public class CusLabelKind_Add : PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox CusLabelKindName;
        protected Button addBtn;
        protected GridView GridView_LabelKind;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The first load binds the grid; postbacks rely on each handler to rebind.
            if (!Page.IsPostBack)
            {
                WebUtility.WebControlOnblur(CusLabelKindName);
                BindData();
            }
        }


        protected void addBtn_Click(object sender, EventArgs e)
        {
            // A blank name skips the add without a message; the grid is still rebound at the end.
            if (!string.IsNullOrEmpty(CusLabelKindName.Text))
            {
                // "0" is the id passed when a brand-new name is checked; the update handler passes
                // the edited row's id instead.
                if (CusLabelDo.CheckLabelKindNameSame("0", CusLabelKindName.Text) != 1)
                {

                    try
                    {
                        int i = CusLabelDo.CusLabelKind_Add(CusLabelKindName.Text);
                        // Any result above -1 is success. The input is cleared after success,
                        // failure or an exception, and kept only when the name is a duplicate.
                        if (i > -1)
                        {
                            // HtmlEncode keeps a name that contains markup from being rendered as
                            // HTML inside the message label.
                            msg.Text = "<font color='red'>操作提示：添加</font><font color='blue'>" + HttpUtility.HtmlEncode(CusLabelKindName.Text) + "</font><font color='red'>标签类型成功！</font>";
                            CusLabelKindName.Text = "";
                        }
                        else
                        {
                            msg.Text = "<font color='red'>操作提示：添加</font><font color='blue'>" + HttpUtility.HtmlEncode(CusLabelKindName.Text) + "</font><font color='red'>标签类型失败！</font>";
                            CusLabelKindName.Text = "";
                        }
                    }
                    catch
                    {
                        msg.Text = "<font color='red'>操作提示：添加</font><font color='blue'>" + HttpUtility.HtmlEncode(CusLabelKindName.Text) + "</font><font color='red'>标签类型失败！</font>";
                        CusLabelKindName.Text = "";
                    }
                }
                else
                {
                    msg.Text = "<font color='red'>温馨提示：对不起！该</font><font color='blue'>" + HttpUtility.HtmlEncode(CusLabelKindName.Text) + "</font><font color='red'>标签类型名称已经存在，请另换一个！</font>";
                }
            }
            BindData();
        }

        public void BindData()
        {
            GridView_LabelKind.DataSource = CusLabelDo.GetLabelKindName();
            // The data key makes DataKeys[e.RowIndex] return the kind's id in the delete and
            // update handlers.
            GridView_LabelKind.DataKeyNames = new string[] { "CusLabelKind_ID" };
            GridView_LabelKind.DataBind();
        }
        protected void GridView_LabelKind_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Rebinding after setting EditIndex is what switches the row into its edit template.
            GridView_LabelKind.EditIndex = e.NewEditIndex;
            BindData();
        }
        protected void GridView_LabelKind_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Deletes by the row's data key, then rebinds so the removed row disappears.
            CusLabelDo.DelLabelKindName(GridView_LabelKind.DataKeys[e.RowIndex].Value.ToString());
            BindData();
        }
        protected void GridView_LabelKind_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // The edited name is read from the first control of cell 0 of the row being edited;
            // Trim turns a name of only spaces into an empty one, which is rejected below.
            string LabelKindName = ((TextBox)GridView_LabelKind.Rows[e.RowIndex].Cells[0].Controls[0]).Text.Trim();
            string LabelKindNameID = GridView_LabelKind.DataKeys[e.RowIndex].Value.ToString();
            if (!string.IsNullOrEmpty(LabelKindName))
            {
                if (CusLabelDo.CheckLabelKindNameSame(LabelKindNameID, LabelKindName) != 1)
                {
                    CusLabelDo.UpdateLabelKindName(LabelKindNameID, LabelKindName);
                }
                else
                {
                    msg.Text = "<font color='red'>温馨提示：对不起！该</font><font color='blue'>" + HttpUtility.HtmlEncode(LabelKindName) + "</font><font color='red'>标签类型名称已经存在，请另换一个！</font>";
                }
            }
            else
            {
                msg.Text = "<font color='red'>操作提示：标签类型名称不能修改为空,已还原,修改失败！</font>";
            }
            // Edit mode ends on every path, so after a rejected edit the rebind shows the stored
            // name again.
            GridView_LabelKind.EditIndex = -1;
            BindData();
        }
        protected void GridView_LabelKind_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // Cancelling only leaves edit mode; nothing is written.
            GridView_LabelKind.EditIndex = -1;
            BindData();
        }

        /// <summary>
        /// 弹出删除对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView_LabelKind_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and edit-mode rows are skipped. For plain and alternate rows, the
            // LinkButton in cell 4 gets a confirm prompt that quotes cell 0, and returning false
            // cancels the postback.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
                {
                    ((LinkButton)e.Row.Cells[4].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('你确认要删除：\"" + e.Row.Cells[0].Text + "\"吗?此操作将删除所有属于它的用户自定义标签!')");
                }
            }
        }
    }
}
