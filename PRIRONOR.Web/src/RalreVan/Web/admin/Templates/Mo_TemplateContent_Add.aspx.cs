/*
 * Code-behind for the add-template form. A first request attaches a blur handler to the name box
 * and binds the scheme drop-down from TemplateDo.GetTemplateList. If that list is empty, the add
 * and view buttons are hidden and the page links to Mo_Add.aspx instead. AddBtn_Click reads both
 * channel and type from the request, not from controls, and saves through TemplateDo.AddTemplate,
 * with the default checkbox sent as "1" or "0".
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
using System.Data.SqlClient;
using PRIRONOR.Web;
using PRIRONOR.Web.admin;

namespace RalreVan.Web.admin.Templates
{
    public partial class Mo_TemplateContent_Add : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(MO_Name);
                BindData();
            }
        }
        public void BindData()
        {
            Tp_List_Bind();
            // An empty scheme list means nothing can be added, so the buttons are hidden and the
            // prompt text is shown in their place.
            if (!(TP_List.Items.Count > 0))
            {
                TP_List.Visible = false;
                msgkind.Text = "请[<a href='Mo_Add.aspx' style='color:red'>添加模板方案</a>]";
                AddBtn.Visible = false;
                viewBtn.Visible = false;
                msgbtn.Text = "温馨提示：当前暂无任何模板方案！请先[<a href='Mo_Add.aspx' style='color:red'>添加模板方案</a>]后再添加模板";
            }
        }
        /// <summary>
        /// 模板方案列表
        /// </summary>
        public void Tp_List_Bind()
        {
            TP_List.DataSource = TemplateDo.GetTemplateList();
            TP_List.DataTextField = "TP_Name";
            TP_List.DataValueField = "TP_ID";
            TP_List.DataBind();
        }
        protected void AddBtn_Click(object sender, EventArgs e)
        {
            // If channel or type is missing from the request, the click does nothing and no
            // message appears, even when the form is filled in.
            if (TP_List.SelectedIndex != -1 && !string.IsNullOrEmpty(Request["channel"]) && !string.IsNullOrEmpty(Request["type"]))
            {
                if (!string.IsNullOrEmpty(MO_Name.Text) && !string.IsNullOrEmpty(TP_List.SelectedValue) && !string.IsNullOrEmpty(Request["channel"]) && !string.IsNullOrEmpty(Request["type"]) && !string.IsNullOrEmpty(templateContent.Text))
                {
                    //添加数据库
                    try
                    {
                        // The default checkbox is passed as it stands; this method does not count
                        // existing defaults before saving.
                        int rst = TemplateDo.AddTemplate(this.MO_Name.Text, this.TP_List.SelectedValue, Request["channel"], Request["type"], this.templateContent.Text, isDefault.Checked ? "1" : "0");
                        // Any result above -1 counts as success and clears the name, content and
                        // checkbox. An exception shows the failure message with the template name.
                        if (rst > -1)
                        {
                            msg.Text = "<font color='red'>温馨提示：添加模板<font color='blue'>" + this.MO_Name.Text + "</font>成功！</font>";
                            this.MO_Name.Text = "";
                            this.templateContent.Text = "";
                            isDefault.Checked = false;
                        }
                    }
                    catch
                    {
                        msg.Text = "<font color='red'>温馨提示：添加模板<font color='blue'>" + this.MO_Name.Text + "</font>失败！</font>";
                    }

                }
            }
        }

        protected void viewBtn_Click(object sender, EventArgs e)
        {
        }

    }
}
