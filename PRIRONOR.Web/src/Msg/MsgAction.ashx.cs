/*
 * Guestbook submission handler that answers with text/html. ProcessRequest reads and cleans Name,
 * Email, Title and content, and when all four are non-empty calls Msg_Action. It shows the result
 * through alert.showAndGo and redirects to Msg/index.aspx under the application's webInstallDir
 * path. Msg_Action inserts one MT_Msg row with parameters, the client IP, a browser description,
 * msg_Flag 0 and the database's getdate(), and maps the outcome to a success or failure message.
 * Unlike the handler above, it does not check an application webid before inserting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Services;
using System.Data.SqlClient;
using PRIRONOR.BLL;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.Msg
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]

    public class MsgAction : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            string name = WebUtility.replaceStr(context.Request["Name"]);
            string email = WebUtility.replaceTextareaStr(context.Request["Email"]);
            string title = WebUtility.replaceStr(context.Request["Title"]);
            string con = WebUtility.replaceTextareaStr(context.Request["content"]);
            // Empty fields after cleaning produce no output beyond the content type.
            if ((!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(con)))
            {
                string msgInfo = Msg_Action(name, email, title, con);
                // Application["webInstallDir"] is used as a path prefix, so "/site/" yields
                // "/site/Msg/index.aspx"; if the entry is missing, ToString throws here, outside
                // any try.
                alert.showAndGo(msgInfo, HttpContext.Current.Application["webInstallDir"].ToString() + "Msg/index.aspx");
            }
        }

        public string Msg_Action(string _name, string _email, string _title, string _con)
        {
            string msg = "";
            if (!string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(_email) && !string.IsNullOrEmpty(_title) && !string.IsNullOrEmpty(_con))
            {
                // Any exception while building or running the insert, such as a request without a
                // current HttpContext, ends in the failure message.
                try
                {
                    string strsql = "insert into MT_Msg(msg_Title,msg_Name,msg_Email,msg_Content,msg_IP,msg_Browser,msg_Flag,msg_Date)values(@_title,@_name,@_email,@_con,@_ip,@_browser,0,getdate())";
                    // The parameter order is name, email, title, content, IP, browser, which
                    // differs from the INSERT column list; the index assignments below rely on
                    // this order.
                    SqlParameter[] para = {
                                             new SqlParameter("@_name",SqlDbType.NVarChar,10),     
                                             new SqlParameter("@_email",SqlDbType.NVarChar,50),
                                             new SqlParameter("@_title",SqlDbType.NVarChar,25),
                                             new SqlParameter("@_con",SqlDbType.NText,500),
                                             new SqlParameter("@_ip",SqlDbType.NVarChar,50),
                                             new SqlParameter("@_browser",SqlDbType.NVarChar,50)
                                        };
                    para[0].Value = _name;
                    para[1].Value = _email;
                    para[2].Value = _title;
                    para[3].Value = _con;
                    para[4].Value = HttpContext.Current.Request.UserHostAddress.ToString();
                    para[5].Value = "类型:" + HttpContext.Current.Request.Browser.Type.ToString() + "-版本:" + HttpContext.Current.Request.Browser.Version;
                    // Any non-negative count from ExecuteNonQuery, such as 1 for the new row, is
                    // reported as success; only a negative count is reported as failure.
                    int num = PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strsql, para);
                    if (num > -1)
                    {
                        msg = "发表留言成功!我们将审核后发布！";
                    }
                    else
                    {
                        msg = "抱歉！发表留言失败!";
                    }
                }
                catch { msg = "抱歉！发表留言失败!"; }
            }
            else { msg = "抱歉！发表留言失败!"; }
            return msg;
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
