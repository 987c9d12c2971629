/*
 * Admin settings page for the single MT_Config row with id 1. It edits the registration agreement
 * in the rich editor, the site-open choice, the closed-site message, and the moneyper value shown
 * in the score box. Page_Load fills the controls on first load only, so a postback keeps the
 * edited values. modiBtn_Click writes all four back with a parameterized update and reports the
 * result in msg.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using PRIRONOR.Web.admin;
using PRIRONOR.Common;
namespace PRIRONOR.Web.admin.User
{
    /// <summary>
    /// 更改注册协议文件
    /// </summary>
    public class User_RegRead : PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox score;
        protected RadioButtonList webOpen;
        protected TextBox webCloseDes;
        protected HtmlTextArea FCKeditor1;
        protected Button modiBtn;

        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            try
            {
                // Column order matters, because the reader is read by position 0 to 3 below.
                string strSql = "select top 1 webCloseDes,webOpen,moneyper,userReg from MT_Config where id=1";

                using (SqlDataReader dr = SqlHelper.ExecuteReader(strSql))
                {
                    // With no id=1 row, nothing is filled. An exception, for example when webOpen
                    // has no item for the stored value, is swallowed after webCloseDes is set,
                    // leaving score and the editor as they were.
                    while (dr.Read())
                    {
                        webCloseDes.Text = dr[0].ToString();
                        webOpen.SelectedValue = dr[1].ToString();
                        score.Text = dr[2].ToString();
                        FCKeditor1.Value = dr[3].ToString();
                    }
                }
            }
            catch
            {

            }
        }

        #region 保存
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            // Saving is skipped entirely when the editor is empty, and no message is shown.
            if (!string.IsNullOrEmpty(FCKeditor1.Value))
            {
                try
                {
                    SqlParameter[] _param ={
                                                  new SqlParameter("@userReg",SqlDbType.NText),
                                                    new SqlParameter("@_webOpen",SqlDbType.TinyInt),
                                                    new SqlParameter("@_webCloseDes",SqlDbType.NText,1000),
                                                    new SqlParameter("@_moneyper",SqlDbType.Int)
                                             };

                    _param[0].Value = FCKeditor1.Value;
                    _param[1].Value = Util.GetStringToInt32(webOpen.SelectedValue);
                    _param[2].Value = webCloseDes.Text.ToString();
                    try
                    {
                        // If the score conversion throws, moneyper is stored as 0.
                        _param[3].Value = Util.GetStringToInt32(score.Text);
                    }
                    catch
                    {
                        _param[3].Value = 0;
                    }
                    int num = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Config set webCloseDes=@_webCloseDes,webOpen=@_webOpen,moneyper=@_moneyper, userReg=@userReg where id=1", _param);

                    // Any count of zero or more counts as success, including 0 when no row has id
                    // 1.
                    if (num > -1)
                    {
                        msg.Text = "提示：修改更新成功！";
                    }
                    else
                    {
                        msg.Text = "提示：修改更新失败！";
                    }

                }
                catch
                {
                    msg.Text = "提示：修改更新失败！";
                }
            }
        }
        #endregion
    }
}
