/*
 * Signs an administrator in. On first load the page title is set from Application["WebName"] and
 * the three inputs get their blur behaviour. login_Click compares the captcha with the CheckCode
 * cookie, then checks the name and password through AdminManager.Login. Every attempt with both
 * fields filled is written to the login log with its result and a masked password. On success the
 * session receives admin, adminID and roleList and the browser goes to ManageCenter.aspx; every
 * other outcome shows a message in msg.
 */
using PRIRONOR.DBUtility;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace PRIRONOR.Web.admin
{
    public class Index : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm Form1;
        protected Label msg;
        protected TextBox userloginname;
        protected TextBox userloginpwd;
        protected TextBox txtCheckCode;
        protected ImageButton login;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                try
                {
                    // A missing WebName makes ToString throw, and the catch keeps the default
                    // title.
                    this.Page.Title = Application["WebName"].ToString() + "后台管理系统";
                }
                catch { }
                WebUtility.WebControlOnblur(this.userloginname);
                WebUtility.WebControlOnblur(this.userloginpwd);
                WebUtility.WebControlOnblur(this.txtCheckCode);
            }
        }
        protected void login_Click(object sender, ImageClickEventArgs e)
        {
            try 
            {
                // The expected captcha answer is read from a cookie, so without the cookie no
                // comparison is possible and the user is told to enable cookies.
                if (Request.Cookies["CheckCode"] == null)
                {
                    this.msg.Text = "您的浏览器设置已被禁用 Cookies，您必须设置浏览器允许使用 Cookies 选项后才能使用本系统。";
                    this.msg.Visible = true;
                    return;
                }

                // The comparison ignores case, so an entry of "ab3d" matches a cookie value of
                // "AB3D"; the input first passes through replaceStr.
                if (String.Compare(Request.Cookies["CheckCode"].Value, WebUtility.replaceStr(this.txtCheckCode.Text), true) != 0)
                {
                    this.msg.Text = "温馨提示：验证码错误，请输入正确的验证码。";
                    this.msg.Visible = true;
                    return;
                }

                string userName = WebUtility.replaceStr(this.userloginname.Text);
                string passWord = WebUtility.replaceStr(this.userloginpwd.Text);


                if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(passWord))
                {
                    PRIRONOR.Model.MT_loginLog CLLog = new PRIRONOR.Model.MT_loginLog();
                    PRIRONOR.BLL.MT_loginLog BLLog = new PRIRONOR.BLL.MT_loginLog();
                    string tryPWD = string.Empty;
                    CLLog.loginIP = Request.UserHostAddress;
                    CLLog.userName = userName;
                    // Only the length of the password is kept; for example "secret" is logged as
                    // "******", so the typed characters never reach the log.
                    int pwdLen = passWord.Length;
                    int len = 0;
                    if (new PRIRONOR.BLL.AdminManager().Login(userName, passWord))
                    {
                        try
                        {
                            CLLog.loginResult = "成功";
                            len = 0;
                            for (; len < pwdLen; len++)
                            {
                                tryPWD += "*";
                            }
                            CLLog.tryPWD = tryPWD;
                            // Errors while writing the log are swallowed, so a logging failure
                            // does not block the sign-in.
                            BLLog.Add(CLLog);
                        }
                        catch { }

                        Session["admin"] = userName;
                        // Both lookups take the name stored in Session; if the query returns
                        // nothing, ToString throws into the outer catch, which shows the failure
                        // message.
                        Session["adminID"] = PRIRONOR.DBUtility.SqlHelper.ExecuteScalar(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 ID from MT_admin where username=@username", new SqlParameter[] { new SqlParameter("@username", Session["admin"].ToString()) }).ToString();
                        Session["roleList"] = PRIRONOR.DBUtility.SqlHelper.ExecuteScalar(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 roleList from MT_admin where username=@username", new SqlParameter[] { new SqlParameter("@username", Session["admin"].ToString()) }).ToString();
                        Session.Timeout = 60;
                        Response.Redirect("ManageCenter.aspx");
                    }
                    else
                    {
                        try
                        {
                            CLLog.loginResult = "失败";
                            len = 0;
                            for (; len < pwdLen; len++)
                            {
                                tryPWD += "*";
                            }
                            CLLog.tryPWD = tryPWD;
                            BLLog.Add(CLLog);
                        }
                        catch { }
                        // All three inputs are cleared after a rejected sign-in, so the next
                        // attempt starts empty.
                        this.userloginname.Text = "";
                        this.userloginpwd.Text = "";
                        this.txtCheckCode.Text = "";
                        this.msg.Text = "温馨提示：对不起！登录失败，请重新登录！";
                        this.msg.Visible = true;
                        return;
                    }
                }
                else
                {
                    // Reached when the name or the password is empty after replaceStr; nothing is
                    // logged in this case.
                    this.msg.Text = "温馨提示：请重新输入完整的信息后登录！";
                    this.msg.Visible = true;
                    return;
                }
            }
            catch { 
                this.msg.Text = "温馨提示：对不起！登录失败，请重新登录！";
                this.msg.Visible = true;
            }
        }
    }
}
