/*
 * Fills the leftStr label with content produced by TemplateDo.GetAnalysisContent on each load of
 * the control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using System.Collections.Generic; using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.controls
{
    public partial class Left : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            leftStr.Text = this.BindData();
        }

        public string BindData()
        {
            // The arguments 2 and 3 are passed through unchanged to the template method.
            return TemplateDo.GetAnalysisContent(2, 3);
        }
    }
}
