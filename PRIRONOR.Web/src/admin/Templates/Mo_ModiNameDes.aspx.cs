/*
 * Edits the name and description of one template, chosen by the TPID query value. The first load
 * fills both text boxes through TemplateDo, and the button saves the edited text back through the
 * same class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;
using System.Data.SqlClient;

namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_ModiNameDes : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(ProgrammeName);
                WebUtility.WebControlOnblur(ProgrammeDes);
                if (!string.IsNullOrEmpty(Request.QueryString["TPID"]))
                {
                    try
                    {
                        // Load errors are swallowed, so a bad TPID just leaves the boxes empty.
                        BindData(Request.QueryString["TPID"].ToString());
                    }
                    catch { }
                }
            }
        }
        public void BindData(string _mid)
        {
           TemplateModel model= new TemplateModel();
           model = TemplateDo.GetTemplateSingleNameDes(_mid);
           this.ProgrammeName.Text = model.TP_Name;
           this.ProgrammeDes.Text = model.TP_Des;
        }
        protected void ModiBtn_Click(object sender, EventArgs e)
        {
            // Nothing happens unless TPID and both fields are non-empty.
            if (!string.IsNullOrEmpty(Request.QueryString["TPID"]) && !string.IsNullOrEmpty(ProgrammeName.Text) && !string.IsNullOrEmpty(ProgrammeDes.Text))
            {
                try
                {
                    // Single quotes are removed before saving, so "Bob's" is stored as "Bobs".
                    int rst=TemplateDo.UpdateTemplateSingleNameDes(Request.QueryString["TPID"],ProgrammeName.Text.Replace("'",""),ProgrammeDes.Text.Replace("'",""));
                    // Any result above -1 is shown as success; an exception shows the failure
                    // message.
                    if(rst>-1)
                    {
                        msg.Text = "<font color='red'>操作提示：修改成功！</font>";
                    }
                    else
                    {
                        msg.Text = "<font color='red'>操作提示：修改失败！</font>";
                    }
                }
                catch { msg.Text = "<font color='red'>操作提示：修改失败！</font>"; }
            }
        }
    }
}
