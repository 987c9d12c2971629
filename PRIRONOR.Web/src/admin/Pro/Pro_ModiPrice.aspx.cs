/*
 * Admin page that edits a product's member price and normal price. The product id comes from the
 * request's "id" value. On first load the two stored prices are read into the text boxes. The
 * button handler parses both boxes as decimals, updates that MT_Pro row with parameters, and
 * reloads the boxes after a successful update. Both paths pass the id through int.Parse, so a
 * non-numeric id throws.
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
using PRIRONOR.DBUtility;
using PRIRONOR.Web;
using PRIRONOR.Model;
using PRIRONOR.BLL;

namespace PRIRONOR.Web.admin.Pro
{
    public class Pro_ModiPrice : PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox vipprice;
        protected TextBox price;
        protected Button modiBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Whitespace typed into either price box is removed in the browser on blur, so "12
                // .5" becomes "12.5" before it is posted.
                WebUtility.WebControlOnblur(vipprice);
                WebUtility.WebControlOnblur(price);
                BindData(Request["id"]);
            }
        }

        //根据ID得到产品数据
        public void BindData(string id)
        {
            // With no id the boxes are left empty.
            if (!string.IsNullOrEmpty(id))
            {
                SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,"select pro_vipprice,pro_price from MT_Pro where pro_id="+int.Parse(id));
                // If several rows came back, the last one's values would remain in the boxes.
                while (dr.Read())
                {
                    vipprice.Text = dr["pro_vipprice"].ToString();
                    price.Text = dr["pro_price"].ToString();
                }
                dr.Close();
            }
        }


        //修改价格
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            // Each box is parsed in its own try, so a bad value in either one stops with the same
            // message and nothing is written.
            decimal i1 = new decimal(0);
            decimal i2 = new decimal(0);
            try
            {
                i1 = Convert.ToDecimal(vipprice.Text);
            }
            catch { msg.Text = "温馨提示：抱歉！修改失败！"; return; }
            try
            {
                i2 = Convert.ToDecimal(price.Text);
            }
            catch { msg.Text = "温馨提示：抱歉！修改失败！"; return; }
            SqlParameter[] parameters = {					
									        new SqlParameter("@pro_vipprice", SqlDbType.Decimal),
                                            new SqlParameter("@pro_price", SqlDbType.Decimal)};
            parameters[0].Value = i1;
            parameters[1].Value = i2;

            // The return value counts updated rows, so 0 means no product has that id.
            int ret = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,"update MT_Pro  set pro_vipprice=@pro_vipprice,pro_price=@pro_price   where pro_id="+int.Parse(Request["id"]),parameters);
            if (ret > 0)
            {
                msg.Text = "温馨提示：修改成功！";
                // Rebinding shows the prices as the database now returns them rather than as they
                // were typed.
                BindData(Request["id"]);
            }
            else
            {
                msg.Text = "温馨提示：抱歉！修改失败！";
            }
        }
    }
}
