/*
 * Lets a logged-in administrator change their own password. The user name comes from
 * Session["admin"], so a login must already have stored it. submit_Click hashes the old password,
 * counts matching MT_admin rows, and only if at least one matches hashes the new password and
 * updates that user's row. Results are shown in lblError.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;

namespace PRIRONOR.Web.admin.AdminUser
{
    public partial class UpdatePwd : PageBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void submit_Click(object sender, EventArgs e)
        {

            // The same replaceStr-then-MD5 transform must be used wherever passwords are stored,
            // or the comparison never matches.
            string oldPwd = FormsAuthentication.HashPasswordForStoringInConfigFile(WebUtility.replaceStr(OldPwd.Text), "MD5");
            //验证原密码是否正确
            string sql1 = "Select count(0) from MT_admin where username=@username and Password=@password";
            SqlParameter[] param1 = {
                new SqlParameter("@username", Session["admin"].ToString()),
                new SqlParameter("@password", oldPwd)
            };
            // count(0) returns the number of rows with this user name and hash; zero means a wrong
            // old password.
            int m = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sql1, param1));
            if (m > 0)
            {
                string newPwd = FormsAuthentication.HashPasswordForStoringInConfigFile(WebUtility.replaceStr(NewPwd.Text), "MD5");
                //修改密码
                string sql2 = "Update MT_admin set Password=@password where username=@username";
                SqlParameter[] param2 = {
                    new SqlParameter("@password", newPwd),
                    new SqlParameter("@username", Session["admin"].ToString())
                };
                // n is the number of rows changed; zero means no row held this user name, reported
                // as a failure.
                int n = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sql2, param2);
                if (n > 0)
                    this.lblError.Text = "密码修改成功!";
                else
                    this.lblError.Text = "密码修改失败!";
            }
            else
            {
                this.lblError.Text = "原始密码错误!";
            }
        }

        protected void adminName_Load(object sender, EventArgs e)
        {
            // If the session has no admin value, ToString throws and the catch leaves the label
            // unchanged.
            try
            {
                this.adminName.Text = "<Font color='gray'>登录名：</Fomt><Font color='red'>" + Session["admin"].ToString() + "</Font>";
            }
            catch
            {

            }
        }
    }
}
