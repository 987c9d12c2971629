/*
 * Edits or adds one MT_prokey row, which holds a keyword (prokey) and a whole number (Number). The
 * id request value chooses the mode. When it parses to a positive number, the first load fills the
 * two text boxes from that row and the button updates it. Otherwise the button inserts a new row.
 * Both paths send the same two parameters, then show a message and rebind.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;

namespace PRIRONOR.Web.admin.Score
{
    public class prokeyseach : PRIRONOR.Web.admin.PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox vipprice;
        protected TextBox price;
        protected Button modiBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(vipprice);
                // Passes the pattern "[^0-9]", which matches any non-digit character, for the
                // price box's blur handling.
                Util.TextBoxOnblurClear(price, "[^0-9]");
                BindData();

            }

        }
        public void BindData()
        {
            // Request["id"] searches the query string, form, cookies and server variables in turn.
            // An id that is not positive skips loading and leaves the boxes empty.
            int id = Util.GetStringToInt32(Request["id"]);
            if (id > 0)
            {
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select prokey,Number from MT_prokey where id=" + id))
                {
                    // If several rows were read, the last one would fill the boxes.
                    while (dr.Read())
                    {
                        vipprice.Text = dr[0].ToString();
                        price.Text = dr[1].ToString();
                    }
                }
            }
        }
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            string vipkeys = string.Empty;
            int pricenum = 0;
            try
            {
                vipkeys = Util.ClearUnSafeString(vipprice.Text);
            }
            catch
            {
            }
            try
            {
                // If the conversion throws, pricenum stays 0 and the row is still saved.
                pricenum = Util.GetStringToInt32(price.Text);
            }
            catch
            {
            }
            int id = Util.GetStringToInt32(Request["id"]);
            // Both values are sent as typed parameters. @prokey is declared NVarChar with a size
            // of 10, so longer text is cut to 10 characters when sent.
            SqlParameter[] parms = {
                                    new SqlParameter("@prokey",SqlDbType.NVarChar,10) 
		                            ,new SqlParameter("@Number",SqlDbType.Int)	                                      
                                   };
            parms[0].Value = vipkeys;
            parms[1].Value = pricenum;
            if (id > 0)
            {
                int ResultsCount = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_prokey set prokey=@prokey,Number=@Number where id=" + id, parms);
                // The test accepts any count from 0 up. An update that matches no row, returning
                // 0, is still reported as a success.
                if (ResultsCount > -1)
                {
                    msg.Text = "温馨提示：修改成功！<a href='prokeylist.aspx'>返回热门搜索管理</a>";
                    // Rereads the row, so the boxes show the stored values, including any
                    // truncated keyword.
                    BindData();
                }
                else
                {
                    msg.Text = "温馨提示：抱歉！修改失败！";
                }
            }
            else
            {
                int Count = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "insert into MT_prokey (prokey,Number)"
                       + "values(@prokey,@Number) ", parms);
                if (Count > -1)
                {
                    msg.Text = "温馨提示：添加成功！<a href='prokeylist.aspx'>返回热门搜索管理</a>";
                    // In the insert path the id is still not positive, so BindData loads nothing
                    // and the boxes keep the typed text.
                    BindData();
                }
                else
                {
                    msg.Text = "温馨提示：抱歉！添加失败！";
                }
            }
        }
    }
}
