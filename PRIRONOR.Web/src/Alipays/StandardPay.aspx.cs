/*
 * Builds an Alipay payment request for one of the current user's cart orders and redirects the
 * browser to it. It reads the amount and order number for the cart ID in "proName", restricted to
 * the user ID from the "userid" cookie. It loads the seller account from the MT_PayOnLine row
 * whose pay_ID is 3. AliPay.CreatUrl then builds the gateway URL from all the fields. If no
 * matching order is found, the page ends without redirecting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gateway;
using System.Data.SqlClient;

namespace PRIRONOR.Web.Alipays
{
    public class StandardPay : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Despite the key name, "proName" carries a cart ID. int.Parse in the query throws
            // when it is missing or not numeric.
            string cart_ID = Request["proName"];
            string body = "orderno:";      //交易描述

            string outs_trade_no = "";
            // Overwritten by the order's amount. When no row matches, the method returns before
            // this default is used.
            string total_fee = "1";
            bool orderFound = false;
            // The cart ID is parsed to an int before it is concatenated, so only a number reaches
            // the SQL text. The user ID is bound as @uid.
            string _sql = "select cart_Amount,cart_OrderNo from MT_Cart where cart_ID='" + int.Parse(cart_ID) + "' and cart_UID=@uid";
            SqlDataReader reader = DBUtility.SqlHelper.ExecuteReader(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, _sql, new SqlParameter("@uid", TemplateAction.Util.GetStringToInt32(TemplateAction.Util.GetCookie("userid"))));
            // If several rows match, the last row read supplies the amount and order number.
            while (reader.Read())//读取订单金额和订单号
            {
                total_fee = reader["cart_Amount"].ToString();
                outs_trade_no = reader["cart_OrderNo"].ToString();
                orderFound = true;
            }
            reader.Close();
            if (!orderFound)
            {
                return;
            }
            // When the order has no number, one is made from the current time in the
            // culture-dependent "g" pattern. Dashes, colons and spaces are removed, but any other
            // separators stay.
            if (string.IsNullOrEmpty(outs_trade_no))
            {
                DateTime dtNow = new DateTime();
                dtNow = DateTime.Now;
                outs_trade_no = dtNow.ToString("g");
                outs_trade_no = outs_trade_no.Replace("-", "");
                outs_trade_no = outs_trade_no.Replace(":", "");
                outs_trade_no = outs_trade_no.Replace(" ", "");
            }
            string _Trade_ID = outs_trade_no;
            // Rows[0] throws when no row with pay_ID 3 exists. This row supplies the partner ID,
            // the seller email and the account name.
            DataRow pay = DBUtility.SqlHelper.ExecuteDataTable("select * from MT_PayOnLine where pay_ID=3").Rows[0];//支付宝的账户信息

            string _gateway = "https://www.alipay.com/cooperate/gateway.do?";//支付网关
            string _service = "trade_create_by_buyer";//交易类型
            string _partner = pay["pay_PrentID"].ToString();//合作者ID
            string _sign_type = "MD5";//签名方式
            // The body and the subject both hold the "orderno:" prefix followed by the trade
            // number.
            string _body = body + outs_trade_no;//交易描述
            string _subject = body + outs_trade_no; //交易名称
            string _extra_common_param = "1";//公用返回参数(非安全)
            string _total_fee = total_fee;//总金额￥
            string _quantity = "1";//商品数量(非安全)
            string _show_url = "www.alipay.com";//商品地址(非安全)
            string _seller_email = pay["pay_Email"].ToString();//卖家支付宝账户
            string _seller_account_name = pay["pay_ZhangHao"].ToString();//卖家支付宝账户名(非安全)
            // Application["webUrl"] must be set, or ToString throws. It is the base for both the
            // return page and the notify page.
            string _return_url = Application["webUrl"].ToString() + "/Alipays/Alipay_Return.aspx";//返回处理地址(用于系统完成后的自动跳转处理)
            string _notify_url = Application["webUrl"].ToString() + "/Alipays/Alipay_Notify.aspx";//通知处理地址
            string _input_charset = "gb2312";//字符集
            string _method = "POST";//返回处理地址和支付处理地址的传输方式(非安全)
            string _buyer_email = "0";//(非安全)
            string _payment_type = "BUYER_PAY";//(非安全)
            string _logistics_type = "EXPRESS";//物流类型(非安全)
            string _logistics_fee = "0";//物流费用(非安全)
            string _logistics_payment = "BUYER_PAY";//物流费用(非安全)
            AliPay a = new AliPay();
            string url = a.CreatUrl(_gateway, _service, _partner, _sign_type, _Trade_ID, _body, _subject, _extra_common_param
                , _total_fee, _show_url, _seller_email, _seller_account_name, _return_url, _input_charset, _notify_url,
                _method, _buyer_email, _payment_type, _logistics_type, _logistics_fee,
                _logistics_payment, _quantity);

            // Redirect ends the current response, so nothing after it runs.
            Response.Redirect(url);

        }
    }
}
