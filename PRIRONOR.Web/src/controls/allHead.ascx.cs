/*
 * User control that, on every load including postbacks, fills the topStr label with the header
 * markup returned by TemplateDo.GetAnalysisContent(2, 1).
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
using PRIRONOR.TemplateAction;
using PRIRONOR.BLL;

namespace PRIRONOR.Web.controls
{
    public partial class allHead : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            topStr.Text = BindData();//绑定头部代码
        }

        public string BindData()
        {
            return TemplateDo.GetAnalysisContent(2, 1);
        }
    }
}
