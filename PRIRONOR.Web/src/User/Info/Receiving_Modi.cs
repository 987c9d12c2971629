/*
 * Edits one saved shipping address that belongs to the signed-in user. The address is picked by
 * the dressid request value, and escdress rows are matched on both that id and the userid cookie.
 * On first load, Page_Load decides whether the checkbox that marks an address with flag=1 can be
 * changed, then BindData fills the form from the matching row. modiBtn_Click saves the form
 * through parameters. When the box is checked, it first sets flag to 0 on a flagged row of the
 * user, so the edited row becomes the flagged one. Success alerts and moves to Receiving.aspx, and
 * any exception shows the failure alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.User.Info
{
    public partial class Receiving_Modi : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        public string username = string.Empty;
        /// <summary>
        /// Stays 0 when dressid is missing or not positive, and then BindData looks for id 0.
        /// </summary>
        public int dreID = 0;

        /// <summary>
        /// Holds a count in Page_Load but a row id in modiBtn_Click.
        /// </summary>
        public int deesflag = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // username is filled only when an address id is given.
            if (Util.GetStringToInt32(Request["dressid"]) > 0)
            {
                dreID = Util.GetStringToInt32(Request["dressid"]);
                username = Util.ClearUnSafeString(Util.GetCookie("username"));
            }
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(email);
                WebUtility.WebControlOnblur(txtname);
                WebUtility.WebControlOnblur(tel);
                WebUtility.WebControlOnblur(addr);

                // The pattern matches every character other than a digit or a hyphen.
                Util.TextBoxOnblurClear(tel, "[^0-9-]");

                // Counts the user's other flagged rows, leaving out the one being edited. For
                // example, if dressid 7 is the user's only flagged row, editing 7 gives 0. The box
                // is then forced on and locked, because no other address could hold the flag.
                deesflag = (int)SqlHelper.ExecuteScalar("select count(id) from escdress where uid=" + Util.GetStringToInt32(Util.GetCookie("userid")) + " and flag=1 and id<>" + dreID);
                if (deesflag == 0)
                {
                    chudess.Checked = true;
                    chudess.Enabled = false;
                }
                else
                {
                    chudess.Checked = false;
                    chudess.Enabled = true;
                }
                // BindData runs after the checkbox setup, so the row's own flag replaces Checked.
                // Enabled stays as set above.
                BindData();
            }
        }

        public void BindData()
        {
            try
            {
                // Both the address id and the cookie user id must match, so another user's id
                // returns no row. Any error is swallowed and the fields stay empty.
                using (SqlDataReader reader = SqlHelper.ExecuteReader("select  top 1 * from escdress where id=" + dreID + " and uid=" + Util.GetStringToInt32(Util.GetCookie("userid"))))
                {
                    while (reader.Read())
                    {
                        email.Text = reader["uemail"].ToString();
                        txtname.Text = reader["uname"].ToString();
                        tel.Text = reader["uphont"].ToString();
                        addr.Text = reader["uades"].ToString();
                        if (Util.GetStringToInt32(reader["flag"].ToString()) == 1)
                        {
                            chudess.Checked = true;
                        }
                        else
                        {
                            chudess.Checked = false;
                        }
                    }
                }

            }
            catch { }
        }

        protected void modiBtn_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // The id is read again from the request. With no positive dressid the click
                    // does nothing.
                    if (Util.GetStringToInt32(Request["dressid"]) > 0)
                    {
                        string sql = "update escdress set uemail=@u_Email,uname=@u_RName,uphont=@u_Tel,uades=@u_Addr,flag=@flag where id=" + Util.GetStringToInt32(Request["dressid"]) + " and uid=" + Util.GetStringToInt32(Util.GetCookie("userid"));
                        string u_Email = WebUtility.replaceTextareaStr(email.Text);
                        string u_RName = WebUtility.replaceStr(txtname.Text);
                        string u_Tel = WebUtility.replaceStr(tel.Text);
                        string u_Addr = WebUtility.replaceStr(addr.Text);
                        string flag = string.Empty;
                        if (chudess.Checked == true)
                        {
                            flag = "1";

                            // ExecuteScalar returns the id from the first row of the user's
                            // flagged rows. That row may be the one being edited, which the update
                            // below sets back to 1.
                            deesflag = Util.GetStringToInt32(Convert.ToString(SqlHelper.ExecuteScalar("select id from escdress where uid=" + Util.GetStringToInt32(Util.GetCookie("userid")) + " and flag=1")));
                            if (deesflag > 0)
                            {
                                // This runs as its own statement before the update, so it stays in
                                // effect even if the update later changes no row.
                                SqlHelper.ExecuteNonQuery("update escdress set flag=0 where id=" + deesflag);
                            }
                        }
                        else
                        {
                            flag = "0";
                        }

                        // @flag is TinyInt while flag is the string "1" or "0". SqlClient converts
                        // the value when the command runs.
                        SqlParameter[] param = {						
										new SqlParameter("@u_Email",SqlDbType.NVarChar,50),
										new SqlParameter("@u_RName",SqlDbType.NVarChar,50),
										new SqlParameter("@u_Tel",SqlDbType.NVarChar,50),
										new SqlParameter("@u_Addr",SqlDbType.NVarChar,100),
										new SqlParameter("@flag",SqlDbType.TinyInt)										
			                   };
                        param[0].Value = u_Email;
                        param[1].Value = u_RName;
                        param[2].Value = u_Tel;
                        param[3].Value = u_Addr;
                        param[4].Value = flag;
                        // j is the number of rows changed. It is 0 when the id and the cookie user
                        // do not match, and that leads to the failure alert.
                        int j = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, param);
                        if (j > 0)
                        {
                            PRIRONOR.Common.alert.showAndGo("温馨提示：修改收货地址成功！", "Receiving.aspx");
                        }
                        else
                        {
                            PRIRONOR.Common.alert.show("温馨提示：修改收货地址失败！");
                        }
                    }
                }
                catch { PRIRONOR.Common.alert.show("温馨提示：修改收货地址失败！"); }
            }
        }
    }
}
