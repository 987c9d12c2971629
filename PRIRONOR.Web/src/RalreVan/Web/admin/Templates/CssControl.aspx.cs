/*
 * Edits one stylesheet record and its .css file. On first load, the Css_ID query value selects an
 * MT_Css row, and the row's name, template scheme, file name and default flag fill the form, along
 * with the file's text. The save button writes the text back to disk and then updates the row.
 * Both reading and writing find the file through GetCssFilePath, which only accepts paths that
 * stay under ~/Skins/Css/. The template list is bound before the row is read, because the row's
 * Css_TP is then set as that list's selected value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
namespace RalreVan.Web.admin.Templates
{
    ///<summary>
    ///样式风格模块——修改css文件
    ///</summary>
    public partial class Mo_Style_Modi : PRIRONOR.Web.admin.PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on the first request; on a postback the edited control values
            // must survive so the click handler can read them.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["Css_ID"]))
                {
                    BindData(Request["Css_ID"].ToString());
                }
                else
                {
                    msg.Text = "<font color='red'>温馨提示：对不起！css样式信息已经不存在！</font><a href=# onclick='history.back(-1);'>返回</a>";
                    // Without an id there is nothing to save, so the save button is hidden.
                    modiBtn.Visible = false;

                    msgbtn.Text = "<font color='red'>温馨提示：对不起！css样式信息已经不存在！</font><a href=# onclick='history.back(-1);'>返回</a>";
                }

                PRIRONOR.Web.WebUtility.WebControlOnblur(cssName);
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData(string _id)
        {
            //绑定模版方案
            Tp_List_Bind();
            try
            {
                // int.Parse turns a non-numeric id into an exception, which the outer catch
                // reports as a read failure; only a number reaches the SQL text.
                string Str_Sql = "select * from MT_Css where Css_ID=" + int.Parse(_id);
                SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, Str_Sql);
                try
                {
                    // If no row matches, the form stays empty and no message is shown; if several
                    // rows matched, the last one read would fill the form.
                    while (dr.Read())
                    {
                        cssName.Text = dr["Css_Name"].ToString();
                        // Setting SelectedValue to a value that is not in the bound template list
                        // throws, and the outer catch then reports a read failure.
                        TP_List.SelectedValue = dr["Css_TP"].ToString();
                        cssFileName.Text = dr["Css_FileName"].ToString();
                        // The file is read with the system default encoding, the same encoding the
                        // save handler writes with.
                        cssContent.Text = PRIRONOR.DBUtility.fileHelper.ReadTextFile(GetCssFilePath(dr["Css_FileName"].ToString()),System.Text.Encoding.Default);
                        // Css_IsDefault is compared as a string, so the box is checked only when
                        // the value renders as "1".
                        isDefault.Checked = dr["Css_IsDefault"].ToString() == "1" ? true : false;
                    }
                }
                finally
                {
                    // The reader is closed even when filling a control throws part way through the
                    // loop.
                    dr.Close();
                }
            }
            catch
            { msg.Text = "<font color='red'>读取css样式信息失败！ </font>"; }
        }

        /// <summary>
        ///绑定模版方案列表
        /// </summary>
        public void Tp_List_Bind()
        {
            TP_List.DataSource = PRIRONOR.TemplateAction.TemplateDo.GetTemplateList();
            TP_List.DataTextField = "TP_Name";
            TP_List.DataValueField = "TP_ID";
            TP_List.DataBind();
        }
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request["Css_ID"]))
            {
                // Name, file name and content must all be filled in; otherwise the click does
                // nothing and shows no message.
                if (!string.IsNullOrEmpty(cssName.Text) && !string.IsNullOrEmpty(cssFileName.Text) && !string.IsNullOrEmpty(cssContent.Text))
                {
                    if (TP_List.SelectedIndex != -1)
                    {
                        // The file is written before the row is updated, so a failed update leaves
                        // the new file contents beside the old row; either failure shows the same
                        // message.
                        try
                        {
                            //修改css物理文件
                            fileHelper.WriteTextFile(GetCssFilePath(cssFileName.Text), cssContent.Text,false,false,System.Text.Encoding.Default);

                            //修改数据库
                            string Str_Sql = "update  MT_Css set Css_TP=@Css_TP,Css_Name=@Css_Name,Css_FileName=@Css_FileName,Css_IsDefault=" + (isDefault.Checked == true ? 1 : 0) + " where Css_ID=" + int.Parse(Request["Css_ID"].ToString());
                            // Template, name and file name are sent as parameters, while the
                            // default flag is concatenated as 1 or 0 and the id as a parsed
                            // integer.
                            SqlParameter[] arrParams =
                            {
                                new SqlParameter("@Css_TP", TP_List.SelectedValue),
                                new SqlParameter("@Css_Name", cssName.Text),
                                new SqlParameter("@Css_FileName", cssFileName.Text)
                            };

                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, Str_Sql, arrParams);

                            msg.Text = "<font color='red'>修改css样式成功！ </font>";
                        }
                        catch
                        { msg.Text = "<font color='red'>修改css样式失败！ </font>"; }
                    }
                }
            }
        }

        /// <summary>
        /// 取得css文件在样式目录下的物理路径
        /// </summary>
        private string GetCssFilePath(string _fileName)
        {
            // GetFullPath normalises the mapped folder, and a trailing separator is added so the
            // prefix check below cannot match a sibling folder whose name merely starts with Css.
            string baseDir = System.IO.Path.GetFullPath(Server.MapPath("~/Skins/Css/"));
            if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                baseDir += System.IO.Path.DirectorySeparatorChar;
            // The caller passes a name without its extension: "site" becomes <base>site.css, while
            // a name containing "..\" resolves outside the base and fails the prefix check.
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, _fileName + ".css"));
            // The comparison ignores case; the ArgumentException lands in the caller's catch block
            // and is shown as an ordinary failure message.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("cssFileName");
            return fullPath;
        }
    }
}
