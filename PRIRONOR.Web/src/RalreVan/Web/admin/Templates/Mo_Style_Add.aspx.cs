/*
 * Admin page that adds a CSS style to a template scheme. On first load it fills TP_List with
 * schemes from TemplateDo.GetTemplateList. When there are none, it hides the list and the add
 * button and shows links to the scheme-adding page instead. On submit, addBtn_Click needs a name,
 * a file name, content and a selected scheme. It then checks MT_Css for a row with the same
 * Css_FileName. Only when none exists does it write the content to a .css file under ~/Skins/Css/
 * and insert the MT_Css row with Css_IsDefault 0. The file is written before the row is inserted.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Web;

namespace RalreVan.Web.admin.Templates
{
    public partial class Mo_Style_Add :PRIRONOR.Web.admin.PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                PRIRONOR.Web.WebUtility.WebControlOnblur(cssName);
                BindData();
            }
        }
        public void BindData()
        {
            Tp_List_Bind();
            if (TP_List.Items.Count == 0)
            {
                TP_List.Visible = false;
                msgkind.Text = "请[<a href='Mo_Add.aspx' style='color:red'>添加模板方案</a>]";
                addBtn.Visible = false;
                msgbtn.Text = "温馨提示：当前暂无任何模板方案！请先[<a href='Mo_Add.aspx' style='color:red'>添加模板方案</a>]";
            }
        }
        /// <summary>
        /// Resolves fileName plus ".css" to a full path and rejects any result outside
        /// ~/Skins/Css/. For example, "../x" resolves to ~/Skins/x.css and throws
        /// ArgumentException, which the catch in addBtn_Click turns into the failure message.
        /// </summary>
        private string GetCssFilePath(string fileName)
        {
            string baseDir = Path.GetFullPath(Server.MapPath("~/Skins/Css/"));
            // The trailing separator keeps the prefix check from accepting a sibling folder such
            // as Css2.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName + ".css"));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid css file name.", "fileName");
            }
            return fullPath;
        }
        public void Tp_List_Bind()
        {
            TP_List.DataSource = TemplateDo.GetTemplateList();
            TP_List.DataTextField = "TP_Name";
            TP_List.DataValueField = "TP_ID";
            TP_List.DataBind();
        }
        protected void addBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(cssName.Text) && !string.IsNullOrEmpty(cssFileName.Text) && !string.IsNullOrEmpty(cssContent.Text))
            {

                // With no scheme selected, the click does nothing and sets no message.
                if (TP_List.SelectedIndex != -1)
                {
                    try
                    {
                        bool ispass = false;
                        SqlParameter[] checkParam = new SqlParameter[] {
                            new SqlParameter("@Css_FileName", cssFileName.Text)};
                        SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select Css_TP from MT_Css where Css_FileName=@Css_FileName", checkParam);
                        // Any matching row marks the file name as taken; the loop only sets the
                        // flag.
                        while (reader.Read())
                        {
                            ispass = true;
                        }
                        reader.Close();
                        if (!ispass)
                        {
                            fileHelper.WriteTextFile(GetCssFilePath(cssFileName.Text), cssContent.Text, false, false, System.Text.Encoding.Default);
                            string str = "insert into MT_Css(Css_TP,Css_Name,Css_FileName,Css_IsDefault) values(@Css_TP,@Css_Name,@Css_FileName,0)";
                            SqlParameter[] param = new SqlParameter[] {
                                new SqlParameter("@Css_TP", TP_List.SelectedValue),
                                new SqlParameter("@Css_Name", cssName.Text),
                                new SqlParameter("@Css_FileName", cssFileName.Text)};
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, str, param);
                            msg.Text = "<font color='red'>添加css样式成功！[<a href='Mo_Style_Manage.aspx'>管理Css样式</a>]</font>";
                        }
                        else
                        {
                            msg.Text = "<font color='red'>抱歉！该css的文件名称" + cssFileName.Text + "的文件已经存在，请另换一个！[<a href='Mo_Style_Manage.aspx'>管理Css样式</a>]</font>";
                        }
                    }
                    catch
                    {
                            // Any exception, whether from the lookup, the path check, the file
                            // write or the insert, ends here with one generic failure message.
                            msg.Text = "<font color='red'>添加css样式失败！[<a href='Mo_Style_Manage.aspx'>管理Css样式</a>]</font>";
                    }
                }

            }
        }
    }
}
