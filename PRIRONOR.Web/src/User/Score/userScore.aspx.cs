/*
 * Shows the signed-in user's score, looked up by the user id read from a cookie, together with a
 * description text taken from site configuration. Each value is fetched in its own try block, so
 * one failing query does not blank the other label.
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
namespace PRIRONOR.Web.User.Score
{
    /// <summary>
    /// 用户自己的积分管理
    /// </summary>
    public partial class userScore : System.Web.UI.Page
    {
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.Label msgdes;

        protected void Page_Load(object sender, EventArgs e)
        {
            // An empty or missing cookie value skips both lookups, and the labels keep their
            // markup values.
            if (!IsPostBack)
                BindData(PRIRONOR.BLL.Cookie.getCookie(0, "userid"));
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                //绑定用户积分信息
                try
                {
                    // A non-numeric id, or a scalar that cannot be unboxed as int, throws here,
                    // and the catch then shows 0.
                    int userScore = (int)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,"select score from  MT_User where u_ID="+int.Parse(_id));
                    msg.Text = userScore.ToString();
                }
                catch
                { msg.Text = "0"; }

                //绑定用户积分信息描述
                try
                {

                    // The description comes from the score column of MT_Config; if that read
                    // fails, the label is left unchanged.
                    msgdes.Text = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select score from MT_Config");
                }
                catch
                { }
            }
        }
    }
}
