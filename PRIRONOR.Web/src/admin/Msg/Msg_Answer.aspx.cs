/*
 * Lets an admin reply to one MT_Msg message. The first GET copies id and flag into hidden fields
 * and loads the title and any existing reply. On postback, the reply button writes the textarea
 * back to msg_BackDes and returns to the manage list with the same flag.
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
using PRIRONOR.DBUtility;
using PRIRONOR.Model;
using PRIRONOR.Common;
using PRIRONOR.Web;


namespace PRIRONOR.Web.admin.Msg
{
    public partial class Msg_Answer : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A missing or non-numeric id, which makes int.Parse throw, goes to the same error
                // branch.
                if (string.IsNullOrEmpty(Request["id"]))
                {
                    alert.showAndGo("参数传递错误！该信息不存在！", "Msg_Manage.aspx");
                }
                else
                {
                    try
                    {
                        // Keeping id in a hidden field lets backBtn_Click read it on postback.
                        this.id.Value = Request["id"];
                        this.flag.Value = Request["flag"];
                        BindData(int.Parse(Request["id"]));
                    }
                    catch
                    {
                        alert.showAndGo("参数传递错误！该信息不存在！", "Msg_Manage.aspx");
                    }
                }
            }
        }
        /// <summary>
        /// If the query fails, the exception is swallowed and the controls stay blank.
        /// </summary>
        public void BindData(int _id)
        {
            try
            {
                SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select msg_Title,msg_BackDes from MT_Msg where msg_ID=" + _id);
                while (reader.Read())
                {
                    this.msgTitle.Text = reader[0].ToString();
                    this.content.Value = reader[1].ToString();
                }
                reader.Close();
            }
            catch { }
        }
        protected void backBtn_Click(object sender, EventArgs e)
        {
            // If either value is empty, nothing is saved and no message is shown.
            if (!string.IsNullOrEmpty(id.Value) && !string.IsNullOrEmpty(content.Value))
            {
                string sql = "update MT_Msg set msg_BackDes=@_back where msg_ID=" + int.Parse(id.Value);                
                // The reply is bound as an NText parameter with size 500.
                SqlParameter _parm = new SqlParameter("@_back", SqlDbType.NText, 500);
                _parm.Value = content.Value;
                int rst = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, _parm);
                // Any result above -1 counts as success, including 0 rows updated.
                if (rst > -1)
                {
                    alert.showAndGo("回复成功！", "Msg_Manage.aspx?flag=" + Request["flag"]);
                }
            }
        }
    }
}
