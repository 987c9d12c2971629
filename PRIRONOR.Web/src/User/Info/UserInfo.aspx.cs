/*
 * Lets a signed-in user view and edit their profile in MT_User. On first load Page_Load registers
 * blur handling on the text boxes through WebUtility.WebControlOnblur. BindData then fills the
 * controls from the row whose u_ID is the PageBase userID. After page validation passes,
 * modiBtn_Click cleans every field with WebUtility helpers and writes all thirteen columns back to
 * that row in one parameterised UPDATE. Both the read and the write depend on userID, and the user
 * name label on userName, from PageBase.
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


namespace PRIRONOR.Web.User.Info
{
    public partial class UserInfo : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(email);
                WebUtility.WebControlOnblur(rname);
                WebUtility.WebControlOnblur(tel);
                WebUtility.WebControlOnblur(addr);
                WebUtility.WebControlOnblur(qq);
                WebUtility.WebControlOnblur(msn);
                WebUtility.WebControlOnblur(borndate);
                WebUtility.WebControlOnblur(fax);
                WebUtility.WebControlOnblur(post);
                WebUtility.WebControlOnblur(homeurl);
                WebUtility.WebControlOnblur(question);
                WebUtility.WebControlOnblur(key);
                // borndate gets a client-side checkDateTime(this) check when focus leaves it.
                borndate.Attributes.Add("onblur", "checkDateTime(this)");
                BindData();
            }
        }
        public void BindData()
        {
            uName.Text = userName;
            try
            {
                // userID goes through int.Parse before being concatenated, so a non-numeric value
                // throws and the empty catch below leaves the form unfilled.
                using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  top 1 * from MT_User where u_ID=" + int.Parse(userID) + ""))
                {
                // top 1 limits this to at most one row; if no row has the id, the controls keep
                // their markup defaults.
                while (reader.Read())
                {
                    email.Text = reader["u_Email"].ToString();
                    // Setting SelectedValue to a value not in the sex list throws
                    // ArgumentOutOfRangeException, and the empty catch then skips the remaining
                    // fields.
                    sex.SelectedValue = reader["u_Sex"].ToString();
                    rname.Text = reader["u_RName"].ToString();
                    tel.Text = reader["u_Tel"].ToString();
                    addr.Text = reader["u_Addr"].ToString();
                    qq.Text = reader["u_QQ"].ToString();
                    msn.Text = reader["u_MSN"].ToString();
                    DateTime bornValue;
                    // A stored value that parses as a date shows only its date part, so 1990-05-01
                    // 00:00:00 becomes the short date form; any other value is shown unchanged.
                    borndate.Text = DateTime.TryParse(reader["u_BornDate"].ToString(), out bornValue) ? bornValue.ToShortDateString() : reader["u_BornDate"].ToString();
                    fax.Text = reader["u_Fax"].ToString();
                    post.Text = reader["u_Post"].ToString();
                    homeurl.Text = reader["u_HomeUrl"].ToString();
                    question.Text = reader["passquestion"].ToString();
                    key.Text = reader["passkey"].ToString();
                }
                reader.Close();
                }
            }
            catch
            {
            }
        }
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            // Page.IsValid combines the page's validators; when any of them fails, nothing is
            // saved and msg is left as is.
            if (this.Page.IsValid)
            {
                try
                {
                    string sqlStr = "update MT_User set u_Email=@u_Email,u_Sex=@u_Sex,u_RName=@u_RName,u_Tel=@u_Tel,u_Addr=@u_Addr,u_QQ=@u_QQ,u_MSN=@u_MSN,u_BornDate=@u_BornDate,u_Fax=@u_Fax,u_Post=@u_Post,u_HomeUrl=@u_HomeUrl,passquestion=@passquestion,passkey=@passkey where u_ID=" + int.Parse(userID) + "";
                    // Email, question and key go through replaceTextareaStr and the other fields
                    // through replaceStr before binding.
                    string mail = WebUtility.replaceTextareaStr(email.Text);
                    string sextt = WebUtility.replaceStr(sex.SelectedValue);
                    string rnames = WebUtility.replaceStr(rname.Text);
                    string tels = WebUtility.replaceStr(tel.Text);
                    string addrs = WebUtility.replaceStr(addr.Text);
                    string qqs = WebUtility.replaceStr(qq.Text);
                    string msns = WebUtility.replaceStr(msn.Text);
                    string borndates = WebUtility.replaceStr(borndate.Text);
                    string posts = WebUtility.replaceStr(post.Text);
                    string faxs = WebUtility.replaceStr(fax.Text);
                    string homeurls = WebUtility.replaceStr(homeurl.Text);
                    string questions = WebUtility.replaceTextareaStr(question.Text);
                    string keys = WebUtility.replaceTextareaStr(key.Text);
                    // The parameter order must match the param[i] assignments below, and the
                    // declared sizes limit what is sent, for example u_RName at 16 characters.
                    SqlParameter[] param = new SqlParameter[] {
            new SqlParameter("@u_Email", SqlDbType.NVarChar,50),
					new SqlParameter("@u_Sex", SqlDbType.NVarChar,4),
					new SqlParameter("@u_RName", SqlDbType.NVarChar,16),
					new SqlParameter("@u_Tel", SqlDbType.NVarChar,25),
					new SqlParameter("@u_Addr", SqlDbType.NVarChar,100),
					new SqlParameter("@u_QQ", SqlDbType.NVarChar,25),
					new SqlParameter("@u_MSN", SqlDbType.NVarChar,50),
					new SqlParameter("@u_BornDate", SqlDbType.NVarChar,30),
					new SqlParameter("@u_Fax", SqlDbType.NVarChar,25),
					new SqlParameter("@u_Post", SqlDbType.NVarChar,25),
					new SqlParameter("@u_HomeUrl", SqlDbType.NVarChar,150),
					new SqlParameter("@passquestion", SqlDbType.NVarChar,30),
					new SqlParameter("@passkey", SqlDbType.NVarChar,30)};
                    param[0].Value = mail;
                    param[1].Value = sextt;
                    param[2].Value = rnames;
                    param[3].Value = tels;
                    param[4].Value = addrs;
                    param[5].Value = qqs;
                    param[6].Value = msns;
                    param[7].Value = borndates;
                    param[8].Value = faxs;
                    param[9].Value = posts;
                    param[10].Value = homeurls;
                    param[11].Value = questions;
                    param[12].Value = keys;
                    int result = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sqlStr,param);
                    // A count of 0 means no row matched this u_ID, which is reported as a failure.
                    if (result > 0)
                    {
                        msg.Text = "温馨提示：更新基本资料成功！";
                    }
                    else
                    {
                        msg.Text = "温馨提示：更新基本资料失败！";
                    }
                }
                catch
                {
                    // Exceptions, including a non-numeric userID in int.Parse, give the same
                    // failure text as a zero count.
                    msg.Text = "温馨提示：更新基本资料失败！";
                }

            }
        }
    }
}
