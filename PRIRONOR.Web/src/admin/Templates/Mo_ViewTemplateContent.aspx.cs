/*
 * Admin page that shows a template programme's content. On first load it passes the
 * ProgrammeContent request value to GetStringData.GetResultStr and stores the result in msg for
 * the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_ViewTemplateContent : PageBase
    {
        /// <summary>
        /// Stays empty if the conversion throws, because the catch swallows the exception.
        /// </summary>
        public string msg = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try
                {
                    GetStringData getDate = new GetStringData();
                    msg = getDate.GetResultStr(Request["ProgrammeContent"]);
                }
                catch { }
            }
        }
    }
}
