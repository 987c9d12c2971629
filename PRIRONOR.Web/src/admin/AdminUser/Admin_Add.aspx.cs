/*
 * Admin page built on PageBase that hosts an AddAdministrator control; its Page_Load adds no work
 * of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.AdminUser
{
    public class Admin_Add : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected AddAdministrator AddAdministrator1;
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }        
    }
}
