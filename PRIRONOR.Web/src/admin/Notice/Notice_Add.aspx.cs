/*
 * Inserts a new notice from the admin form. When the page validates and the editor body is
 * non-empty, the title and body are sent as typed parameters to MT_Notice, and the date is stamped
 * by the database's getdate(). The user then gets either a success message with a redirect to
 * Notice_Manage.aspx or a failure message if anything throws. Page_Load does nothing, so all the
 * work happens in the button handler.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


namespace PRIRONOR.Web.admin.Notice
{
    public class Notice_Add : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox title;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected HtmlTextArea FCKeditor1;
        protected Button addBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void addBtn_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {


                // An empty editor body skips the insert without showing any message.
                if (!string.IsNullOrEmpty(FCKeditor1.Value))
                {
                    try
                    {
                        SqlParameter[] Parm;


                        string sqlstr = "insert into MT_Notice(MT_Title,MT_Content,MT_Date) values(@MT_Title,@MT_Content,getdate())";
                        // The title parameter is declared VarChar(50) and the body Text, so the
                        // database column types govern how longer input is handled.
                        SqlParameter[] parms = new SqlParameter[]{
                    new SqlParameter("@MT_Title",System.Data.SqlDbType.VarChar,50),
                    new SqlParameter("@MT_Content",System.Data.SqlDbType.Text)};
                        Parm = parms;
                        Parm[0].Value = this.title.Text;
                        Parm[1].Value = this.FCKeditor1.Value;
                        int id = PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, System.Data.CommandType.Text, sqlstr, Parm);
                        // The result is taken as the affected row count. One inserted row gives 1
                        // and leads to the redirect, while 0 shows nothing.
                        if (id > 0)
                        {
                            PRIRONOR.Common.alert.showAndGo("添加成功！", "Notice_Manage.aspx");
                        }

                    }
                    catch (Exception)
                    {
                        PRIRONOR.Common.alert.showOnly("添加失败！");
                    }


                }

            }
        }
    }

}
