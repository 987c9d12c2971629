/*
 * On first load only, the CusLabelContent request value is passed through
 * GetStringData.GetResultStr and the result is kept in msg for the page; any exception is
 * swallowed, so msg stays empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_ViewModiCusLabel : PageBase
    {
        public string msg = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try
                {
                    GetStringData gd = new GetStringData();
                    msg = gd.GetResultStr(Request["CusLabelContent"]);
                }
                catch
                { }

            }
        }
    }
}
