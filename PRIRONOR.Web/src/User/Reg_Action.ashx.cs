/*
 * Registers a user from request values. ProcessRequest reads the name, password, email, sex, real
 * name, phone, address, security question and answer. It runs each non-empty value through
 * replaceStr or replaceTextareaStr and MD5-hashes the password. It calls Reg_Do only when the
 * name, password, email, question and answer are all present. Reg_Do counts existing rows with the
 * same name and with the same email, inserts an approved user only when both counts are zero, and
 * reports each outcome through Common.alert. Any exception ends in the generic failure message.
 */
using System.Web;
using System.Data;
using System.Data.SqlClient;//用于sql数据库
using System.Web.Security;//用于加密和解密
using System.Web.Services;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.User
{
    /// <summary>
    /// Reg_Action 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Reg_Action : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            //获得将要传递过来的所有值
            string uName = context.Request["uName"];
            //输入内容过滤
            if (!string.IsNullOrEmpty(uName))
                uName = WebUtility.replaceStr(uName);  //采用正则表达式


            // Each value is filtered only when it is non-empty, so a missing value stays null and
            // the presence check below decides whether registration goes ahead.
            string uPass = context.Request["uPass"];
            //输入内容过滤
            if (!string.IsNullOrEmpty(uPass))
            {
                uPass = WebUtility.replaceStr(uPass); //采用正则表达式
                // Hashing sits inside the non-empty branch, so a missing password stays null and
                // blocks registration instead of hashing an empty string.
                uPass = FormsAuthentication.HashPasswordForStoringInConfigFile(uPass, "md5");
            }


            // The email, security question and answer go through replaceTextareaStr, while the
            // other fields use replaceStr.
            string uEmail = context.Request["uEmail"];
            //输入内容过滤
            if (!string.IsNullOrEmpty(uEmail))
                uEmail = WebUtility.replaceTextareaStr(uEmail); //采用正则表达式

            string uSex = context.Request["uSex"];
            //输入内容过滤
            if (!string.IsNullOrEmpty(uSex))
                uSex = WebUtility.replaceStr(uSex); //采用正则表达式

            string uRName = context.Request["uRName"];
            //输入内容过滤
            if (!string.IsNullOrEmpty(uRName))
                uRName = WebUtility.replaceStr(uRName); //采用正则表达式

            string uTel = context.Request["uTel"];
            //输入内容过滤
            if (!string.IsNullOrEmpty(uTel))
                uTel = WebUtility.replaceStr(uTel); //采用正则表达式

            string uAddr = context.Request["uAddr"];
            //输入内容过滤
            if (!string.IsNullOrEmpty(uAddr))
                uAddr = WebUtility.replaceStr(uAddr); //采用正则表达式

            string uPassQuestion = context.Request["upassquestion"];
            //输入内容过滤
            if (!string.IsNullOrEmpty(uPassQuestion))
                uPassQuestion = WebUtility.replaceTextareaStr(uPassQuestion); //采用正则表达式

            string upasskey = context.Request["ukey"];
            //输入内容过滤
            if (!string.IsNullOrEmpty(upasskey))
                upasskey = WebUtility.replaceTextareaStr(upasskey); //采用正则表达式
            // Sex, real name, phone and address are optional here and are passed to Reg_Do as they
            // are, possibly null.
            if (!string.IsNullOrEmpty(uName) && !string.IsNullOrEmpty(uPass) && !string.IsNullOrEmpty(uEmail) && !string.IsNullOrEmpty(uPassQuestion) && !string.IsNullOrEmpty(upasskey))
            {
                //添加到DB中
                Reg_Do(uName, uPass, uEmail, uSex, uRName, uTel, uAddr, uPassQuestion, upasskey);
            }
        }
        #region 用户注册业务逻辑
        /// <summary>
        /// 用户注册业务逻辑
        /// </summary>
        public void Reg_Do(string _uname, string _upwd, string _uemail, string _usex, string _urname, string _utel, string _uaddr, string _upassquestion, string _ukey)
        {
            // The try covers both counts and the insert, so any database error lands in the
            // generic failure branch at the end.
            try
            {
                bool uexit = false;
                bool emailexit = false;
                //检验帐号是否已经存在
                int u_name_exit = (int)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,
                 "select count(*) from MT_User where u_Name=@u_Name", new SqlParameter[] { new SqlParameter("@u_Name", _uname) });
                // Both counts are taken before either is tested. When name and email are both in
                // use, only the taken-account message is shown.
                if (u_name_exit > 0)//帐号已经存在
                {
                    uexit = true;
                }
                //检验邮箱是否已经存在
                int u_email_exit = (int)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,
                 "select count(*) from MT_User where u_Email=@u_Email", new SqlParameter[] { new SqlParameter("@u_Email", _uemail) });
                if (u_email_exit > 0)//邮箱已经存在
                {
                    emailexit = true;
                }

                if (!uexit)//不存在重复账号
                {
                    if (!emailexit)//不存在重复邮箱
                    {
                        //插入数据到用户表
                        string sql = @"insert into MT_User(u_Name,u_Pwd,u_Email,u_Sex,u_RName,u_Tel,u_Addr,u_AddDate,u_Flag,passquestion,passkey)values(@u_Name,@u_Pwd,@u_Email,@u_Sex,@u_RName,@u_Tel,@u_Addr,'" + System.DateTime.Now.ToString() + "',1,@passquestion,@passkey)";
                        // The sizes given here are the parameter sizes sent with the insert. Only
                        // the current date is concatenated into the SQL text, and u_Flag is set to
                        // 1 as an approved account.
                        SqlParameter[] u_param ={
                new SqlParameter("@u_Name",SqlDbType.NVarChar,20),	
                new SqlParameter("@u_Pwd",SqlDbType.NVarChar,50),	
                new SqlParameter("@u_Email",SqlDbType.NVarChar,50),	
                new SqlParameter("@u_Sex",SqlDbType.NVarChar,4),	
                new SqlParameter("@u_RName",SqlDbType.NVarChar,16),	
                new SqlParameter("@u_Tel",SqlDbType.NVarChar,25),	
                new SqlParameter("@u_Addr",SqlDbType.NVarChar,100),
                new SqlParameter("@passquestion",SqlDbType.NVarChar,30),
                new SqlParameter("@passkey",SqlDbType.NVarChar,30)
			    };
                        u_param[0].Value = _uname;
                        u_param[1].Value = _upwd;
                        u_param[2].Value = _uemail;
                        u_param[3].Value = _usex;
                        u_param[4].Value = _urname;
                        u_param[5].Value = _utel;
                        u_param[6].Value = _uaddr;
                        u_param[7].Value = _upassquestion;
                        u_param[8].Value = _ukey;
                        int res = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, u_param);


                        // ExecuteNonQuery returns the affected row count, and any value of zero or
                        // more is reported as success.
                        if (res > -1)
                        {
                            Common.alert.showAndGo("注册成功！请登录会员管理中心后，修改详细资料！", System.Web.HttpContext.Current.Application["webInstallDir"].ToString());
                        }

                        else
                        {
                            Common.alert.showAndGo("注册失败！", System.Web.HttpContext.Current.Application["webInstallDir"].ToString());
                        }
                    }
                    else
                    {
                        Common.alert.show("注册失败！原因可能是：该Email(电子邮箱)地址已经被人使用，请另换一个！");
                    }
                }
                else
                {
                    Common.alert.show("注册失败！原因可能是：该登录帐号已经被人使用，请另换一个！");
                }
            }
            catch
            {
                // Any exception passes the abnormal-failure message and webInstallDir to
                // Common.alert.showAndGo.
                Common.alert.showAndGo("注册失败！异常情况！", System.Web.HttpContext.Current.Application["webInstallDir"].ToString());
            }
        }
        #endregion
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
