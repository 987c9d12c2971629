/*
 * Adds a user-defined template label. On first load the label kinds are bound from CusLabelDo, and
 * msgDiv is shown only when that list is empty. Adding wraps the entered name as {@MT_name} and
 * checks it against existing labels. The label is then stored with the chosen kind, description
 * and content, and every message shows the same wrapped form.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Templates
{
    /// <summary>
    /// 添加用户自定义标签
    /// </summary>
    public partial class Mo_CustomLabel_Add : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(CusLabelName);             
                DataBindLabelKind();
            }
        }

        //绑定用户自定义标签类别
        public void DataBindLabelKind()
        {
            try
            {
                CusLabelKind.DataSource = CusLabelDo.GetLabelKindName();
                CusLabelKind.DataTextField = "CusLabelKind_Name";
                CusLabelKind.DataValueField = "CusLabelKind_ID";
                CusLabelKind.DataBind();
            }
            catch
            {
                // If reading the kinds fails, the empty-list notice is hidden and an error text is
                // shown instead; return skips the count check below.
                msgDiv.Visible = false;
                msg.Text = "<font color='red'>操作提示：读取用户自定义标签类别失败！</font>";
                return;
            }

            if (!(CusLabelKind.Items.Count>0))
            {
                msgDiv.Visible = true;
            }
            else
            {
                msgDiv.Visible = false;
            }
        }

        /// <summary>
        /// 添加用户自定义标签
        /// </summary>
        protected void addBtn_Click(object sender, EventArgs e)
        {
            // With no kinds there is nothing to choose, so the click does nothing.
            if (CusLabelKind.Items.Count > 0)
            {
               
                // Name and content are required, description may be empty; the duplicate check
                // passes "0" and the wrapped name, and a result of 1 stops the add.
                if (!string.IsNullOrEmpty(CusLabelName.Text) && !string.IsNullOrEmpty(CusLabelContent.Text))
                {
                    //判断标签名称是否已经存在
                    if (CusLabelDo.CheckLabelNameSame("0", "{@MT_" + CusLabelName.Text + "}") == 1)
                    {
                        // The user's text is HTML-encoded in messages but stored unencoded inside
                        // the wrapped label name.
                        msg.Text = "<font color='red'>温馨提示：对不起！你所添加的</font><font color='blue'>{@MT_" + HttpUtility.HtmlEncode(CusLabelName.Text) + "}</font><font color='red'>用户自定义标签名称已经存在，请另换一个！</font>";
                        return;
                    }

                    try
                    {
                        int result = CusLabelDo.AddCusLabel("{@MT_"+CusLabelName.Text+"}", CusLabelKind.SelectedValue, CusLabelDes.Text, CusLabelContent.Text);
                        // Results of -1 or lower count as failure; on success the inputs are
                        // cleared, with the name cleared last so the message can still show it.
                        if (result > -1)
                        {
                            CusLabelDes.Text = "";
                            CusLabelContent.Text = "";

                            msg.Text = "<font color='red'>操作提示：添加</font><font color='blue'>{@MT_" + HttpUtility.HtmlEncode(CusLabelName.Text) + "}</font><font color='red'>用户自定义标签成功！</font>";
                            CusLabelName.Text = "";
                        }
                        else
                            msg.Text = "<font color='red'>操作提示：添加</font><font color='blue'>{@MT_" + HttpUtility.HtmlEncode(CusLabelName.Text) + "}</font><font color='red'>用户自定义标签失败！</font>";
                    }
                    catch
                    { }
                }
            }
        }
    }
}
