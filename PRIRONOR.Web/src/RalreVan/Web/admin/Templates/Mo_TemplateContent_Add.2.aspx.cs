/*
 * Admin form that adds a template record to a template scheme. On a first request it attaches
 * client-side blur handlers to the name and type boxes and binds the scheme drop-down. When no
 * scheme exists, it hides the buttons and links to Mo_Add.aspx instead. AddBtn_Click takes the
 * channel from the request and the type from the type box. It clears the default flag when a
 * default already exists for that type, then saves through TemplateDo.AddTemplate.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.Web;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;

namespace RalreVan.Web.admin.Templates
{
    public class Mo_TemplateContent_Add : PRIRONOR.Web.admin.PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox MO_Name;
        protected DropDownList TP_List;
        protected Label msgkind;
        protected TextBox type;
        protected TextBox templateContent;
        protected CheckBox isDefault;
        protected Label msgbtn;
        protected Button AddBtn;
        protected Button viewBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(MO_Name);

                // The type box is given the pattern [^a-zA-Z0-9] for its blur handling. On the
                // server the same text also goes through Util.ClearUnSafeString before it is used.
                Util.TextBoxOnblurClear(type, "[^a-zA-Z0-9]");
               BindData();
            }
        }

        public void BindData()
        { 
            Tp_List_Bind();
            // With no scheme there is nothing to attach a template to, so both buttons are hidden
            // and only the prompt links remain.
            if (TP_List.Items.Count <= 0)
            {
                TP_List.Visible = false;
                msgkind.Text = "请[<a href='Mo_Add.aspx' style='color:red'>添加模板方案</a>]";
                AddBtn.Visible = false;
                viewBtn.Visible = false;
                msgbtn.Text = "温馨提示：当前暂无任何模板方案！请先[<a href='Mo_Add.aspx' style='color:red'>添加模板方案</a>]后再添加模板";
                
            }
        }

        #region 查询数据集
        /// <summary>
        /// 绑定类别
        /// </summary>
        public void Tp_List_Bind()
        {
            TP_List.DataSource = TemplateDo.GetTemplateList();
            TP_List.DataTextField = "TP_Name";
            TP_List.DataValueField = "TP_ID";
            TP_List.DataBind();
        }
        #endregion

        #region 添加模板
        /// <summary>
        /// 添加模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void AddBtn_Click(object sender, EventArgs e)
        {

            // A request without a selected scheme, a channel value or a type does nothing and
            // shows no message. The inner check adds the name and the content.
            if (TP_List.SelectedIndex!=-1&&!string.IsNullOrEmpty(Request["channel"]) && !string.IsNullOrEmpty(type.Text))
            {
                if (!string.IsNullOrEmpty(MO_Name.Text) && !string.IsNullOrEmpty(TP_List.SelectedValue) && !string.IsNullOrEmpty(Request["channel"]) && !string.IsNullOrEmpty(type.Text) && !string.IsNullOrEmpty(templateContent.Text))
                {

                    try
                    {
                        // The type text is passed through ClearUnSafeString and its quotes are
                        // doubled before the count. If any row is already default for that
                        // Mo_Type, the checkbox is forced off. This way a new template becomes the
                        // default only when its type has none yet.
                        int sd = (int)SqlHelper.ExecuteScalar("select count(Mo_ID) from MT_Templates where Mo_IsDefault=1 and Mo_Type='"+Util.ClearUnSafeString(type.Text).Replace("'", "''")+"'");
                        if (sd > 0)
                        {
                            isDefault.Checked = false;
                        }
                        int _emplateID = TemplateDo.AddTemplate(MO_Name.Text, TP_List.SelectedValue, Request["channel"], Util.ClearUnSafeString(type.Text), templateContent.Text, isDefault.Checked ? "1" : "0");
                        // Any result above -1 counts as success. The name, content and checkbox
                        // are then cleared, while the scheme and type stay for the next entry. A
                        // result of -1 or below shows no message; an exception shows the failure
                        // text.
                        if (_emplateID > -1)
                        {
                            msg.Text = "<font color='red'>温馨提示：添加模板<font color='blue'>" + MO_Name.Text + "</font>成功！</font>";
                            MO_Name.Text = "";
                            templateContent.Text = "";
                            isDefault.Checked = false;
                        }
                    }
                    catch
                    {
                        msg.Text = "<font color='red'>温馨提示：添加模板失败！</font>";
                    }
                } 
            }
           
        }
        #endregion


        protected void viewBtn_Click(object sender, EventArgs e)
        {

        }
    }
}
