/*
 * A user control that adds administrator accounts, checks through a client callback whether a
 * login name is already taken, and lists administrators in a grid that supports deleting rows.
 * Page_Load registers a CallServer script that sends a name to RaiseCallbackEvent; that method
 * stores its answer in ReturnValue, which GetCallbackResult then returns. The grid is rebound on
 * every load and again after each successful delete.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.Model;

namespace PRIRONOR.Web
{
    public class AddAdministrator : System.Web.UI.UserControl, System.Web.UI.ICallbackEventHandler
    {
        /// <summary>
        /// Written by RaiseCallbackEvent and read by GetCallbackResult within the same callback
        /// request, which ASP.NET runs in that order.
        /// </summary>
        protected string ReturnValue;
        protected Label msg;
        protected TextBox adminRealName;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RadioButtonList adminSex;
        protected TextBox adminPassword;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox adminPasswordAgain;
        protected CompareValidator CompareValidator1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RadioButtonList adminLogin;
        protected Button adminAdd;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The generated reference passes the server's answer and the context to the client
            // function RecServer, and CallServer wraps it so page script can send a name.
            string cbReference = Page.ClientScript.GetCallbackEventReference(this, "arg", "RecServer", "context");
            string cbScript = "function CallServer(arg,context)" + "{" + cbReference + ";}";
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "CallServer", cbScript, true);
            // This runs on postbacks as well, not only on the first request.
            Bind();
        }

        protected void adminAdd_Click(object sender, EventArgs e)
        {
            // The login name comes from the posted field "adminName", not from a server control.
            // If replaceStr returns null or empty, the error message is shown and nothing is
            // saved.
            if (!String.IsNullOrEmpty(PRIRONOR.Web.WebUtility.replaceStr(Request["adminName"])))
            {
                MT_admin infor = new MT_admin();
                infor.username = PRIRONOR.Web.WebUtility.replaceStr(Request["adminName"]);
                infor.realName = PRIRONOR.Web.WebUtility.replaceStr(this.adminRealName.Text);
                // int.Parse throws a FormatException when no option is selected, because
                // SelectedValue is then empty.
                infor.Sex = int.Parse(this.adminSex.SelectedValue);
                // The stored value is the MD5 hex hash from FormsAuthentication, so any comparison
                // needs the entered text hashed the same way.
                infor.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(PRIRONOR.Web.WebUtility.replaceStr(this.adminPassword.Text), "md5"); ;
                // Only "0" means not allowed; any other value, including empty, gives true.
                infor.IsManyUserLogin = this.adminLogin.SelectedValue == "0" ? false : true;
                infor.lastLoginIP = Request.UserHostAddress;
                // The alert and redirect happen only when the result is not -1; otherwise the page
                // shows no message.
                if (new PRIRONOR.BLL.AdminManager().AddAdmin(infor) != -1)
                {
                    PRIRONOR.Common.alert.showAndGo("管理员注册成功", "Admin_Add.aspx");
                }
            }
            else
            {
                msg.Text = "<font color='red'>管理员登录名中请不要包含危险敏感字符！</font>";
            }
        }

        #region ICallbackEventHandler 成员

        public string GetCallbackResult()
        {
            return ReturnValue;
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            // eventArgument is the name sent by CallServer. The reply is "no" when the name is
            // taken and "ok" when it is free.
            if (new PRIRONOR.BLL.AdminManager().IsUserNameExists(eventArgument))
            {
                ReturnValue = "no";
            }
            else
            {
                ReturnValue = "ok";
            }
        }

        internal void Bind()
        {
            this.GridView1.DataSource = new PRIRONOR.BLL.AdminManager().GetAdministrators();
            this.GridView1.DataBind();
        }
        #endregion

        /// <summary>
        /// Maps the multi-login flag to one of two display texts: true means allowed, false means
        /// not allowed.
        /// </summary>
        public string GetJJ(bool flag)
        {
            if (flag)
            {
                return "允许多人登陆";
            }
            else
            {
                return "不允许多人登陆";
            }
        }
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Deletes the row using the grid's data key for the clicked row, and rebinds unless
            // the call returns -1.
            if (DBUtility.SqlHelper.ExecuteNonQuery(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, string.Format("delete MT_admin where id={0}", GridView1.DataKeys[e.RowIndex].Value)) != -1)
            {
                Bind();
            }
        }
    }
}
