/*
 * Lets an admin edit one row of MT_grade, chosen by the "gid" request value. On first load,
 * Page_Load fills the form from that row. It shows gradetage multiplied by 100 and sets one of two
 * radio buttons from gradedefault. On submit, updateBtn_Click refuses a second default grade or a
 * name already used by another row. Otherwise it writes the form back, dividing the percentage by
 * 100 again, and redirects to the grade list. Any exception during the save shows a failure
 * message in msg.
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
using PRIRONOR.Common;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.User
{
    public partial class userlever_modi : PRIRONOR.Web.admin.PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // ad_content and ad_url get a pattern that matches any non-digit character, while
                // ad_name gets the plain blur handler.
                WebUtility.WebControlOnblur(ad_name);
                Util.TextBoxOnblurClear(ad_content, @"[^0-9]");
                Util.TextBoxOnblurClear(ad_url, @"[^0-9]");

                // Without a gid the form stays empty.
                if (!string.IsNullOrEmpty(Request["gid"]))
                {
                    // The gid is converted to an integer before it is placed in the query text.
                    // The reads below index the columns in this select order.
                    using (SqlDataReader Reader = SqlHelper.ExecuteReader("select gradeName,gradetage,gradeintegral,gradedefault from MT_grade where id=" + Util.GetStringToInt32(Request["gid"])))
                    {
                        // If several rows came back, each would overwrite the fields and the last
                        // row would win.
                        while (Reader.Read())
                        {
                            ad_name.Text = Reader[0].ToString();
                            // The inverse of the division in updateBtn_Click: a stored 0.85 shows
                            // as 85.
                            ad_content.Text = (Convert.ToDouble(Reader[1]) * 100).ToString();
                            ad_url.Text = Reader[2].ToString();
                            // Any other value, including an empty one, selects the "no" button.
                            if (Reader[3].ToString() == "1")
                            {
                                ad_isuse.Checked = true;
                            }
                            else
                            {
                                isuse_no.Checked = true;
                            }
                        }
                    }
                }
            }
        }
        protected void updateBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (Page.IsValid)
                {
                    // Without a gid the click does nothing and shows no message.
                    if (!string.IsNullOrEmpty(Request["gid"]))
                    {
                        // The row being edited is excluded, so saving the current default grade
                        // again does not count as a clash.
                        int tep = (int)SqlHelper.ExecuteScalar("select count(id) from MT_grade where gradedefault=1 and id<>" + Util.GetStringToInt32(Request["gid"]));
                        SqlParameter[] nameParameter ={
                                        new SqlParameter("@gradeName",SqlDbType.NVarChar,50)};
                        nameParameter[0].Value = WebUtility.replaceStr(ad_name.Text);
                        // The name goes through the same replaceStr as the saved value, so it is
                        // compared in its stored form, again excluding this row.
                        int tep1 = (int)SqlHelper.ExecuteScalar(CommandType.Text, "select count(id) from MT_grade where gradeName=@gradeName and id<>" + Util.GetStringToInt32(Request["gid"]), nameParameter);
                        // The default check runs before the name check. On failure the radio is
                        // switched to "no", so a resubmit saves the grade as non-default.
                        if (tep > 0 && ad_isuse.Checked)
                        {
                            msg.Text = "抱歉！默认等级已经存在！";
                            ad_isuse.Checked = false;
                            isuse_no.Checked = true;
                        }
                        else
                        {
                            if (tep1 > 0)
                            {
                                msg.Text = "抱歉！等级名称已经存在！";
                            }
                            else
                            {
                                string strUpdate = "update MT_grade set gradeName=@gradeName,gradetage=@gradetage,gradeintegral=@gradeintegral,gradedefault=@gradedefault where id=@gid";
                                SqlParameter[] sqlParameter ={
                                                new SqlParameter("@gradeName",SqlDbType.NVarChar,50),
                                                new SqlParameter("@gradetage",SqlDbType.Float),
                                                new SqlParameter("@gradeintegral",SqlDbType.Int),
                                                new SqlParameter("@gradedefault",SqlDbType.TinyInt),
                                                new SqlParameter("@gid",SqlDbType.Int)};
                                sqlParameter[0].Value = WebUtility.replaceStr(ad_name.Text);
                                // The whole-number percentage is scaled back: "85" becomes 0.85.
                                sqlParameter[1].Value = Util.GetStringToInt32(ad_content.Text) / 100.0;
                                sqlParameter[2].Value = WebUtility.replaceTextareaStr(ad_url.Text);
                                // Written as 1 or 0, matching the "1" test in Page_Load.
                                sqlParameter[3].Value = ad_isuse.Checked ? 1 : 0;
                                sqlParameter[4].Value = Util.GetStringToInt32(Request["gid"]);
                                int UpCount = SqlHelper.ExecuteNonQuery(CommandType.Text, strUpdate, sqlParameter);
                                // ExecuteNonQuery returns the affected row count, so 0 also takes
                                // this branch.
                                if (UpCount > -1)
                                {
                                    alert.showAndGo("修改等级成功！", "Userleverlist.aspx");
                                }
                                else
                                {
                                    msg.Text = "抱歉！修改等级失败！";
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // This also catches a failed cast of either count result.
                msg.Text = "抱歉！出现异常，修改等级失败！";
            }
        }
    }
}
