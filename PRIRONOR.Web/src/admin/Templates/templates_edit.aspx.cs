/*
 * Adds a new template programme from the name and description boxes through
 * TemplateDo.AddTemplate, then either moves to Mo_Manage.aspx or shows a failure alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.Templates
{
    public class Mo_Add : PageBase
    {
        protected HtmlForm form1;
        protected TextBox ProgrammeName;
        protected TextBox ProgrammeDes;
        protected Button addBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Both text boxes get WebControlOnblur once, on the first request.
                WebUtility.WebControlOnblur(ProgrammeName);
                WebUtility.WebControlOnblur(ProgrammeDes);
            
            }
        }
        protected void addBtn_Click(object sender, EventArgs e)
        {
            // An empty name does nothing and shows no message.
            if (!string.IsNullOrEmpty(ProgrammeName.Text))
            {

                // An exception from the add is swallowed, leaving the page with no message.
                try
                {

                    TemplateModel TpModel = new TemplateModel(0, ProgrammeName.Text, ProgrammeDes.Text, 0);
                    int status = TemplateDo.AddTemplate(TpModel);

                    // Any status of zero or more counts as success.
                    if (status > -1)
                    {
                        alert.showAndGo("恭喜你！添加模板方案成功！", "Mo_Manage.aspx");

                    }
                    else
                    {
                        alert.showOnly("添加模板方案失败！");
                    }
                }
                catch
                { 
                
                }
            }




        }
    }
}
