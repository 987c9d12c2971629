/*
 * Resets a forgotten password in two postback steps on one page. findBtn_Click checks that the
 * user name, security question, answer and email match one MT_User row and, on a match, swaps the
 * first panel for the second. changeBtn_Click then writes an MD5 hash of the new password to the
 * row that matches the same four values. Both handlers clean the four inputs the same way, so the
 * update's WHERE clause sees the values the lookup matched. Every outcome of the second step
 * returns the form to the first panel.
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

namespace PRIRONOR.Web.User
{
    public class GetPass : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected PRIRONOR.Web.controls.allHead allHead1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PRIRONOR.Web.controls.Left Left1;
        protected System.Web.UI.WebControls.Label msg;
        /// <summary>
        /// firstpanel holds the identity inputs and secpanel the new-password inputs; the click
        /// handlers below switch which one is visible.
        /// </summary>
        protected System.Web.UI.WebControls.Panel firstpanel;
        protected System.Web.UI.WebControls.TextBox uname;
        protected System.Web.UI.WebControls.RequiredFieldValidator checkuanme;
        protected System.Web.UI.WebControls.TextBox passqst;
        protected System.Web.UI.WebControls.RequiredFieldValidator checkqst;
        protected System.Web.UI.WebControls.TextBox passkey;
        protected System.Web.UI.WebControls.RequiredFieldValidator checkkey;
        protected System.Web.UI.WebControls.TextBox email;
        protected System.Web.UI.WebControls.RequiredFieldValidator checkemail;
        protected System.Web.UI.WebControls.RegularExpressionValidator checkemailformat;
        protected System.Web.UI.WebControls.Button findBtn;
        protected System.Web.UI.WebControls.Panel secpanel;
        protected System.Web.UI.WebControls.TextBox newpwd;
        protected System.Web.UI.WebControls.RequiredFieldValidator checknewpwd;
        protected System.Web.UI.WebControls.RegularExpressionValidator checknewpwdformat;
        protected System.Web.UI.WebControls.TextBox newcpwd;
        protected System.Web.UI.WebControls.CompareValidator checknewpwdsame;
        protected System.Web.UI.WebControls.RequiredFieldValidator checknewcpwd;
        protected System.Web.UI.WebControls.RegularExpressionValidator checknewcpwdformat;
        protected System.Web.UI.WebControls.Button changeBtn;
        protected PRIRONOR.Web.controls.allBottom allBottom1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first GET applies WebControlOnblur to the six text boxes; postbacks skip
            // it.
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(passqst);
                WebUtility.WebControlOnblur(passkey);
                WebUtility.WebControlOnblur(email);
                WebUtility.WebControlOnblur(uname);
                WebUtility.WebControlOnblur(newpwd);
                WebUtility.WebControlOnblur(newcpwd);
            }
        }

        protected void findBtn_Click(object sender, System.EventArgs e)
        {
            // The five step-one validators are each run explicitly, so the new-password validators
            // play no part in this step.
            checkuanme.Validate();
            checkqst.Validate();
            checkkey.Validate();
            checkemail.Validate();
            checkemailformat.Validate();        
            if (checkuanme.IsValid && checkqst.IsValid && checkkey.IsValid && checkemail.IsValid && checkemailformat.IsValid)
            {
                // This cleaning must match what changeBtn_Click does. Otherwise the update's WHERE
                // clause may not find the row this lookup found. Email goes through a different
                // helper from the other three.
                string qst = WebUtility.replaceStr(passqst.Text);
                string key = WebUtility.replaceStr(passkey.Text);
                string userEmail = WebUtility.replaceTextareaStr(email.Text);
                string user = WebUtility.replaceStr(uname.Text);

                // Default reply for a mismatch; it is replaced only when the query returns a row.
                string strMsg = "很抱歉！你输入的信息有误，请检查修改后重试！";
                try
                {
                    // All four values must match a single row. Because of top 1, the loop below
                    // runs at most once. With no row, the default message stays and the panels are
                    // left unchanged.
                    string strsql = "select top 1 u_ID from MT_User where u_Name=@u_Name and  passquestion=@passquestion  and passkey=@passkey  and u_Email=@u_Email";
                    SqlParameter[] parms = new SqlParameter[] {
                        new SqlParameter("@u_Name", user),
                        new SqlParameter("@passquestion", qst),
                        new SqlParameter("@passkey", key),
                        new SqlParameter("@u_Email", userEmail)
                    };
                    SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strsql, parms);
                    while (reader.Read())
                    {
                        strMsg = "恭喜你！找回密码操作第一步(信息验证)成功，请进行第二步(建立新密码)操作！输入新密码时，请确认周围安全！";
                        firstpanel.Visible = false;
                        secpanel.Visible = true;
                    }
                    reader.Close();
                }
                catch
                {
                    // Any exception in the lookup shows a generic failure message and leaves the
                    // panels as they were.
                    strMsg = "抱歉！操作失败！请重试！";
                }
                msg.Text = strMsg;
            }
        }

        protected void changeBtn_Click(object sender, System.EventArgs e)
        {
            // Relies on the page-level validation result rather than calling validators one by
            // one, as findBtn_Click does.
            if (this.Page.IsValid)
            {
                string qst = WebUtility.replaceStr(passqst.Text);
                string key = WebUtility.replaceStr(passkey.Text);
                string userEmail = WebUtility.replaceTextareaStr(email.Text);
                string user = WebUtility.replaceStr(uname.Text);               
                try
                {
                    string newPwd = WebUtility.replaceStr(newpwd.Text);
                    // The stored value is the hex MD5 digest from FormsAuthentication, not the
                    // plain text, so login code must hash the same way to compare.
                    string pass = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(newPwd, "md5");
                    string connStr = SqlHelper.ConnectionStringLocalTransaction;
                    CommandType cmdType = CommandType.Text;
                    SqlParameter[] parms = new SqlParameter[] {
                        new SqlParameter("@u_Pwd", pass),
                        new SqlParameter("@u_Name", user),
                        new SqlParameter("@passquestion", qst),
                        new SqlParameter("@passkey", key),
                        new SqlParameter("@u_Email", userEmail)
                    };
                    // The update repeats the four identity conditions, so the password changes
                    // only on a row that still matches them, whichever panel was showing.
                    int result = SqlHelper.ExecuteNonQuery(connStr, cmdType, "update MT_User set u_Pwd=@u_Pwd where u_Name=@u_Name and  passquestion=@passquestion  and passkey=@passkey  and u_Email=@u_Email", parms);
                    // Any value of zero or more, including 0, takes the success branch; only a
                    // negative result goes to the else branch.
                    if (result > -1)
                    {
                        // All three outcomes clear the six text boxes and show the first panel
                        // again, so a new attempt starts from the identity check.
                        msg.Text = "恭喜你！修改密码成功！";
                        uname.Text = "";
                        passkey.Text = "";
                        passqst.Text = "";
                        email.Text = "";
                        newpwd.Text = "";
                        newcpwd.Text = "";
                        firstpanel.Visible = true;
                        secpanel.Visible = false;

                    }
                    else
                    {
                        msg.Text = "抱歉！修改密码失败！请重试！";
                        uname.Text = "";
                        passkey.Text = "";
                        passqst.Text = "";
                        email.Text = "";
                        newpwd.Text = "";
                        newcpwd.Text = "";
                        firstpanel.Visible = true;
                        secpanel.Visible = false;
                    }
                }
                catch
                {
                    msg.Text = "抱歉！修改密码失败！请重试！";
                    uname.Text = "";
                    passkey.Text = "";
                    passqst.Text = "";
                    email.Text = "";
                    newpwd.Text = "";
                    newcpwd.Text = "";
                    firstpanel.Visible = true;
                    secpanel.Visible = false;
                }
            }
        }
    }
}
