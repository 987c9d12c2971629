/*
 * Lists every MT_Css row in a repeater and handles deletions requested through the query string.
 * When action=del arrives with a Css_ID and a cssName, the row is deleted and its .css file under
 * ~/Skins/Css/ is removed. The list is bound after that, so it no longer shows the deleted entry.
 * ShowTP turns a template scheme id into its TP_Name for display, and returns an empty string when
 * the lookup fails.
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
    ///样式风格模块——css管理
    ///</summary>
    public partial class Mo_Style_Manage :PRIRONOR.Web.admin.PageBase
    {
        protected global::System.Web.UI.WebControls.Repeater Css_List;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Deletion runs only on a first request, and only when all three values are
                // present.
                if (!string.IsNullOrEmpty(Request["Css_ID"]) && !string.IsNullOrEmpty(Request["cssName"]) && Request["action"] == "del")
                {
                    DelAction(Request["Css_ID"].ToString(),Request["cssName"].ToString());
                }

                BindData();
            }
        }

        //删除操作
        public void DelAction(string _id,string _cssName)
        {
            try
            {
                string Str_Sql = "delete from MT_Css where Css_ID=" + int.Parse(_id);
                // The path is resolved before any SQL runs, so a cssName that leaves the style
                // folder throws into the catch and the row is kept.
                string cssPath = GetCssFilePath(_cssName);
                SqlParameter[] arrParams = null;

                // The row is deleted first; if removing the file then fails, the row is already
                // gone and the user still sees the failure alert.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, Str_Sql, arrParams);

                PRIRONOR.DBUtility.fileHelper myDel = new PRIRONOR.DBUtility.fileHelper();
                myDel.Delete(cssPath);
            }
            catch
            {
                PRIRONOR.Common.alert.showOnly("删除失败");
            }
        }

        //取得css文件在样式目录下的物理路径
        private string GetCssFilePath(string _fileName)
        {
            string baseDir = System.IO.Path.GetFullPath(Server.MapPath("~/Skins/Css/"));
            if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                baseDir += System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, _fileName + ".css"));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("cssName");
            return fullPath;
        }

        //绑定数据
        public void BindData()
        {
            try
            {
                string Str_Sql = "select * from MT_Css";
                SqlParameter[] arrParams = null;

                // The whole table, unfiltered and unpaged, becomes the repeater's data source.
                Css_List.DataSource =SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, Str_Sql, arrParams);
                Css_List.DataBind();
            }
            catch
            {
                PRIRONOR.Common.alert.showOnly("读取样式列表失败");
            }
        }

        //显示版方案名称
        public string ShowTP(string _id)
        {
            string _str = "";
            if (!string.IsNullOrEmpty(_id))
            {
                try
                {
                
                     // Any exception, including int.Parse rejecting a non-numeric id, is
                     // swallowed, and the empty default is returned.
                     _str = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select TP_Name from MT_TemplateProgramme where TP_ID=" + int.Parse(_id));
                }
                catch
                { }
            }

            return _str;
        }
    }
}
