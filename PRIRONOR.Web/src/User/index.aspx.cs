/*
 * Logs the user out: the logout button deletes cookie 0 and sends the browser to User/Login.aspx
 * under the application's install directory.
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
using PRIRONOR.Model;
using PRIRONOR.BLL;
namespace PRIRONOR.Web.User
{
    public partial class Index : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        //退出
        protected void goout_Click(object sender, EventArgs e)
        {
            Cookie.delCookie(0);

            // Application["webInstallDir"] must be set, or ToString throws; it is prefixed
            // directly to User/Login.aspx with no separator added.
            Response.Redirect(Application["webInstallDir"].ToString() + "User/Login.aspx");
        }
    }
}
