/*
 * Admin page for creating administrator accounts and managing existing ones in MT_admin. Page_Load
 * reads the page number and, on a first load with statusid and action, sets that admin's CX_Stat
 * and redirects back. It then binds a 15-per-page grid of all admins. adminAdd_Click checks that
 * the login name is unused, then stores a new admin with an MD5-hashed password through
 * AdminManager. RaiseCallbackEvent and GetCallbackResult answer a client callback about whether a
 * name is taken, and row deletes remove an admin by grid key.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.Model;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.AdminUser
{
    public class Admin_Add : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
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
        public string strWhere = string.Empty;
        public int pageIndexNow = 1;
        public string ShowPageText = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 分页
            // A non-numeric page falls back to 1. Other integers pass straight to the pager.
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {
                    pageIndexNow = 1;
                }
            }
            else
            {
                pageIndexNow = 1;
            }
            #endregion
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["statusid"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        int nid = Util.GetStringToInt32(Request["statusid"]);
                        Pro_status(nid);
                        // On failure Pro_status rethrows, the empty catch skips this redirect, and
                        // the grid is still bound below.
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch { }
                }
                Bind();
            }
        }
        protected void adminAdd_Click(object sender, EventArgs e)
        {
            // The login name comes from the raw form field "adminName", not from a server control.
            // A name that replaceStr reduces to empty is rejected with the sensitive-characters
            // message.
            if (!string.IsNullOrEmpty(WebUtility.replaceStr(Request["adminName"])))
            {
                SqlParameter[] nameParameters = { new SqlParameter("@username", WebUtility.replaceStr(Request["adminName"])) };
                // The parameterized count ensures that a name stored exactly is never added twice.
                // The cast assumes COUNT comes back as an int.
                int isadmin = (int)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select count(ID) from MT_admin where username=@username", nameParameters);
                if (isadmin == 0)
                {
                    PRIRONOR.Model.MT_admin myadmin = new PRIRONOR.Model.MT_admin();
                    myadmin.username = WebUtility.replaceStr(Request["adminName"]);
                    myadmin.realName = WebUtility.replaceStr(adminRealName.Text);
                    myadmin.Sex = Util.GetStringToInt32(adminSex.SelectedValue);
                    // The password is filtered by replaceStr before hashing, so the stored MD5 hex
                    // string is of the filtered text.
                    myadmin.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(WebUtility.replaceStr(adminPassword.Text), "md5");
                    // Radio value "0" means single login. Any other value, including an empty one,
                    // allows multiple logins.
                    myadmin.IsManyUserLogin = adminLogin.SelectedValue == "0" ? false : true;
                    myadmin.lastLoginIP = Request.UserHostAddress;
                    // Only a return of -1 counts as failure. On failure no message is set, so the
                    // page simply re-renders.
                    if (new PRIRONOR.BLL.AdminManager().AddAdmin(myadmin) == -1 ? false : true)
                    {
                        PRIRONOR.Common.alert.showAndGo("管理员注册成功", "Admin_Add.aspx");
                    }
                }
                else
                {
                    msg.Text = "<font color='red'>管理员登录名己经存在！</font>";
                }
            }
            else
            {
                msg.Text = "<font color='red'>管理员登录名中请不要包含危险敏感字符！</font>";
            }
        }
        public void Pro_status(int _id)
        {
            try
            {
                if (_id > 0)
                {
                    // The action value is converted to an integer and stored as the new CX_Stat. A
                    // non-numeric action becomes whatever that conversion returns.
                    string stx = "update MT_admin set CX_Stat=" + Util.GetStringToInt32(Request["action"]) + "where ID=" + _id;
                    SqlHelper.ExecuteNonQuery(stx);
                }
            }
            catch
            {
                msg.Text = "<font color='red'>状态更新失败！</font>";
                // The exception is rethrown after setting the message, so the caller's catch
                // decides what happens next.
                throw;
            }
        }
        /// <summary>
        /// Returns the answer that RaiseCallbackEvent stored earlier in the same request, so that
        /// method must run first.
        /// </summary>
        public string GetCallbackResult()
        {
            return ReturnValue;
        }

        protected string ReturnValue;
        public void RaiseCallbackEvent(string eventArgument)
        {
            // "no" means the name is already taken and "ok" means it is free.
            if (new PRIRONOR.BLL.AdminManager().IsUserNameExists(eventArgument))
            {
                ReturnValue = "no";
            }
            else
            {
                ReturnValue = "ok";
            }
        }
        public void Bind()
        {
            try
            {
                DBUtility.Pager objPager = new DBUtility.Pager();
                DataSet ds = new DataSet();
                // strWhere is never assigned, so the pager always gets an empty filter and lists
                // every admin.
                ds = objPager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_admin", "*", "ID", 15, pageIndexNow, 1, strWhere);
                GridView1.DataSource = ds;
                GridView1.DataBind();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ShowPageText = objPager.PageText("Admin_Add.aspx");
                    if (objPager.PageCount <= 1)
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                {
                    ShowPageText = "未找到相关记录";
                }
            }
            catch
            {
                msg.Text = "<font color='red'>数据加载失败！</font>";
            }
        }
        /// <summary>
        /// Turns the IsManyUserLogin flag into the label shown in the grid.
        /// </summary>
        public string GetJJ(bool flag)
        {
            if (flag == true)
            {
                return "允许多人登陆";
            }
            else
            {
                return "不允许多人登陆";
            }
        }
        protected void GridView1_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
        {
            // The key value is formatted straight into the SQL. Only a -1 result skips the rebind.
            if (SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, string.Format("delete MT_admin where id={0}", this.GridView1.DataKeys[e.RowIndex].Value)) == -1 ? false : true)
            {
                Bind();
            }
        }
    }
}
