using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;
using PRIRONOR.Web;
using PRIRONOR.DBUtility;
namespace RalreVan.Web.admin.Templates
{
    /// <summary>
    /// 修改CSS样式表
    /// </summary>
    public class Mo_Style_Modi : PRIRONOR.Web.admin.PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox cssName;
        protected TextBox cssFileName;
        protected DropDownList TP_List;
        protected Label msgkind;
        protected TextBox cssContent;
        protected CheckBox isDefault;
        protected Button modiBtn;
        protected Label msgbtn;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["Css_ID"]))
                {
                    BindData(Request["Css_ID"]);
                }
                else
                {
                    msg.Text = "<font color='red'>温馨提示：对不起！css样式信息已经不存在！</font><a href=# onclick='history.back(-1);'>返回</a>";
                    modiBtn.Visible = false;
                    msgbtn.Text = "<font color='red'>温馨提示：对不起！css样式信息已经不存在！</font><a href=# onclick='history.back(-1);'>返回</a>";
                }
                // This runs on every first load, whether or not the record could be bound.
                WebUtility.WebControlOnblur(cssName);
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData(string _id)
        {
            // The template list must be bound before the reader sets TP_List.SelectedValue.
            // Setting a value that is not among the list items throws, and the catch below then
            // reports a read failure.
            Tp_List_Bind();
            try
            {
                // The id is forced through an integer conversion before it is concatenated into
                // the SQL text.
                string sql = "select * from MT_Css where Css_ID=" + Util.GetStringToInt32(_id);
                using (SqlDataReader idr = SqlHelper.ExecuteReader(sql))
                {
                    while (idr.Read())
                    {
                        cssName.Text = idr["Css_Name"].ToString();
                        TP_List.SelectedValue = idr["Css_TP"].ToString();
                        cssFileName.Text = idr["Css_FileName"].ToString();
                        // The file path comes from the stored Css_FileName. Reading and writing
                        // both use the system default encoding, so the round trip keeps the same
                        // bytes.
                        cssContent.Text = fileHelper.ReadTextFile(Server.MapPath("~/Skins/Css/" + idr["Css_FileName"].ToString() + ".css"), System.Text.Encoding.Default);
                        // Only the exact string "1" counts as default. Any other stored value
                        // leaves the box unchecked.
                        isDefault.Checked = idr["Css_IsDefault"].ToString() == "1" ? true : false;
                    }
                }
            }
            catch
            {
                msg.Text = "<font color='red'>读取css样式失败！</font><a href=# onclick='history.back(-1);'>返回</a>";
                modiBtn.Visible = false;
                msgbtn.Text = "<font color='red'>读取css样式失败！</font><a href=# onclick='history.back(-1);'>返回</a>";
            }
        }
        /// <summary>
        /// 绑定模板
        /// </summary>
        public void Tp_List_Bind()
        {
            TP_List.DataSource = TemplateDo.GetTemplateList();
            TP_List.DataTextField = "TP_Name";
            TP_List.DataValueField = "TP_ID";
            TP_List.DataBind();
        }
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request["Css_ID"]))
            {
                // If the name, file name or content is empty, or no template is selected, the
                // click does nothing and shows no message.
                if (!string.IsNullOrEmpty(cssName.Text) && !string.IsNullOrEmpty(cssFileName.Text) && !string.IsNullOrEmpty(cssContent.Text))
                {
                    if (TP_List.SelectedIndex != -1)
                    {
                        try
                        {
                            // The file is written before the database update. If the update
                            // throws, the new file content stays on disk while the record keeps
                            // its old values. A changed file name writes a new file and leaves the
                            // old one in place.
                            fileHelper.WriteTextFile(Server.MapPath("~/Skins/Css/" + cssFileName.Text + ".css"), cssContent.Text, false, false, System.Text.Encoding.Default);
                            // The default flag is inlined as 1 or 0, and the id is converted to an
                            // integer. The text fields go in as parameters.
                            string strsql = "update  MT_Css set Css_TP=@Css_TP,Css_Name=@Css_Name,Css_FileName=@Css_FileName,Css_IsDefault=" + (isDefault.Checked ? 1 : 0) + " where Css_ID=" + Util.GetStringToInt32(Request["Css_ID"]);
                            SqlParameter[] parameters = {
                                new SqlParameter("@Css_TP", TP_List.SelectedValue),
                                new SqlParameter("@Css_Name", cssName.Text),
                                new SqlParameter("@Css_FileName", cssFileName.Text)
                            };
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strsql, parameters);
                            msg.Text = "<font color='red'>修改css样式成功！ </font>";
                        }
                        catch { msg.Text = "<font color='red'>修改css样式失败！ </font>"; }
                    }
                }
            }
        }
    }
}
