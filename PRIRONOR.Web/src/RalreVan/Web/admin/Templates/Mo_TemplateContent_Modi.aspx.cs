/*
 * Admin edit page that loads one MT_Templates row, chosen by the Mo_ID query value, into a form
 * and saves the edited values through TemplateDo.UpdateTemplate. On first load Page_Load calls
 * BindData, which fills the TP_List type list through Tp_List_Bind before selecting the row's
 * type, so the stored type id can be matched. The row's channel and type go into hidden fields,
 * while ModiBtn_Click reads channel and type from the request. When Mo_ID is missing or the row
 * cannot be read, the page shows a not-found message and hides the save button.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using PRIRONOR.Web.admin;
using PRIRONOR.Common;
using PRIRONOR.Web;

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
        protected HtmlInputHidden typeBak;
        protected TextBox templateContent;
        protected CheckBox isDefault;
        protected Label msgbtn;
        protected Button ModiBtn;
        protected Button viewBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps a postback's edited values from being
            // replaced by the stored row before ModiBtn_Click reads them.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["Mo_ID"]))
                {
                    BindData(Request["Mo_ID"]);
                }
                else
                {
                    // Without Mo_ID the same not-found text goes into both msg and msgbtn, and
                    // both buttons are hidden, so nothing on the page can submit.
                    msg.Text = "<font color='red'>温馨提示：对不起！模板信息已经不存在！</font><a href=# onclick='history.back(-1);'>返回</a>";
                    ModiBtn.Visible = false;
                    viewBtn.Visible = false;
                    msgbtn.Text = "<font color='red'>温馨提示：对不起！模板信息已经不存在！</font><a href=# onclick='history.back(-1);'>返回</a>";
                }
                //初始化文本框样式
                WebUtility.WebControlOnblur(MO_Name);
            }
        }
        public void BindData(string _id)
        {
            // The list must be bound first, because assigning SelectedValue to a value that is not
            // among the items throws, and the catch below then shows the not-found message.
            Tp_List_Bind();
            try
            {
                // int.Parse throws on a non-numeric Mo_ID such as "abc", which lands in the catch.
                // A numeric one such as "7" is written into the SQL as the integer 7.
                string sql = "select * from MT_Templates where Mo_ID=" + int.Parse(_id);
                SqlDataReader sdr = (SqlDataReader)SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, System.Data.CommandType.Text, sql);
                try
                {
                // Columns are read by position: 1 name, 2 type id, 3 channel, 4 type, 5 content, 6
                // default flag. If no row matches, the loop never runs and the form stays empty
                // with no message.
                while (sdr.Read())
                {
                    MO_Name.Text = sdr[1].ToString();
                    TP_List.SelectedValue = sdr[2].ToString();
                    channelBak.Value = sdr[3].ToString();
                    typeBak.Value = sdr[4].ToString();
                    templateContent.Text = sdr[5].ToString();
                    // Only the stored text "1" checks the box. "0", NULL or any other value leaves
                    // it unchecked.
                    isDefault.Checked = sdr[6].ToString() == "1" ? true : false;

                }
                }
                finally
                {
                    // The finally closes the reader even when assigning a control throws, before
                    // the outer catch runs.
                    sdr.Close();
                }
                
            }
            catch
            {
                // Any failure here (a bad id, a database error or a type id missing from TP_List)
                // hides only ModiBtn. viewBtn stays visible, unlike the missing-Mo_ID path.
                msg.Text = "<font color='red'>温馨提示：对不起！模板信息已经不存在！</font><a href=# onclick='history.back(-1);'>返回</a>";
                ModiBtn.Visible = false;
            }
        }
        //绑定模板类型下来表
        public void Tp_List_Bind()
        {
            TP_List.DataSource = TemplateDo.GetTemplateList();
            TP_List.DataTextField = "TP_Name";
            // TP_ID is the value BindData later matches through SelectedValue, so it must be the
            // same key stored in column 2 of MT_Templates.
            TP_List.DataValueField = "TP_ID";
            TP_List.DataBind();
        }
        protected void ModiBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request["Mo_ID"]))
            {
                // The update runs only when Mo_ID, a type selection, channel, type, name and
                // content are all non-empty. If any is missing, the click does nothing and shows
                // no message.
                if (TP_List.SelectedIndex != -1 && !string.IsNullOrEmpty(Request["channel"]) && !string.IsNullOrEmpty(Request["type"]))
                {
                    if (!string.IsNullOrEmpty(MO_Name.Text) && !string.IsNullOrEmpty(TP_List.SelectedValue) && !string.IsNullOrEmpty(Request["channel"]) && !string.IsNullOrEmpty(Request["type"]) && !string.IsNullOrEmpty(templateContent.Text))
                    {
                        try
                        {
                            // The checkbox is sent as "1" or "0", the same encoding BindData reads
                            // back. A result of 0 or more shows the success message; an exception
                            // leaves msg unchanged.
                            int result = TemplateDo.UpdateTemplate(Request["Mo_ID"], MO_Name.Text, TP_List.SelectedValue, Request["channel"], Request["type"], templateContent.Text, isDefault.Checked == true ? "1" : "0");
                            if (result > -1)
                            {
                                msg.Text = "<font color='red'>温馨提示：修改模板<font color='blue'>" + MO_Name.Text + "</font>成功！</font>";
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        protected void viewBtn_Click(object sender, EventArgs e)
        {
        }
    }
}
