/*
 * Handles a posted registration form and replies with HTML fragments. ProcessRequest sends
 * requests without a referrer to the site root. It filters the name, passwords and email. It then
 * checks, in order, the agreement flag, the required fields, that the passwords match, the ULVCode
 * verification cookie, and that neither the email nor the name already exists in MT_User. When all
 * checks pass it inserts an approved user with the default grade from MT_grade, reads back the new
 * identity, sets the login cookies and records a first login. Each failed check writes one message
 * and stops.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.Services;
using System.Data;
using PRIRONOR.DBUtility;
using System.Web.Security;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;

namespace PRIRONOR.Web.User
{
    /// <summary>
    /// Reg_Action 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Reg_Action : IHttpHandler 
    {
        /// <summary>
        /// Form values are kept in instance fields. Since IsReusable is false, each request gets
        /// its own handler instance, so these fields are not shared between requests.
        /// </summary>
        string tempUserName = string.Empty;
        string tempPassword = string.Empty;
        string tempRePassword = string.Empty;
        string tempUserEmail = string.Empty;
        string tempRegCheckCode = string.Empty;
        string tempoccupation = string.Empty;
        int tempProvince =0;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";

            //
            //获取各项提交的参数及其处理
            //
            webconfigpage wo = new webconfigpage();
            bool isit = true;//验证通过

            // A request with no Referer header is redirected to the site root and goes no further.
            if (context.Request.UrlReferrer == null)
            {
                context.Response.Redirect("/");
                context.Response.End();
            }

            if (Convert.ToInt16(true) > 0)//启用注册
            {
                string par = context.Request.Form["par"];

                //会员名处理
                tempUserName = Util.ClearUnSafeString(context.Request.Form["NS_UserName_V"], "[^0-9a-zA-Z_]");
                //密码
                tempPassword = Util.ClearUnSafeString(context.Request.Form["NS_Password_V"], "[^0-9a-zA-Z_]");
                //确认密码
                tempRePassword = Util.ClearUnSafeString(context.Request.Form["NS_RePassword_V"], "[^0-9a-zA-Z_]");
                //邮件地址
                tempUserEmail = Util.ClearUnSafeString(context.Request.Form["NS_UserEmail_V"], "[^\\.a-zA-Z0-9@_-]");

                // Each filter pattern above is a negated character class. The name and passwords
                // match everything except letters, digits and underscore; the email matches
                // everything except dot, letters, digits, @, underscore and hyphen. The
                // verification code is not filtered, only compared.
                tempRegCheckCode = context.Request.Form["NS_RegCheckCode_V"];

                // The agreement box must post exactly "1"; any other value gets the not-agreed
                // message.
                if (context.Request.Form["NS_Reg_Sure"] == "1")//同意注册协议
                {
                    // Email is not in this required list. An empty email skips the uniqueness
                    // check further down and is inserted as given.
                    if (!(string.IsNullOrEmpty(tempUserName) || string.IsNullOrEmpty(tempPassword) || string.IsNullOrEmpty(tempRePassword) || string.IsNullOrEmpty(tempRegCheckCode)))//非空验证
                    {
                        if (tempPassword == tempRePassword)//密码一致
                        {
                            // A missing ULVCode cookie fails before any comparison is made.
                            // GetVCode reads the same cookie through Util.GetCookie.
                            if (context.Request.Cookies["ULVCode"] == null)
                            {
                                isit = false;
                                context.Response.Write(" 提示：请输入正确的验证码！");
                            }
                            else
                            {
                                // The code is compared with the cookie value ignoring case, so
                                // "aB3x" matches "AB3X".
                                if (string.Compare(GetVCode(), tempRegCheckCode, true) != 0)//验证码是否错误
                                {
                                    isit = false;
                                    context.Response.Write(" 提示：您输入的验证码不正确！");
                                }
                                else
                                {
                                    //Email合法性
                                    if (!string.IsNullOrEmpty(tempUserEmail.ToString()))
                                    {
                                        SqlParameter[] emailParameter ={
                                                   new SqlParameter("@u_Email",SqlDbType.NVarChar,50)};
                                        emailParameter[0].Value = tempUserEmail;
                                        // count(*) comes back as an int, so the direct cast holds
                                        // here. The name check below converts through a string
                                        // instead.
                                        int tep = (int)SqlHelper.ExecuteScalar(CommandType.Text, "select count(*) from MT_User where u_Email=@u_Email", emailParameter);
                                        if (tep > 0)
                                        {
                                            isit = false;
                                            context.Response.Write("提示：<p>您输入的电子邮件已经有人注册使用了！</p>");
                                            return;
                                        }
                                    }

                                    //用户名合法性
                                    if (!string.IsNullOrEmpty(tempUserName))
                                    {
                                        SqlParameter[] nameParameter ={
                                                   new SqlParameter("@u_Name",SqlDbType.NVarChar,20)};
                                        nameParameter[0].Value = tempUserName;
                                        // The email check runs before this one, so when both are
                                        // taken the user sees only the email message.
                                        int intUserReg = Convert.ToInt32(SqlHelper.ExecuteScalar(CommandType.Text, "select count(u_ID) from MT_User where u_Name=@u_Name", nameParameter).ToString());
                                        if (intUserReg > 0)
                                        {
                                            isit = false;
                                            context.Response.Write(" 提示：对不起！<p>您所提交的会员登录名  " + tempUserName + "  已经被人使用！请您更换！</p>");
                                            return;
                                        }
                                    }

                                    if (isit == true)
                                    {
                                        int lastid = 0;
                                        //创建用户记录
                                        string strInsert = "insert into MT_User(u_Name,u_Pwd,u_Email,u_AddDate,u_Flag,u_grade)" +
                                                           "values(@u_Name,@u_Pwd,@u_Email,'" + DateTime.Now.ToString() + "',1,@u_grade);select @@identity;";
                                        // The insert text concatenates only the current date.
                                        // Every user value goes in as a parameter, and u_Flag is
                                        // fixed at 1, so the new account passes the approved-only
                                        // login lookup immediately.
                                        SqlParameter[] insertParameter ={
                                                   new SqlParameter("@u_Name",SqlDbType.NVarChar,20),
                                                   new SqlParameter("@u_Pwd",SqlDbType.NVarChar,50),
                                                   new SqlParameter("@u_Email",SqlDbType.NVarChar,50),
                                                   new SqlParameter("@u_grade",SqlDbType.Int)};
                                        insertParameter[0].Value = tempUserName;
                                        // The stored value is the MD5 hash of the filtered
                                        // password. This matches how the other login handler
                                        // hashes its filtered input, so a later login lookup finds
                                        // the same text.
                                        insertParameter[1].Value = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Util.ClearUnSafeString(tempPassword, "[^0-9a-zA-Z_]"), "md5");
                                        insertParameter[2].Value = tempUserEmail;
                                        // If MT_grade has no row with gradedefault=1, the scalar
                                        // is null and this cast throws. Nothing in this method
                                        // catches that.
                                        insertParameter[3].Value = (int)SqlHelper.ExecuteScalar("select top 1 id from MT_grade where gradedefault=1");
                                        // The trailing "select @@identity" returns the new u_ID as
                                        // a numeric value, hence ToString and TryParse rather than
                                        // a cast. A failed parse leaves lastid at 0, which takes
                                        // the failure branch.
                                        int.TryParse(SqlHelper.ExecuteScalar(CommandType.Text, strInsert, insertParameter).ToString(), out lastid);
                                        if (lastid > 0)
                                        {
                                            //创建会员Cookie
                                            Util.SetULoginCookie("username", tempUserName);
                                            // The new user gets the same username and userid
                                            // cookies the login handler sets, so they arrive
                                            // logged in.
                                            Util.SetULoginCookie("userid", lastid.ToString());
                                            //注册成功后更新登录信息
                                            try
                                            {
                                                // Errors in this login-count update are swallowed,
                                                // and success is still reported.
                                                SqlHelper.ExecuteNonQuery("update MT_User set u_LoginDate='" + DateTime.Now.ToString() +
                                                                          "', u_LoginTimes=u_LoginTimes+1 where u_ID=" +
                                                                          lastid);
                                            }
                                            catch { }
                                            context.Response.Write("注册成功！请登录会员管理中心后，完善个人资料！<br/><p style='line-height:25px;'>[<a href='/'>回到首页</a>]、[<a href='/User/Index.aspx'>点击登录会员中心</a>]</p>");
                                        }
                                        else
                                        {
                                            context.Response.Write("注册失败！<br/><p style='line-height:25px;'><a href='/User/Reg.html'>继续注册</a>。<a href='/'>回到首页</a></p>");
                                        }
                                    }
                                    else
                                    {
                                        context.Response.Write("您有必填项没有填写好！请检查！");
                                    }
                                }
                            }
                        }
                        else
                        {
                            context.Response.Write(" 提示：您两次输入的密码不一致！");
                        }
                    }
                    else
                    {
                        context.Response.Write(" 提示：您有必填项没有填写好！请检查！");
                    }
                }
                else
                {
                    context.Response.Write(" 提示：您尚未确认并同意注册协议内容！");
                }
            }
            else
            {
                context.Response.Write(" 提示：无效注册地址！");
            }
        }
        public string GetVCode()
        {
            return Util.GetCookie("ULVCode");
        }
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
