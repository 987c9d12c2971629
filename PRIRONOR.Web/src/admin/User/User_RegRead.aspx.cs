/*
 * Edits only the registration agreement. On first load, the userReg column of the first MT_Config
 * row is shown in the editor, and saving writes the editor text to userReg through a parameter.
 * The update has no WHERE clause, so it sets userReg on every MT_Config row.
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

namespace PRIRONOR.Web.admin.User
{
    /// <summary>
    /// 会员注册协议设置
    /// </summary>
    public partial class User_RegRead : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            try
            {
                // Any failure here is swallowed and leaves the editor empty.
                FCKeditor1.Value = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 userReg from MT_Config", null);
            }
            catch { }
      }


        #region modiBtn_Click
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            // An empty editor skips saving and shows no message.
            if (!string.IsNullOrEmpty(FCKeditor1.Value))
            {
                try
                {
                    SqlParameter para1 = new SqlParameter("@userReg", SqlDbType.NText);
                    para1.Value = FCKeditor1.Value;
                    int isok = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Config set userReg=@userReg", para1);
                    // Zero or more affected rows counts as success.
                    if (isok > -1)
                    {
                        msg.Text = "提示：修改注册协议成功！";
                    }
                    else
                    {
                        msg.Text = "提示：修改注册协议失败！";
                    }
                }
                catch { msg.Text = "提示：修改注册协议失败！"; }
            }
        }
        #endregion
    }
}
