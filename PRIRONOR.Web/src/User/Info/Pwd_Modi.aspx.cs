/*
 * Lets a logged-in user change their password. The button handler hashes the old password the user
 * typed and compares it with the stored hash for the user ID that PageBase reads from the login
 * cookie. Only when they match, and when both new-password boxes agree, does it store the hash of
 * the new password. Page_Load only attaches blur handling to the three password boxes.
 */
using System;
using System.Data.SqlClient;
using System.Web.Security;
using PRIRONOR.DBUtility;
using System.Web.UI;
using System.Data;//Please add references
namespace PRIRONOR.Web.User.Info
{
    public partial class Pwd_Modi : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            WebUtility.WebControlOnblur(newcpwd);
            WebUtility.WebControlOnblur(newpwd);
            WebUtility.WebControlOnblur(oldpwd);

        }

        #region 账户设置-完成
        /// <summary>
        /// 账户设置-完成
        /// </summary>
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {


                if (!string.IsNullOrEmpty(oldpwd.Text) && !string.IsNullOrEmpty(newpwd.Text) && !string.IsNullOrEmpty(newcpwd.Text))
                {
                    bool flag = false;//原账户密码是否正确

                    // int.Parse throws if the userID cookie value is not a whole number. The
                    // parsed number is concatenated into the query text, not passed as a
                    // parameter.
                    SqlDataReader odr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction,
                     CommandType.Text, "select top 1 u_Pwd from  MT_User where u_ID=" + int.Parse(userID));
                    while (odr.Read())
                    {

                        // The typed old password gets the same replaceStr filter and MD5 hashing
                        // as the new password below, so equal input produces equal stored text.
                        // The comparison with the database value is an exact, case-sensitive
                        // string match.
                        string oldPwdEncrypt = FormsAuthentication.HashPasswordForStoringInConfigFile(WebUtility.replaceStr(oldpwd.Text), "md5");
                        if (odr[0].ToString().Equals(oldPwdEncrypt))
                        {
                            flag = true;
                        }

                    }
                    odr.Close();//一定要关闭，不然后面会有其他操作该表

                    if (flag)
                    {
                        // The update runs only when the two new-password fields are exactly equal.
                        if (newpwd.Text.Equals(newcpwd.Text))
                        {
                            string newPwdEncrypt = FormsAuthentication.HashPasswordForStoringInConfigFile(WebUtility.replaceStr(newpwd.Text), "md5");
                            int ret2 = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,
                            "update MT_User set u_Pwd='" + newPwdEncrypt + "'" + "  where u_ID=" + int.Parse(userID));

                            // ExecuteNonQuery returns the affected row count, and any count of
                            // zero or more sets the success text.
                            if (ret2 > -1)
                            {
                                msg.Text = "修改密码成功！";
                            }
                        }
                    }
                    else
                    {
                        msg.Text = "旧密码错误！";
                    }
                }
            }
        }
        #endregion
    }
}
