/*
 * Loads one notice, chosen by the noticId request value, into the title box and the FCKeditor
 * control on first load. On submit it saves the edits back to MT_Notice and sets MT_Date to the
 * database's current time through getdate(). Results are reported with alert.showAndGo, which gets
 * Notice_Manage.aspx as its target.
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
using PRIRONOR.Common;
using PRIRONOR.BLL;
using DalvoDor.ChartExtents;
using PRIRONOR.Model;

namespace PRIRONOR.Web.admin.Notice
{
    public partial class Notice_Modi : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only an empty noticId triggers this alert. A missing one is null and passes.
            if (Request["noticId"] == "")
            {
                alert.showAndGo("参数传递错误！ ", "Notice_Manage.aspx");
            }
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定内容
        /// </summary>
        public void BindData()
        {
            // The id passes through Util.GetStringToInt32, and the title and content are read by
            // column position, 0 then 1.
            using (SqlDataReader read = SqlHelper.ExecuteReader("select MT_Title,MT_Content from MT_Notice where MT_ID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["noticId"])))
            {
                while (read.Read())
                {
                    title.Text = read[0].ToString();
                    FCKeditor1.Value = read[1].ToString();
                }
            }
        }

        protected void addBtn_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // An empty editor body skips the update and shows no message.
                    if (!string.IsNullOrEmpty(FCKeditor1.Value) && Request["noticId"] != "")
                    {
                        SqlParameter[] sp = new SqlParameter[2];
                        sp[0] = new SqlParameter("@MT_Title", SqlDbType.VarChar, 50);
                        sp[1] = new SqlParameter("@MT_Content", SqlDbType.Text);
                        sp[0].Value = title.Text;
                        sp[1].Value = FCKeditor1.Value;

                        // Title and content go in as parameters. The id is joined in after
                        // int.Parse, which throws on a non-numeric value, so that case reaches the
                        // failure alert.
                        string sql = "update MT_Notice set MT_Title=@MT_Title,MT_Content=@MT_Content,MT_Date=getdate() where MT_ID=" + int.Parse(Request["noticId"]);

                        int rows = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, sp);
                        // Zero affected rows, as with an id that matches no notice, shows no
                        // message.
                        if (rows > 0)
                        {
                            alert.showAndGo("修改成功！", "Notice_Manage.aspx");
                        }
                    }
                }
                catch
                {
                    alert.showAndGo("修改失败！", "Notice_Manage.aspx");
                }
            }
       }
    }
}
