/*
 * Lets an admin view and change one product's score. The product id comes from the query string,
 * BindData shows the product's type text and current score, and the button writes the new score
 * back to MT_Pro and then reloads the form.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_score : PageBase
    {
        /// <summary>
        /// Holds the product's pro_type after BindData, and stays empty when no row was read.
        /// </summary>
        public string name = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Util.TextBoxOnblurClear(type1, "[^0-9]");
                // Only a positive id loads data; otherwise the form stays blank.
                if (Util.GetStringToInt32(Request["id"]) > 0)
                {
                    BindData(Request["id"]);
                }
            }
        }
        /// <summary>
        /// DataSource Bind
        /// </summary>
        /// <param name="id"></param>
        public void BindData(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                // Any database error is swallowed, which leaves the label and text box unchanged.
                try
                {
                    using (SqlDataReader dr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader("select pro_type, score from MT_Pro where pro_id=" + Util.GetStringToInt32(id)))
                    {
                        while (dr.Read())
                        {
                            lblname.Text = dr[0].ToString();
                            type1.Text = dr[1].ToString();
                            name = dr[0].ToString();
                        }

                    }
                }
                catch
                {
                }
            }
        }
        protected void addBtn_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                bool flag = false;
                // Without a positive id in the query string, nothing is written and no message is
                // shown.
                if (Util.GetStringToInt32(Request["id"]) > 0) // 修改
                {
                    flag = true;
                }
                if (flag)
                {
                    string Cmdtext = "update MT_Pro set score=@score where pro_id=" + Util.GetStringToInt32(Request["id"]);
                    SqlParameter[] parameters = {
					   new SqlParameter("@score",          SqlDbType.Int)
					};
                    // Any value that is not above zero is saved as 0.
                    if (Util.GetStringToInt32(type1.Text) > 0)
                    {
                        parameters[0].Value = Util.GetStringToInt32(type1.Text);
                    }
                    else
                    {
                        parameters[0].Value = 0;
                    }
                    // The result is the number of rows updated, so an id that matches no product
                    // gives 0 and the failure message. After a success the form is reloaded to
                    // show the stored score.
                    int result = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, Cmdtext, parameters);
                    if (result > 0)
                    {
                        msg.Text = "修改商品积分成功！";
                        BindData(Request["id"]);
                    }
                    else
                    {
                        msg.Text = "抱歉！修改商品积分失败！";
                    }
                }
            }
        }
    }
}
