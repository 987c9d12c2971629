/*
 * Edits one MT_Notice row named by the noticId request value. On first load it fills the title box
 * and FCKeditor from the row. The submit handler writes the title, content and today's date back
 * with a parameterized update. Results are reported with alert.showAndGo, which gets
 * Notice_Manage.aspx as its target.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.Notice
{
    public partial class Notice_Modi : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["noticId"] == "")
            {
                alert.showAndGo("参数传递错误！ ", "Notice_Manage.aspx");
            }

            if (!IsPostBack)
            {
               BindData();
            }
        }

        public void BindData()
        {
            try
            {
                // The id goes in as a parameter. If the query throws, as with a missing noticId,
                // the empty catch leaves both fields empty.
                SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, " select * from MT_Notice where MT_ID=@id", new SqlParameter[] { new SqlParameter("@id", Request["noticId"]) });
                while (dr.Read())
                {
                    title.Text = dr["MT_Title"].ToString();
                    FCKeditor1.Value = dr["MT_Content"].ToString();

                }
                dr.Close();
            }
            catch { }
        }

        protected void addBtn_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    if (!string.IsNullOrEmpty(FCKeditor1.Value) && Request["noticId"] != "")
                    {
                        // MT_Date comes from the web server's clock as a short date string in the
                        // server's culture, with no time part.
                        string strDate = DateTime.Now.ToShortDateString();
                        string strCmd = "update MT_Notice set MT_Title=@title,MT_Content=@content,MT_Date=@date where MT_ID=@id";
                        SqlParameter[] parms = new SqlParameter[]
                        {
                            new SqlParameter("@title", title.Text),
                            new SqlParameter("@content", FCKeditor1.Value),
                            new SqlParameter("@date", strDate),
                            new SqlParameter("@id", Request["noticId"])
                        };
                        // The id is sent as a string parameter. res counts the updated rows, and
                        // zero rows shows no message.
                        int res = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strCmd, parms);
                        if (res > 0)
                        {
                            alert.showAndGo("修改成功！","Notice_Manage.aspx");
                        }
                    }

                }
                catch { alert.showAndGo("修改失败！", "Notice_Manage.aspx"); }


            }
        }
    }
}
