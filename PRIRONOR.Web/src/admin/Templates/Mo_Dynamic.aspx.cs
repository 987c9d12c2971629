/*
 * Handles the add button of the page that creates a custom dynamic page. When both the page name
 * and the template content are filled in, it saves them with the description through
 * TemplateDo.AddDynamicPage, then redirects through alert.showAndGo: to Mo_Dynamic_Manage.aspx on
 * success, or back to this URL on failure. An exception is swallowed and no message is shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.Common;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;

namespace PRIRONOR.Web.admin.Templates
{
    /// <summary>
    /// 自定义页面
    /// </summary>
    public partial class Mo_Dynamic : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void addBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(DynamicPageName.Text) && !string.IsNullOrEmpty(TemplateContent.Text))
            {
                try
                {
                    int isok = TemplateDo.AddDynamicPage(DynamicPageName.Text, DynamicPageText.Text, TemplateContent.Text);
                    if (isok > -1)
                    {
                        alert.showAndGo("恭喜你！添加自定义页面成功！", "Mo_Dynamic_Manage.aspx");
                    }
                    else
                    {
                        alert.showAndGo("添加自定义页面失败！", Request.RawUrl);
                    }
                }
                catch { }
            }
        }
    }
}
