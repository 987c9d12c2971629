/*
 * Code-behind for a PageBase-derived page whose own load handler does nothing, so none of its
 * output comes from this class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Templates
{
    public partial class usualLabel : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
