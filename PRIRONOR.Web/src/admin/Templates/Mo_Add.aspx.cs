/*
 * Creates a template scheme from the entered name and description and, on success, sends the
 * browser to Mo_Manage.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.Common;

using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Templates
{
    /// <summary>
    /// 添加模板方案
    /// </summary>
    public partial class Mo_Add : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(ProgrammeName);
                WebUtility.WebControlOnblur(ProgrammeDes);
            }
        }

        protected void addBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ProgrammeName.Text))
            {
                // Exceptions from building or adding the scheme are swallowed, so such a failure
                // shows no message at all.
                try
                {
                    //添加模板方案
                    TemplateModel cModel = new TemplateModel(0,ProgrammeName.Text, ProgrammeDes.Text, 0);
                    // The model is built with 0 in its first and last fields; AddTemplate results
                    // of -1 or lower are reported as a failure.
                    int result = TemplateAction.TemplateDo.AddTemplate(cModel);
                    if (result > -1)
                    {
                        alert.showAndGo("恭喜你！添加模板方案成功！", "Mo_Manage.aspx");
                    }
                    else
                    {
                        alert.showOnly("添加模板方案失败！");
                    }
                } 
                catch
                { }
            }
        }
    }
}
