/*
 * Guestbook submission handler. ProcessRequest reads Name, Email, Title and content and cleans
 * them with WebUtility.replaceStr or replaceTextareaStr. When all four are non-empty it calls
 * Msg_Action, shows the returned message with alert.showAndGo and sends the user to
 * /Msg/index.aspx. Msg_Action inserts one parameterised MT_Msg row with the client IP, a browser
 * description, msg_Flag 0 and the database time. It writes the row only while the
 * application-level webid entry is non-empty, and returns a success or failure text.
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
using System.Web.Services;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.Msg
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class MsgAction : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string Name = WebUtility.replaceStr(context.Request["Name"]);
            string Email = WebUtility.replaceTextareaStr(context.Request["Email"]);
            string Title = WebUtility.replaceStr(context.Request["Title"]);
            string content = WebUtility.replaceTextareaStr(context.Request["content"]);
            // If any field is empty after cleaning, nothing is inserted and the response carries
            // only the content type.
            if (!string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Title) && !string.IsNullOrEmpty(content))
            {
                string show = Msg_Action(Name, Email, Title, content, Util.GetStringToInt32(context.Request["webid"]));
                PRIRONOR.Common.alert.showAndGo(show, "/Msg/index.aspx");
            }
        }
        public string Msg_Action(string _name, string _email, string _title, string _con,int webid)
        {
            string show = string.Empty;
            if (!string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(_email) && !string.IsNullOrEmpty(_title) && !string.IsNullOrEmpty(_con))
            {
                try
                {
                    // The insert depends on Application["webid"]. An empty value skips it and
                    // leaves show empty, so an empty message is returned. A missing entry makes
                    // ToString throw, and the catch returns the failure text.
                    if (!string.IsNullOrEmpty(System.Web.HttpContext.Current.Application["webid"].ToString()))
                    {
                        string strquery = "insert into MT_Msg(msg_Title,msg_Name,msg_Email,msg_Content,msg_IP,msg_Browser,msg_Flag,msg_Date)values(@_title,@_name,@_email,@_con,@_ip,@_browser,0,getdate())";
                        // The array order is name, email, title, content, IP, browser, which
                        // differs from the column order in the INSERT; the values below are
                        // assigned by these indexes, so both must change together.
                        SqlParameter[] pars ={
                     new SqlParameter("@_name",SqlDbType.NVarChar,10),
                     new SqlParameter("@_email",SqlDbType.NVarChar,50),
                     new SqlParameter("@_title",SqlDbType.NVarChar,25),
                     new SqlParameter("@_con",SqlDbType.NText,500),
                     new SqlParameter("@_ip",SqlDbType.NVarChar,50),
                     new SqlParameter("@_browser",SqlDbType.NVarChar,50)
                };
                        pars[0].Value = _name;
                        pars[1].Value = _email;
                        pars[2].Value = _title;
                        pars[3].Value = _con;
                        pars[4].Value = System.Web.HttpContext.Current.Request.UserHostAddress.ToString();
                        // The browser column stores the detected browser type and version joined
                        // into one labelled string.
                        pars[5].Value = "类型:" + System.Web.HttpContext.Current.Request.Browser.Type.ToString() + "-版本:" + System.Web.HttpContext.Current.Request.Browser.Version;
                        int count = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strquery, pars);
                        // Any count of zero or more counts as success, for example 1 for the
                        // inserted row; only a negative count gives the failure text.
                        if (count > -1)
                        {
                            show = "发表留言成功!我们将审核后发布！";

                        }
                        else
                        {
                            show = "抱歉！发表留言失败!";

                        }
                    }

                }
                catch
                {
                    show = "抱歉！发表留言失败!";
                }
            }
            else
            {
                // Msg_Action repeats the empty-field check, so a direct call with a missing field
                // returns the failure text without touching the database.
                show = "抱歉！发表留言失败!";
            }
            return show;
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
