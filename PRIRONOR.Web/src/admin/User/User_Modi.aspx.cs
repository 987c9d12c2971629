/*
 * Admin page that edits one MT_User record, chosen by the uid request value. The first load reads
 * the record into the form and sets up client-side blur handling. On a valid postback, the button
 * writes the editable fields back with parameters, keyed by the same uid. The user name is shown
 * in a label and is never updated.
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
using PRIRONOR.Common;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.User
{
    public partial class User_Modi :PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["uid"]))
                {
                    // Without uid, the form stays empty. Saving also needs uid, so nothing is
                    // written.
                    BindData(Request["uid"]);
                }
                WebUtility.WebControlOnblur(email);
                WebUtility.WebControlOnblur(rname);
                WebUtility.WebControlOnblur(tel);
                WebUtility.WebControlOnblur(addr);
                WebUtility.WebControlOnblur(qq);
                WebUtility.WebControlOnblur(msn);
                WebUtility.WebControlOnblur(borndate);
                WebUtility.WebControlOnblur(fax);

                WebUtility.WebControlOnblur(post);
                WebUtility.WebControlOnblur(score);

                // Makes the browser run the date check when focus leaves the birth date box.
                borndate.Attributes.Add("onblur", "checkDateTime(this)");
            }
        }
        public void BindData(string userID)
        {
            SqlDataReader reader = null;
            try
            {
                // A non-numeric uid makes int.Parse throw, which shows the read-failure message.
                reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  top 1 * from MT_User where u_ID=" + int.Parse(userID));
                while (reader.Read())
                {
                    #region  绑定数据
                    uName.Text = reader["u_Name"].ToString();

                    email.Text = reader["u_Email"].ToString();
                    sex.SelectedValue = reader["u_Sex"].ToString();
                    rname.Text = reader["u_RName"].ToString();
                    tel.Text = reader["u_Tel"].ToString();
                    addr.Text = reader["u_Addr"].ToString();
                    qq.Text = reader["u_QQ"].ToString();
                    msn.Text = reader["u_MSN"].ToString();
                    try
                    {
                        // A birth date that cannot be parsed is skipped and the box is left
                        // unchanged; a valid one is cut to the short date form.
                        borndate.Text = Convert.ToDateTime(reader["u_BornDate"].ToString()).ToShortDateString();
                    }
                    catch { }
                    fax.Text = reader["u_Fax"].ToString();

                    post.Text = reader["u_Post"].ToString();
                    homeurl.Text = reader["u_HomeUrl"].ToString();
                    score.Text = reader["score"].ToString();
                    #endregion
                }
                reader.Close();
            }
            catch
            {
                msg.Text = "温馨提示：读取基本资料失败！";
            }
            finally
            {
                // The finally block also closes the reader when an exception stops the loop; the
                // earlier Close covers the normal path.
                if (reader != null) reader.Close();
            }
        }
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            // The required and regular-expression validators on email must pass before anything is
            // saved.
            if (Page.IsValid)
            {
                try
                {
                    if (!string.IsNullOrEmpty(Request["uid"]))
                    {
                        // The uid is parsed into the SQL text, while every edited field goes in as
                        // a parameter.
                        string sql = "update MT_User set u_Email=@u_Email,u_Sex=@u_Sex,u_RName=@u_RName,u_Tel=@u_Tel,u_Addr=@u_Addr,u_QQ=@u_QQ,u_MSN=@u_MSN,u_BornDate=@u_BornDate,u_Fax=@u_Fax,u_Post=@u_Post,u_HomeUrl=@u_HomeUrl,score=@score where u_ID=" + int.Parse(Request["uid"]);
                        string _email = email.Text;
                        string _sex = sex.SelectedValue.ToString();
                        string _rName = rname.Text.ToString();
                        string _tel = tel.Text.ToString();
                        string _addr = addr.Text.ToString();
                        string _qq = qq.Text.ToString();
                        string _msn = msn.Text.ToString();
                        string _bornDate = borndate.Text.ToString();
                        string _post = post.Text.ToString();
                        string _fax = fax.Text.ToString();
                        string _homeurl = homeurl.Text.ToString();
                        // The array order must match the Value assignments below, index by index.
                        // For example, index 7 is the birth date, sent as text, and index 11 is
                        // the integer score.
                        SqlParameter[] _parm = { new SqlParameter("@u_Email", SqlDbType.NVarChar, 50), new SqlParameter("@u_Sex", SqlDbType.NVarChar, 4), new SqlParameter("@u_RName", SqlDbType.NVarChar, 16), new SqlParameter("@u_Tel", SqlDbType.NVarChar, 25), new SqlParameter("@u_Addr", SqlDbType.NVarChar, 100), new SqlParameter("@u_QQ", SqlDbType.NVarChar, 25), new SqlParameter("@u_MSN", SqlDbType.NVarChar, 50), new SqlParameter("@u_BornDate", SqlDbType.NVarChar, 30), new SqlParameter("@u_Fax", SqlDbType.NVarChar, 25), new SqlParameter("@u_Post", SqlDbType.NVarChar, 25), new SqlParameter("@u_HomeUrl", SqlDbType.NVarChar, 150), new SqlParameter("@score", SqlDbType.Int)};
                        _parm[0].Value = _email;
                        _parm[1].Value = _sex;
                        _parm[2].Value = _rName;
                        _parm[3].Value = _tel;
                        _parm[4].Value = _addr;
                        _parm[5].Value = _qq;
                        _parm[6].Value = _msn;
                        _parm[7].Value = _bornDate;
                        _parm[8].Value = _fax;
                        _parm[9].Value = _post;
                        _parm[10].Value = _homeurl;
                        // The score text is sent to an Int parameter. If it is not numeric, the
                        // command throws and the catch shows the failure message.
                        _parm[11].Value = score.Text;
                        int rst = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, _parm);
                        // Any result above -1, including 0 rows, is reported as success.
                        if (rst > -1)
                        {
                            msg.Text = "温馨提示：更新基本资料成功！";
                        }
                        else
                        {
                            msg.Text = "温馨提示：更新基本资料失败！";
                        }
                    }
                }
                catch
                {
                    msg.Text = "温馨提示：更新基本资料失败！";
                }
            }
        }
    }
}
