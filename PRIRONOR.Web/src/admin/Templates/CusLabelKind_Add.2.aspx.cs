/*
 * Manages the list of custom label kinds: adding one by name, listing them in GridView_LabelKind,
 * editing a name inline, and deleting a row. The grid is keyed by CusLabelKind_ID. Every handler
 * ends with BindData, so the grid always reflects the database and the current EditIndex. Before a
 * name is saved, it is checked with CusLabelDo.CheckLabelKindNameSame; a result of 1 is treated as
 * a duplicate. A new name is checked with the id "0", and an edited name with its own row id.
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
namespace PRIRONOR.Web.admin.Templates
{
    public class CusLabelKind_Add : PageBase
    {
        /// <summary>
        /// These control fields are bound to the markup controls that have the same IDs.
        /// </summary>
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox CusLabelKindName;
        protected Button addBtn;
        protected GridView GridView_LabelKind;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The grid is bound only on the first load; on postbacks each event handler
                // rebinds it itself.
                WebUtility.WebControlOnblur(CusLabelKindName);


                BindData();
            }

        }
        protected void addBtn_Click(object sender, EventArgs e)
        {
            // An empty name adds nothing and shows no message, but the grid is still rebound
            // below.
            if (!string.IsNullOrEmpty(CusLabelKindName.Text))
            {
                if (PRIRONOR.TemplateAction.CusLabelDo.CheckLabelKindNameSame("0", CusLabelKindName.Text) != 1)
                {
                    try
                    {
                        // An id greater than -1 counts as success. The text box is cleared after
                        // success, failure or an exception, but not after a duplicate name, so the
                        // user can correct it.
                        int id = PRIRONOR.TemplateAction.CusLabelDo.CusLabelKind_Add(CusLabelKindName.Text);
                        if (id > -1)
                        {

                            // The user's text is HTML-encoded, so a name containing markup appears
                            // as plain text in the message.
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
                    // The duplicate check blocks the insert before CusLabelKind_Add is called.
                    msg.Text = "<font color='red'>温馨提示：对不起！该</font><font color='blue'>" + HttpUtility.HtmlEncode(CusLabelKindName.Text) + "</font><font color='red'>标签类型名称已经存在，请另换一个！</font>";
                }

            }

            BindData();
        }

        /// <summary>
        /// 绑定用户自定义标签类型列表记录
        /// </summary>
        public void BindData()
        {
            GridView_LabelKind.DataSource = PRIRONOR.TemplateAction.CusLabelDo.GetLabelKindName();
            // Setting DataKeyNames lets the delete and update handlers get a row's CusLabelKind_ID
            // from DataKeys[rowIndex] rather than from the visible cells.
            this.GridView_LabelKind.DataKeyNames = new string[] { "CusLabelKind_ID" };
            GridView_LabelKind.DataBind();
        }
        /// <summary>
        /// 编辑列表项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView_LabelKind_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex alone does not redraw the grid; rebinding renders the chosen row
            // in edit mode.
            GridView_LabelKind.EditIndex = e.NewEditIndex;
            BindData();
        }

        /// <summary>
        /// 删除该列表项的记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView_LabelKind_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

            // The id comes from the row's data key; the confirm prompt attached in RowDataBound is
            // what guards this on the client.
            PRIRONOR.TemplateAction.CusLabelDo.DelLabelKindName(GridView_LabelKind.DataKeys[e.RowIndex].Value.ToString());
            BindData();

        }
        /// <summary>
        /// 当用户更新了记录集后，重新绑定记录集
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView_LabelKind_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // Reads the edit box as the first control in cell 0 of the row being edited, so it
            // depends on the name being the first column. Trim makes a name of only spaces count
            // as empty.
            string labelKindName = ((TextBox)GridView_LabelKind.Rows[e.RowIndex].Cells[0].Controls[0]).Text.ToString().Trim();


            string id = GridView_LabelKind.DataKeys[e.RowIndex].Value.ToString();

            if (!string.IsNullOrEmpty(labelKindName))
            {
                // Passing the row's own id to the duplicate check keeps the name from matching its
                // own record.
                if (PRIRONOR.TemplateAction.CusLabelDo.CheckLabelKindNameSame(id, labelKindName) != 1)
                {

                    PRIRONOR.TemplateAction.CusLabelDo.UpdateLabelKindName(id, labelKindName);

                }
                else
                {
                    msg.Text = "<font color='red'>温馨提示：对不起！该</font><font color='blue'>" + HttpUtility.HtmlEncode(labelKindName) + "</font><font color='red'>标签类型名称已经存在，请另换一个！</font>";

                }

            }
            else
            {
                msg.Text = "<font color='red'>操作提示：标签类型名称不能修改为空,已还原,修改失败！</font>";



            }
            // Edit mode is left in every branch. After a rejected edit, rebinding shows the stored
            // name again, which is the restore the message refers to.
            GridView_LabelKind.EditIndex = -1;
            BindData();

        }
        /// <summary>
        /// 当用户取消更新时，不更新记录集
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView_LabelKind_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            GridView_LabelKind.EditIndex = -1;
            BindData();

        }
        /// <summary>
        /// 鼠标移过列表行的特效处理
        /// 鼠标指向改变颜色及删除时进行提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView_LabelKind_RowDataBound(Object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Only rows in plain Normal or Alternate state get the prompt; a row in edit mode
                // has a different state and is skipped. Cell 4 is expected to hold the delete
                // LinkButton, and cell 0 supplies the kind name for the confirm text.
                if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
                {



                    ((LinkButton)e.Row.Cells[4].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('你确认要删除：\"" + e.Row.Cells[0].Text + "\"吗?此操作将删除所有属于它的用户自定义标签!')");
                }
            }



        }
    }

}
