/*
 * Edit form for one MT_Templates record, chosen by Mo_ID in the query string. A first request
 * binds the scheme drop-down, then loads the record into the controls and keeps its channel in a
 * hidden field. Without Mo_ID, both buttons are hidden and a not-found message with a back link is
 * shown. ModiBtn_Click checks the inputs and clears the default flag if another record of the same
 * type is already default. It then saves through TemplateDo.UpdateTemplate, taking the channel
 * from the request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.TemplateAction;
 
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
namespace RalreVan.Web.admin.Templates
{
    public class Mo_TemplateContent_Modi : PRIRONOR.Web.admin.PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox MO_Name;
        protected DropDownList TP_List;
        protected Label msgkind;
        protected HtmlInputHidden channelBak;
        protected TextBox type;
        protected TextBox templateContent;
        protected CheckBox isDefault;
        protected Label msgbtn;
        protected Button ModiBtn;
        protected Button viewBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The type box gets the pattern [^a-zA-Z0-9] for blur handling. The server also
                // passes its text through Util.ClearUnSafeString before use.
                Util.TextBoxOnblurClear(this.type, @"[^a-zA-Z0-9]");
                if (!string.IsNullOrEmpty(Request["Mo_ID"]))
                {
                    BindData(Request["Mo_ID"]);

                }
                else
                {
                    this.msg.Text = "<font color='red'>温馨提示：对不起！模板信息已经不存在！</font><a href=# onclick='history.back(-1);'>返回</a>";
                    this.ModiBtn.Visible = false;
                    this.viewBtn.Visible = false;
                    this.msgbtn.Text = "<font color='red'>温馨提示：对不起！模板信息已经不存在！</font><a href=# onclick='history.back(-1);'>返回</a>";
                }
                PRIRONOR.Web.WebUtility.WebControlOnblur(MO_Name);

            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="_id">模板id</param>
        public void BindData(string _id)//绑定数据库
        {
            // The scheme items must exist before SelectedValue is set from the record. If the
            // stored scheme id is not in the list, the setter throws and the catch shows the
            // read-failure message.
            Tp_List_Bind();
            try
            {
                string pro = "select * from MT_Templates where Mo_ID=" + Util.GetStringToInt32(_id);
                using (SqlDataReader dr = SqlHelper.ExecuteReader(pro))
                {
                    // Columns are read by position from select *, so the table's column order
                    // matters: 1 is the name, 2 the scheme, 3 the channel, 4 the type, 5 the
                    // content and 6 the default flag. If no row matches, the controls stay empty
                    // and no message is shown.
                    while (dr.Read())
                    {
                        this.MO_Name.Text = dr[1].ToString();
                        this.TP_List.SelectedValue = dr[2].ToString();
                        this.channelBak.Value = dr[3].ToString();
                        this.type.Text = dr[4].ToString();
                        this.templateContent.Text = dr[5].ToString();
                        // The checkbox is ticked only when the stored value's text is exactly "1".
                        this.isDefault.Checked = dr[6].ToString() == "1" ? true : false;
                    }
                }

            }
            catch
            {
                this.msg.Text = "<font color='red'>温馨提示：对不起！读取模板信息失败！</font>";
            }

        }
        /// <summary>
        /// 绑定数据库
        /// </summary>
        public void Tp_List_Bind()//绑定数据库类别
        {
            this.TP_List.DataSource = TemplateDo.GetTemplateList();//返回数据库结果集
            TP_List.DataTextField = "TP_Name";
            TP_List.DataValueField = "TP_ID";
            TP_List.DataBind();
        }
        /// <summary>
        /// 顾名思义修改按钮事件。
        /// </summary>
        protected void ModiBtn_Click(object sender, EventArgs e)//修改按钮事件
        {
            // Without Mo_ID there is no record to update, so the click does nothing.
            if (!string.IsNullOrEmpty(Request["Mo_ID"]))
            {
                if (this.TP_List.SelectedIndex != -1 && !string.IsNullOrEmpty(Request["channel"]) && !string.IsNullOrEmpty(this.type.Text))
                {
                    if (!string.IsNullOrEmpty(this.MO_Name.Text) && !string.IsNullOrEmpty(this.TP_List.SelectedValue) && !string.IsNullOrEmpty(Request["channel"]) && !string.IsNullOrEmpty(this.type.Text) && !string.IsNullOrEmpty(this.templateContent.Text))
                    {
                        try
                        {
                            int int_Mo_IsDefault = 0;
                            // The record being edited is excluded from the count, so re-saving the
                            // current default keeps its flag. Example: record 7 is the default for
                            // its type. Editing 7 counts 0 others, so the flag stays; editing 8
                            // with the box ticked counts 1, so the box is cleared before saving.
                            int_Mo_IsDefault = (int)PRIRONOR.DBUtility.SqlHelper.ExecuteScalar("select count(Mo_ID) from MT_Templates where Mo_IsDefault=1 and Mo_ID<>" + Util.GetStringToInt32(Request["Mo_ID"]) + " and Mo_Type='" + Util.ClearUnSafeString(this.type.Text) + "'");
                            if (int_Mo_IsDefault > 0)
                            {
                                this.isDefault.Checked = false;
                            }
                            int i = TemplateDo.UpdateTemplate(Request["Mo_ID"], this.MO_Name.Text, this.TP_List.SelectedValue, Request["channel"], Util.ClearUnSafeString(this.type.Text), this.templateContent.Text, this.isDefault.Checked ? "1" : "0");
                            // A result above -1 shows the success message. Any exception in this
                            // block is swallowed with no message, and the form keeps the entered
                            // values.
                            if (i > -1)
                            {
                                this.msg.Text = "<font color='red'>温馨提示：修改模板<font color='blue'>" + this.MO_Name.Text + "</font>成功！</font>";
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 控件“预览”按钮Click事件处理
        /// </summary>
        protected void viewBtn_Click(object sender, EventArgs e)//预览按钮事件
        {
        }
    }
}
