/*
 * Changes the logged-in user's password stored in MT_User. Page_Load sets username from cookies
 * and passes the three password boxes to WebUtility.WebControlOnblur. On click, the MD5 hash of
 * the old password is compared with the stored u_Pwd for this.userID. Only on a match, and when
 * the new and confirmation entries agree, is the new hash written back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using PRIRONOR.BLL;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;


namespace PRIRONOR.Web.User.Info
{
    public partial class Pwd_Modi : PageBase
    {
        public string username = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // username is filled only when the userid cookie converts to a positive number.
            if (PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid"))>0)
            {
                username = Util.ClearUnSafeString(Util.GetCookie("username"));
            }
            WebUtility.WebControlOnblur(newcpwd);
            WebUtility.WebControlOnblur(newpwd);
            WebUtility.WebControlOnblur(oldpwd);
        }

        protected void modiBtn_Click(object sender, EventArgs e)
        {
            // Nothing happens unless the page's validators passed.
            if(this.Page.IsValid)
            {

                // If any of the three boxes is empty, the handler exits without a message.
                if ((!string.IsNullOrEmpty(oldpwd.Text)) && (!string.IsNullOrEmpty(newpwd.Text)) && (!string.IsNullOrEmpty(newcpwd.Text)))
                {
                    bool flag = false;

                    // top 1 means the loop below reads at most one row; flag stays false when no
                    // row exists for the id.
                    using (SqlDataReader dr = SqlHelper.ExecuteReader("select top 1 u_Pwd from  MT_User where u_ID=" + Util.GetStringToInt32(this.userID)))
                    {
                        while (dr.Read())
                        {
                            // HashPasswordForStoringInConfigFile returns uppercase hex, and Equals
                            // is case-sensitive, so the stored value must be in that same form to
                            // match.
                            string strmima = FormsAuthentication.HashPasswordForStoringInConfigFile(this.oldpwd.Text.ToString(), "md5");
                            if ((dr[0].ToString().Equals(strmima)))
                            {
                                flag = true;
                            }
                        }
                    }
                    if (flag)
                    {

                        // When new and confirmation differ, no message is set here.
                        if ((this.newpwd.Text.Equals(this.newcpwd.Text)))
                        {

                            string strmima = FormsAuthentication.HashPasswordForStoringInConfigFile(this.newpwd.Text.ToString(), "md5");

                            string connectionString = SqlHelper.ConnectionStringLocalTransaction;
                            // The update is parameterized, with the hash and converted user id
                            // passed as @pwd and @id.
                            int res = SqlHelper.ExecuteNonQuery(connectionString, CommandType.Text, "update MT_User set u_Pwd=@pwd  where u_ID=@id",
                                new SqlParameter[] { new SqlParameter("@pwd", strmima), new SqlParameter("@id", Util.GetStringToInt32(this.userID)) });

                            // Any non-negative affected-row count, including 0, shows the success
                            // alert.
                            if (res > -1)
                            {
                                alert.show("修改密码成功！");
                            }
                        }
                    }
                    else
                    {
                        // Reached only when the old password hash did not match or no user row was
                        // found.
                        msg.Text = "旧密码错误！";
                    }

                }

            }

        }
    }

}
