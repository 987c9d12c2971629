/*
 * Lets a signed-in user post a message of a given type into the MT_Msg table. Page_Load reads the
 * userid cookie to fill username and maps the type query value to a label in typename.
 * modiBtn_Click reads the same cookie and type value again, checks the two text boxes and inserts
 * one row carrying the caller's IP address and browser details. It then either redirects to
 * list.aspx or writes an error into the msg label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace PRIRONOR.Web.User.Msg
{
    public class addMsg : PageBase
    {
        /// <summary>
        /// Both public fields keep their empty-string defaults unless Page_Load sets them.
        /// </summary>
        public string username = "";
        public string typename="";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only a userid that parses to a value above zero counts as signed in; otherwise
            // username stays empty.
            if (PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid")) > 0)
            {
                username = PRIRONOR.TemplateAction.Util.ClearUnSafeString(PRIRONOR.TemplateAction.Util.GetCookie("username"));
            }
            if (!string.IsNullOrEmpty(Request["type"]))
            {
                try
                {
                    int msgType = PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["type"]);
                    if (msgType > 0)
                    {
                        // Only types 1, 2 and 3 get a label; any other positive value leaves
                        // typename empty.
                        if (msgType == 1)
                            typename = "投诉";
                        else if (msgType == 2)
                            typename = "建议";
                        else if (msgType == 3)
                            typename = "咨询";
                    }
                }
                catch
                {
                    // If parsing throws, the visitor is sent to Msg_Manage.aspx?type=0 and the
                    // method returns straight away.
                    Common.alert.showAndGo("参数传递错误！该信息不存在！", "Msg_Manage.aspx?type=0");
                    return;
                }
            }
        }
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            // The stored name is looked up by the cookie's user id rather than taken from the
            // username cookie that Page_Load uses.
            string username = PRIRONOR.TemplateAction.Util.ClearUnSafeString(PRIRONOR.TemplateAction.tblNameList.getusername(PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid"))));
            int type = PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["type"]);
            string title = PRIRONOR.TemplateAction.Util.ClearUnSafeString(oldpwd.Text);
            string contxt = PRIRONOR.TemplateAction.Util.ClearUnSafeString(newpwd.Text);
            // An empty name, title or content skips the insert and shows the "incomplete" message
            // instead.
            if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(contxt))
            {
                try
                {
                    // msg_Flag is always inserted as 1, and msg_Date is set by the database
                    // through getdate().
                    string strsql = "insert into MT_Msg(uid, msg_Title,msg_Name,msg_Content,msg_IP,msg_Browser,msg_Flag,msg_Date,msg_type)values(" + PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid")) + ",@_title,@_name,@_con,@_ip,@_browser,1,getdate(),@msg_type)";
                    // The order of this array matters: the indexes set below rely on it, for
                    // example index 0 is @_name with a size of 10.
                    SqlParameter[] parameters = {
					    new SqlParameter("@_name", SqlDbType.NVarChar, 10),
					    new SqlParameter("@_title", SqlDbType.NVarChar, 25),			                                            
					    new SqlParameter("@_con", SqlDbType.NText, 500),
					    new SqlParameter("@_ip", SqlDbType.NVarChar, 50),
					    new SqlParameter("@_browser", SqlDbType.NVarChar, 50),
                        new SqlParameter("@msg_type", SqlDbType.Int)};
                    parameters[0].Value = username;
                    parameters[1].Value = title;
                    parameters[2].Value = contxt;
                    parameters[3].Value = HttpContext.Current.Request.UserHostAddress.ToString();
                    // The browser value joins the browser type and version with fixed labels into
                    // one string.
                    parameters[4].Value = "类型:" + HttpContext.Current.Request.Browser.Type.ToString() + "-版本:" + HttpContext.Current.Request.Browser.Version;
                    parameters[5].Value = type;

                    int j = DBUtility.SqlHelper.ExecuteNonQuery(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strsql, parameters);
                    // Any result of -1 or below is treated as failure, and so is an exception
                    // thrown by the insert.
                    if (j > -1)
                    {

                        Common.alert.showAndGo("感谢您的意见和建议，我们会及时将处理意见回复您！", "list.aspx");

                    }
                    else
                    {
                        msg.Text = "抱歉！发表留言失败!";

                    }
                }
                catch
                {
                    msg.Text = "抱歉！发表留言失败!";


                }
            }
            else
            {
                msg.Text = "抱歉！发表留言失败!,内容没有填写完整";
            }
        }

        /// <summary>
        /// Controls declared by the page; oldpwd holds the title and newpwd holds the message body.
        /// </summary>
        protected HtmlForm Form1;
        protected userhead head;
        protected userLift lefts;
        protected Label msg;
        protected TextBox oldpwd;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox newpwd;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected Button modiBtn;
        protected PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
