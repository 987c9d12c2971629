/*
 * Edits the score text stored on MT_Config row id=1. On first load the text area is filled from
 * that row, and the button writes the text area back through a parameter.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Score
{
    public partial class UserScore : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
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
            try
            {
                // If the read fails, the exception is swallowed and the editor stays empty.
                FCKeditor1.Value = (string)SqlHelper.ExecuteScalar("select score from MT_Config where id=1");
            }
            catch
            {
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Empty text saves nothing and shows no message.
            if (!string.IsNullOrEmpty(FCKeditor1.Value))
            {
                SqlParameter txtcon = new SqlParameter("@con", SqlDbType.Text);
                txtcon.Value = FCKeditor1.Value;

                int rows = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Config set score=@con where id=1", txtcon);
                // Any non-negative row count, including 0 when row 1 does not exist, is reported
                // as success.
                if (rows > -1)
                {
                    msg.Text = "修改成功！";
                }
                else
                {
                    msg.Text = "修改失败！";
                }
            }
       }
    }
}
