/*
 * Shows the orders and cart details of one cart, chosen by the cartid request value, and lets an
 * admin save a remark (admindes) on the cart. Two query actions work on a single order: deal sets
 * o_IsDeal and del removes the row, and each is followed by a redirect. The public helpers turn
 * stored ids and codes into display text: the payment method name, the delivery company with a
 * tracking link, and the shipping status.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction; 
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Order
{
    public partial class OrderDetail : PageBase
    {
        protected void Page_Load(object sender, EventArgs e) 
        {
          if (!IsPostBack)
            {
                // Binding only happens for a non-empty cartid. It runs before the action checks,
                // which then redirect away.
                if (!string.IsNullOrEmpty(Request["cartid"]))
                {
                    BindData();
                    BindDataPZ();
                }

                if (Request["action"]=="deal" && !string.IsNullOrEmpty(Request["oid"])&& !string.IsNullOrEmpty(Request["deal"]) )
                {
                    try {
                       // deal and oid pass through Util.GetStringToInt32 and are joined into the
                       // update. A failed update is ignored and the redirect still happens.
                       SqlHelper.ExecuteNonQuery("update MT_Order set o_IsDeal="+Util.GetStringToInt32(Request["deal"])+" where o_ID="+Util.GetStringToInt32(Request["oid"]));
                    }
                    catch { }
                     // Returns to the referring page, or to this page with the same cartid when no
                     // referrer is sent.
                     Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path + "?cartid=" + Request["cartid"]); 
                }

                if (Request["action"] == "del" && !string.IsNullOrEmpty(Request["oid"]))
                {
                    // Not inside a try, so a database error here propagates and the redirect below
                    // does not run.
                    SqlHelper.ExecuteNonQuery( "delete from  MT_Order where o_ID="+ Util.GetStringToInt32 (Request["oid"]));
                    Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path + "?cartid=" + Request["cartid"]); 
                }
            }   
        }


        //绑定邮寄地址信息 
        public void  BindData()
        {
            try {

                // The three queries share one try, so a failure stops the later bindings. When no
                // cart row matches, ExecuteScalar returns null and msg.Text is set to null.
                productlist.DataSource = SqlHelper.ExecuteDataSet("select * from MT_Order  where o_CartID="+Util.GetStringToInt32(Request["cartid"]));
                productlist.DataBind();
                msg.Text =  (string)SqlHelper.ExecuteScalar("select cart_OrderNo from MT_Cart where cart_ID="+Util.GetStringToInt32(Request["cartid"]));

                info.DataSource =  SqlHelper.ExecuteDataSet("select * from  MT_Cart where cart_ID="+Util.GetStringToInt32( Request["cartid"]));
                info.DataBind();
  
            }catch{}
        }

        public void BindDataPZ()
        {
            try
            {
                // An admindes of SQL NULL comes back as DBNull, so the string cast throws and the
                // catch leaves pz unchanged.
                pz.Text = (string)SqlHelper.ExecuteScalar("select admindes from MT_Cart where cart_ID=" + Util.GetStringToInt32(Request["cartid"])); 
            }
            catch { }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
                      SqlParameter conpy = new SqlParameter("@con", SqlDbType.Text);
                      conpy.Value = pz.Text;
                           // fg is the affected row count, so fg > -1 also holds for 0. A cart id
                           // that matches no row still shows the success text.
                           int fg = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Cart set admindes=@con where cart_ID=" + Util.GetStringToInt32(Request["cartid"]), new SqlParameter[] { conpy });
                           if (fg > -1)
                           {
                               msgpz.Text = "订单批注提交成功！";
                           }
                           else
                           {
                               msgpz.Text = "订单批注提交失败！";
                           }
        }

        public string GetPayWayName(string id)
        {
            string str = "";
            if (!string.IsNullOrEmpty(id))
            {
                   try
                   {
                       // An empty id returns "" without a query, and a failed lookup also leaves
                       // "".
                       str = (string)SqlHelper.ExecuteScalar("select  pay_Name  from MT_PayOnLine where pay_ID=" + Util.GetStringToInt32(id));
                   }
                   catch { }
            }
            return str;
        }

        //获取物流公司名称
        public string GetDeliveryName(string id,string fa,string o_phy,string o_back)
        {
            string str = "";
            if (!string.IsNullOrEmpty(id))
            {
                try {
                    str = (string)SqlHelper.ExecuteScalar("select  dname  from MT_Delivery where id=" + Util.GetStringToInt32(id));
                    if (Util.GetStringToInt32(fa) > 0)
                    {
                        using (SqlDataReader sr = SqlHelper.ExecuteReader("select phyname,phyUrl from MT_phydion where id=" + Util.GetStringToInt32(o_phy)))
                        {
                            while (sr.Read())
                            {
                                str = str + "  <a style='color:red;' target='_blank' href='http://" + sr[1].ToString() + "'>" + sr[0].ToString() + "</a>";
                            }
                        }
                        str = str + "  发货单号:" + o_back;
                    }
                  }catch{}
            }
            return str;
        }


       public string getorder(string id)
        {
           string ad="";
           // Maps 0, 1 and 2 to shipping status text. Any other number returns an empty string.
           if (Util.GetStringToInt32(id) ==0)
           {
               ad = "还未发货";
          }
           else  if (Util.GetStringToInt32(id) ==1)
           {
               ad = "已发货，等待客户确认";
           }
           else if(Util.GetStringToInt32(id) ==2)
           {
               ad = "客户已确认收到货";
           }
           return ad;
         
      }

        public string GetMoney(string _money,string sendType)
        {
            string mon = _money; 

            try
            {
                decimal b = new decimal();
                b = Convert.ToDecimal(_money);
            }
            catch { }

            return mon;

        }
    }
}
