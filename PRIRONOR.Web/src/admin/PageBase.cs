/*
 * Base class for admin pages. During OnInit it ties view state to the current session and then,
 * when the admin session value is missing, writes a script that alerts and sends the parent frame
 * to the admin login page before ending the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.Common;
namespace PRIRONOR.Web.admin {
    public class PageBase : System.Web.UI.Page {
        protected override void OnInit(EventArgs e) {
            //防止跨站伪造请求,微软的解决方案
            base.OnInit(e);
            // ViewStateUserKey must be set in OnInit or earlier. With the session id as key, view
            // state created under a different session fails validation on postback.
            this.ViewStateUserKey = this.Session.SessionID;
            //检测权限
            this.CheckAdminLogin();
        }

        public void CheckAdminLogin() {
            if ((Session["admin"]) == null) {
                try {
                    // Uses parent.location so that an admin page loaded inside a frame sends the
                    // whole frameset to admin/Index.aspx under the install path stored in
                    // Application["webInstallDir"].
                    Response.Write("<script>alert('温馨提示：请重新登录');parent.location.href='" + HttpContext.Current.Application["webInstallDir"].ToString() + "admin/Index.aspx'</script>");
                    Response.End();
                }
                catch {
                    return;
                }
            }
        }
    }
}
