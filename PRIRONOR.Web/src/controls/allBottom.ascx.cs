/*
 * Footer control that fills its label with template content followed by a fixed, centred credit
 * link.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.controls
{
    public class allBottom : System.Web.UI.UserControl
    {
        protected Label bottomStr;

        private Encoding defaultEncoding = Encoding.Default;
        protected void Page_Load(object sender, EventArgs e)
        {
            bottomStr.Text = this.BindData() + "<div style='"+
                "background-color:#FDEDF0;text-align:center'>" +
                " <a href='http://www.vendor.example' target='_blank'>示例公司免费提供</a></div>";
        }
        public string BindData()
        {
            // Returns the TemplateDo content for arguments (2, 2) unchanged; Page_Load appends the
            // credit markup after it.
            return TemplateDo.GetAnalysisContent(2, 2);
        }
    }
}
