/*
 * Application-level handlers. At start-up the site configuration is read once and each setting is
 * copied into Application state, where pages read values such as webInstallDir. On each request
 * outside "/admin/" URLs and ".ashx" handlers, every query-string value and every form value
 * except __VIEWSTATE is checked against a keyword list. The first value that fails redirects the
 * user to /index.aspx. EndRequest clears any thread abort still pending when a request finishes.
 */
using System;
using System.Web;
using System.Web.SessionState;
using PRIRONOR.BLL;
using PRIRONOR.Model;
using PRIRONOR.DBUtility;


namespace PRIRONOR.Web
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
            // The settings are read only here and held in Application state, which all requests
            // share. Changes in the database show up only after the application restarts.
            PRIRONOR.Model.Config model = new PRIRONOR.BLL.Config().GetConfig();
            Application["webName"] = model.WebName;
            Application["webUrl"] = model.WebUrl;
            Application["webInstallDir"] = model.WebInstallDir;
            Application["webAdminName"] = model.WebAdminName;
            Application["webAdminEmail"] = model.WebAdminEmail;
            Application["companyName"] = model.CompanyName;
            Application["companyTel"] = model.CompanyTel;
            Application["companyAddr"] = model.CompanyAddr;
            Application["companyPost"] = model.CompanyPost;
            Application["companyBankNo"] = model.CompanyBankNo;
            Application["companyBankName"] = model.CompanyBankName;
            Application["webCopyRight"] = model.WebCopyRight;
            Application["webOpen"] = model.WebOpen;
            Application["webCloseDes"] = model.WebCloseDes;
            Application["companyFax"] = model.CompanyFax;
            Application["QQ"] = model.QQ;
            // The "showshow" appSettings key must exist, because a missing key makes ToString
            // throw and start-up fails.
            Application["con"] = System.Configuration.ConfigurationManager.AppSettings["showshow"].ToString();
            Application["moneyper"] = model.moneyper;
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // BeginRequest runs before any page code, so input is filtered before pages read it.
            StartProcessRequest();
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_EndRequest(object sender, EventArgs e)
        {
            // Under Mono 6.8 the abort of Response.Redirect/End stays pending on the thread when page
            // code catches it (try { ...Response.Redirect(url); } catch { }), and it would end the next
            // request that this thread serves: cancel it when the request is done.
            if ((System.Threading.Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
            {
                System.Threading.Thread.ResetAbort();
            }
        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 处理用户请求
        /// </summary>
        private void StartProcessRequest()
        {
            try
            {
                string getkeys = "";
                
                string mssql = @"/index.aspx";//返回地址
                // The URL is lowercased before the test, so "/Admin/" and ".ASHX" are also left
                // unfiltered.
                if (!Request.Url.ToString().ToLower().Contains("/admin/") && !Request.Url.ToString().ToLower().Contains(".ashx"))
                {
                    if (System.Web.HttpContext.Current.Request.QueryString != null)
                    {
                        for (int i = 0; i < System.Web.HttpContext.Current.Request.QueryString.Count; i++)
                        {
                            // When a key repeats, the indexer returns all of its values joined by
                            // commas, so they are checked together.
                            getkeys = System.Web.HttpContext.Current.Request.QueryString.Keys[i];
                            if (!ProcessSqlStr(System.Web.HttpContext.Current.Request.QueryString[getkeys]))
                            {
                                // The first rejected value sends the user to the home page; later
                                // values are not checked.
                                System.Web.HttpContext.Current.Response.Redirect(mssql);
                                System.Web.HttpContext.Current.Response.End();
                            }
                        }
                    }

                    if (System.Web.HttpContext.Current.Request.Form != null)
                    {
                        for (int i = 0; i < System.Web.HttpContext.Current.Request.Form.Count; i++)
                        {
                            getkeys = System.Web.HttpContext.Current.Request.Form.Keys[i];
                            // Only the view-state field is skipped. Other hidden fields, such as
                            // __EVENTVALIDATION, are still checked.
                            if (getkeys == "__VIEWSTATE")
                            {
                                continue;
                            }
                            if (!ProcessSqlStr(System.Web.HttpContext.Current.Request.Form[getkeys]))
                            {
                                System.Web.HttpContext.Current.Response.Redirect(mssql);
                                System.Web.HttpContext.Current.Response.End();
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 分析用户请求是否正常
        /// </summary>
        /// <param name="Str">传入用户提交数据</param>
        /// <returns>返回是否不含SQL注入式攻击代码</returns>
        private bool ProcessSqlStr(string Str)
        {
            // Starts as true, so empty or whitespace-only values pass.
            bool ReturnValue = true;
            try
            {
                // A null value throws on Trim, and the catch treats it as rejected.
                if (Str.Trim() != "")
                {
                    // Word entries match only when no letter a–z touches them on either side;
                    // symbol entries '<', '>' and '*' match anywhere through IndexOf. So "account"
                    // passes, while "select 1", "select1", "my_select" and "3*4" fail. The check
                    // runs on the lowercased value.
                    string SqlStr = "exec|<|>|insert|select|delete|update|count|*|master|truncate|declare|script|unicode|substring|nchar|cmdshell|db_name|sysobjects|col_name|object_id|xtype";
                    string[] anySqlStr = SqlStr.Split(char.Parse("|"));
                    foreach (string ss in anySqlStr)
                    {
                        //关键字不与字母相连时才算，如 account 中的 count 不算
                        if (char.IsLetter(ss[0]) ? System.Text.RegularExpressions.Regex.IsMatch(Str.ToLower(), "(?<![a-z])" + ss + "(?![a-z])") : Str.ToLower().IndexOf(ss) >= 0)
                        {
                            ReturnValue = false;
                            break;
                        }
                    }
                }
            }
            catch
            {
                ReturnValue = false;
            }
            return ReturnValue;
        }
    }
}
