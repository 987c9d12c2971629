/*
 * Shows one order to the logged-in user. On first load Page_Load requires the od (cart ID) and on
 * (order number) query values, shows the HTML-encoded order number, and calls BindData. BindData
 * fills productlist with the MT_Order rows for that cart and the cookie's user ID. It fills info
 * with the MT_Cart row only when one of that user's orders points to it, so both lists are limited
 * to the current user. GetPayWayName, GetDeliveryName, GetMoney and GetPath turn row fields into
 * display text.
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
using PRIRONOR.BLL;//Please add references

namespace PRIRONOR.Web.User.Order
{
    public partial class OrderDetail : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Both query values must be present; otherwise nothing is bound and the message
                // stays unchanged.
                if (!string.IsNullOrEmpty(Request["od"]) && !string.IsNullOrEmpty(Request["on"]))
                {
                    msg.Text = "订单号" + Server.HtmlEncode(Request["on"]) + "所购商品信息:";
                    BindData();
                }
            }
        }

        public void BindData()
        {
            #region 订单所购物品信息
            try
            {
                // int.Parse on od throws for non-numeric input. The catch turns that, or any query
                // failure, into the read-failed message.
                productlist.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_Order " +
    " where o_UID=@o_UID and o_CartID=" + int.Parse(Request["od"]), new SqlParameter[] { new SqlParameter("@o_UID", Cookie.getCookie(0, "userid")) });
                productlist.DataBind();
            }
            catch
            {
                msg.Text = "订单信息读取失败，请稍后重试。";
            }

            #endregion
            #region 订单信息
            try
            {
                // The exists subquery is what ties this cart to the current user. Failures here
                // are ignored and leave info unbound.
                info.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from  MT_Cart where cart_ID=" + int.Parse(Request["od"]) +
    " and exists(select 1 from MT_Order where MT_Order.o_CartID=MT_Cart.cart_ID and MT_Order.o_UID=@o_UID)", new SqlParameter[] { new SqlParameter("@o_UID", Cookie.getCookie(0, "userid")) });
                info.DataBind();
            }
            catch
            {
            }

            #endregion
        }

        /// <summary>
        /// 根据id，获取支付方式名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetPayWayName(string id)
        {
            string s = "";
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    // If there is no matching row, ExecuteScalar yields null, which the cast
                    // passes through. A parse or query exception leaves the empty string.
                    s = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  pay_Name " +
                           " from MT_PayOnLine where pay_ID=" + int.Parse(id));
                }
                catch
                {

                }
            }

            return s;
        }

        //运费计算
        public string GetMoney(string _money, string sendType)
        {

            string money_Str = _money;
            try
            {
                decimal _moneyDecimal = new decimal(0);
                _moneyDecimal = System.Convert.ToDecimal(_money);
                // Shipping rule: amounts under 500 are shown with +20 added unless sendType is
                // "1". For example, "320" with sendType "2" becomes "320<font
                // color='black'>+</font>20". "600", or any amount with sendType "1", comes back
                // unchanged, and an amount that cannot be parsed is returned as given.
                if (_moneyDecimal < 500 && sendType != "1")
                {
                    money_Str += "<font color='black'>+</font>20";
                }
            }
            catch
            {
            }

            return money_Str;
        }

        public string GetDeliveryName(string id)
        {
            string s = "";
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    s = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  dname " +
                           " from MT_Delivery where id=" + int.Parse(id));
                }
                catch
                {

                }
            }

            return s;
        }

        /// <summary>
        /// 获取产品地址
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetPath(string id)
        {
            string s = "";
            if (!string.IsNullOrEmpty(id))
            {
                // IDs shorter than four characters always go to ProductInfo.aspx. For example,
                // "000123" gives ProInfo.aspx?id=000123 and "1234" gives ProductInfo.aspx?id=1234.
                if (id.Length>=4)
                {

                //有前面位000 则为--促销产品 否则为  一般产品
                    if (id.Substring(0, 3) == "000")
                    {
                        s = "ProInfo.aspx?id=" + id;
                    }
                    else
                    {
                        s = "ProductInfo.aspx?id=" + id;

                    }
                }
                else
                {
                    s = "ProductInfo.aspx?id=" + id;
                }
               
            }

            return s;
        }

    }
}
