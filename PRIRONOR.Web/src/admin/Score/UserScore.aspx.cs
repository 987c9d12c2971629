/*
 * Admin page that edits one HTML text, held in the score column of MT_Config, through an
 * FCKeditor. The first request loads the text, and the button writes the editor content back.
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
namespace PRIRONOR.Web.admin.Score {
    public class UserScore : PageBase {
        protected HtmlForm form1;
        protected Label msg;
        protected FredCK.FCKeditorV2.FCKeditor FCKeditor1;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e) {
            if (!IsPostBack) {
                BindData();
            }
        }
        public void BindData() {
            try {
                // Errors are swallowed, for example when a DBNull score fails the string cast, and
                // the editor keeps its default value.
                FCKeditor1.Value = (string)DBUtility.SqlHelper.ExecuteScalar(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select score from MT_Config");
            } catch {

            }
        }


        protected void Button1_Click(object sender, EventArgs e) {
            // Empty content is not saved, and no message is shown.
            if (!string.IsNullOrEmpty(FCKeditor1.Value)) {
                SqlParameter sp1 = new SqlParameter("@con", SqlDbType.Text);
                sp1.Value = FCKeditor1.Value;
                // The update has no WHERE clause, so every MT_Config row gets the same text.
                int _intRes = DBUtility.SqlHelper.ExecuteNonQuery(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Config set score=@con", new SqlParameter[] { sp1 });

                // Any count of zero or more is reported as success, including zero rows updated.
                if (_intRes > -1) {
                    msg.Text = "修改成功！";
                } else {
                    msg.Text = "修改失败！";
                }

            }

        }
    }
}
