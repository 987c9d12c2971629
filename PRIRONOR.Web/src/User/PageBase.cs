/*
 * Base page for the member area. Before a derived page runs, OnInit checks the application's
 * webOpen flag, ties view state to the session, and requires both the username and userid cookies.
 * It copies them into userName and userID for derived pages such as the password and order pages.
 */
using System;
using System.Web;
using System.Web.UI;
using PRIRONOR.BLL;
using PRIRONOR.Common;

namespace PRIRONOR.Web.User 
{
    public class PageBase : System.Web.UI.Page
    {
        public string userName = null;
        public string userID = null;

        protected override void OnInit(System.EventArgs e)
        {
            //判断网站是否可以正常访问
            string webOpenOrClose = System.Web.HttpContext.Current.Application["webOpen"].ToString();
            // A value of "0" redirects to webCloseNote.ashx. A value of "2" writes the close
            // description and lets processing continue.
            if (webOpenOrClose == "0")
            {
                Response.Redirect(System.Web.HttpContext.Current.Application["webInstallDir"].ToString() + "webCloseNote.ashx");
            }
            else if (webOpenOrClose == "2")//网站关闭描述
            {
                Response.Write(System.Web.HttpContext.Current.Application["webCloseDes"].ToString());
            }

            base.OnInit(e);
            // Setting ViewStateUserKey to the session ID makes view state produced in one session
            // fail validation in another.
            this.ViewStateUserKey = Session.SessionID;

            CheckUserLogin();
        }

        public void CheckUserLogin()
        {
            if (Cookie.getCookie(0, "username") == null || Cookie.getCookie(0, "userid") == null)
            {
                Response.Write("<script>alert('系统提示：请重新登录！');parent.location.href='" + System.Web.HttpContext.Current.Application["webInstallDir"].ToString() + "User/Login.aspx'</script>");
                // Response.End stops the page here, so a derived page never runs with userID still
                // null.
                Response.End();
            }
            else
            {
                userName = Cookie.getCookie(0, "username");
                userID = Cookie.getCookie(0, "userid");
            }
        }
    }
}
