/*
 * Order confirmation page that greets the buyer, shows the order number and amount for the order
 * id in od, and builds payment instructions for a numeric paytype code from 1 to 6. Cookies are
 * read through Cookie.getCookie, and the site name comes from Application["webName"]. Codes 1, 2,
 * 3 and 6 each append an HTML block with a payment link carrying the order id; codes 1, 2 and 6
 * also carry the amount. Codes 4 and 5 append paycontent from MT_Config instead. deliveryid sets
 * both a delivery label and the PostType passed to the 支付宝 link.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.Web.controls;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using PRIRONOR.BLL;
namespace PRIRONOR.Web.Shopping
{
    public partial class BuyOrder : Page
    {
        
        /// <summary>
        /// The default "0" keeps the amount conversion working when the order lookup finds nothing
        /// or fails.
        /// </summary>
        public string proTotalMoney = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Cookie.getCookie(0, "userid")))
            { 
                if (!string.IsNullOrEmpty(Request["un"]))
                {
                    // For a guest with un, the greeting needs Application["webName"] to be set,
                    // since calling ToString on a missing entry throws. The HTML-encoded un fills
                    // both the account and password slots.
                    msg.Text = "您好！谢谢您在本站购物，您已成为&nbsp;" + Application["webName"].ToString() + "&nbsp;会员！在此购物将拥有更多优惠，为您节省！<br>您的会员中心<a href='../User/Login.aspx' target='_blank'>登录</a>帐号(用户名)为&nbsp;<font color='#1069A1'>" + HttpUtility.HtmlEncode(Request["un"]) + "</font>&nbsp;<br>密码为&nbsp;<font color='#1069A1'>" + HttpUtility.HtmlEncode(Request["un"]) + "</font>&nbsp;<br>您可以<a href='../User/Login.aspx' target='_blank'>登录</a>会员中心修改您的基本资料细信息，查询订单处理情况,修改登录密码(提示：为安全考虑，请修改密码！)";
                }
            }
            else
            {
                msg.Text = "<u>"+Cookie.getCookie(0,"username")+"</u>&nbsp;您好！谢谢您在本站购物！";
            }
            if (!string.IsNullOrEmpty(Request["od"]))
            {
                try
                { 
                    // int.Parse throws on a non-numeric od such as "12a". The catch then leaves
                    // ordermsg empty and the amount at "0". cart_UID must match the userid cookie,
                    // passed as a parameter.
                    SqlDataReader dr=   SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 cart_OrderNo,cart_Amount from MT_Cart where cart_ID=" + int.Parse(Request["od"]) + " and cart_UID=@uid", new SqlParameter("@uid", PRIRONOR.TemplateAction.Util.GetStringToInt32(Cookie.getCookie(0, "userid"))));
                    while (dr.Read())
                    {
                        ordermsg.Text = "本次购物的订单号为：<font color='red'><b><u>" + dr[0].ToString() + "</u></b></font>&nbsp;请记住该订单号！您可以使用该订单号查询此订单的处理情况等！";
                        proTotalMoney = dr[1].ToString();
                    }
                    dr.Close();
                }
                catch { }
 
            }
            decimal proMoneys = 0;
            try
            {
                // "128.50" becomes 128.50 and adds the amount line. Text that cannot be converted
                // leaves proMoneys at 0 and skips the line.
                proMoneys =Convert.ToDecimal(proTotalMoney);
                ordermsg.Text = ordermsg.Text + "<br><br>※<Font color='#000000'>本次购物金额：<font color='red'>" + proTotalMoney + "</font>元(商品)</font>&nbsp;&nbsp;";
            }
            catch { }
         
            if (!string.IsNullOrEmpty(Request["paytype"]))
            {
                string payType = "";
                // Codes 1 to 6 map to labels. Any other code gets the 银行汇款 label, but since the
                // blocks below test exact codes, it adds no payment details.
                switch (Request["paytype"])
                {
                    case "1": 
                        payType = "易宝支付";
                        break; 
                    case "2":
                        payType = "99快钱";
                        break;
                    case "3":
                        payType = "支付宝支付";
                        break;
                    case "4":
                        payType = "银行汇款";
                        break;
                    case "5":
                        payType = "货到付款";
                        break;
                    case "6":
                        payType = "财付通";
                        break;
                    default :
                        payType = "银行汇款";
                     break; 

                }
                string deliveryMethod = "";
                // PostType starts as EXPRESS. Code "4" and the default case switch it to EMS: "3"
                // keeps EXPRESS, while "9" shows 普通快递 but sends EMS. Without deliveryid, the label
                // stays empty and EXPRESS is used.
                string PostType = "EXPRESS";  //支付宝专用参数!
                if (!string.IsNullOrEmpty(Request["deliveryid"]))
                {
                    switch (Request["deliveryid"])
                    {
                        case "1":
                            deliveryMethod = "上门取货"; 
                            break;
                        case "2":
                            deliveryMethod = "送货上门";
                            break;
                        case "3":
                            deliveryMethod = "普通快递";
                            PostType = "EXPRESS";
                            break;
                        case "4":
                            deliveryMethod = "EMS特快专递";
                            PostType = "EMS";
                            break;
                        default:
                            deliveryMethod = "普通快递";
                            PostType = "EMS";
                            break; 
                    }
                }
                StringBuilder sb = new StringBuilder();
                sb.Append("您本次购物选择的支付方式&nbsp;/&nbsp;配送方式为：<font color='red'><u>" + payType + "</u></font>&nbsp;/&nbsp;<font color='red'><u>" + deliveryMethod + "</u></font>&nbsp;&nbsp;支付的相关信息如下");
                // Codes 4 and 5 append the site's paycontent text from MT_Config. If the query or
                // the string cast fails, that part is left out.
                if (Request["paytype"] == "4" || Request["paytype"] == "5")
                {
                    try
                    {
                        sb.Append((string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select paycontent from MT_Config", null));
                    }
                    catch { }
                }
                
                if (Request["paytype"] == "3")
                {
                    try {
                        // The 支付宝 block appears once for each row with pay_ID 3. No such row means
                        // no block.
                        SqlDataReader dr= SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_PayOnLine where pay_ID=3", null);
                    while(dr.Read())
                    {
                        // Both the button and the bank logos link to StandardPay with the
                        // URL-encoded od as proName and PostType as proPost. The amount is not
                        // sent here.
                        sb.Append(
                         "<table border='0' cellpadding='0' cellspacing='0' align='center' width='99%'>"+
                       "<tr><td colspan='2' height='40'></td></tr>"+
                       "<tr><td colspan='2' height='40' align='center'>您选择的支付方式为<font color='#1D6CB9'><u>支付宝支付</u></font>，请继续进行下一步操作：</td></tr>"+
                       "<tr><td height='50' align='right' width='50%'>请点击按钮进入支付宝支付→&nbsp;&nbsp;&nbsp;</td>"+
                       "<td><a href=../Alipays/StandardPay.aspx?proName=" + HttpUtility.UrlEncode(Request["od"]) + "&proPost=" + PostType + "><img src=\"../images/Alipay1.gif\" border=0></a></td></tr>"+
                       "<tr><td colspan='2' style='padding-top:40px' align='left'><a href=../Alipays/StandardPay.aspx?proName=" + HttpUtility.UrlEncode(Request["od"]) + "&proPost=" + PostType + "><img src=\"../images/bankpic/chinabank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/gsbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/jsbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/nybank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/zsbank.gif\" border=0><br>"+
                       "<img src=\"../images/bankpic/yzbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/zxbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/jtbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/xybank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/sfbank.gif\" border=0><br><img src=\"../images/bankpic/hxbank.gif\" border=0>&nbsp;"+
                       "<img src=\"../images/bankpic/gdbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/pdfzbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/gfbank.gif\" border=0></a></td></tr></table>");
                    }
                    dr.Close();
                    }catch{}
                }
                if (Request["paytype"] == "1")
                { 
                    // Code 1 links to ../chinabank/Send.aspx with proMoneys as v_amount and od as
                    // v_oid. proMoneys is 0 if the amount could not be read.
                    sb.Append(
                     "<table border='0' cellpadding='0' cellspacing='0' align='center' width='99%'>"+
                   "<tr><td colspan='2' height='40'></td></tr>"+
                   "<tr><td colspan='2' height='40' align='center'>您选择的支付方式为<font color='#1D6CB9'><u>易宝支付</u></font>，请继续进行下一步操作：</td></tr>"+
                   "<tr><td height='50' align='right' width='50%'>请点击按钮进入易宝支付→&nbsp;&nbsp;&nbsp;</td>"+
                   "<td align='left'><a href=../chinabank/Send.aspx?v_amount=" + proMoneys + "&v_oid=" + HttpUtility.UrlEncode(Request["od"]) + "><img src='../images/12060.gif'  border=0></a></td></tr></table>");
                }
                if (Request["paytype"] == "2")
                {

                    // Code 2 uses the same amount and order parameters, but links to
                    // ../99bill/send.aspx.
                    sb.Append(
                     "<table border='0' cellpadding='0' cellspacing='0' align='center' width='99%'>" +
                   "<tr><td colspan='2' height='40'></td></tr>" +
                   "<tr><td colspan='2' height='40' align='center'>您选择的支付方式为<font color='#1D6CB9'><u>99快钱</u></font>，请继续进行下一步操作：</td></tr>" +
                   "<tr><td height='50' align='right' width='50%'>请点击按钮进入99快钱支付→&nbsp;&nbsp;&nbsp;</td>" +
                   "<td align='left'><a href=../99bill/send.aspx?v_amount=" + proMoneys + "&v_oid=" + HttpUtility.UrlEncode(Request["od"]) + "><img src='../images/99bll.gif'  border=0></a></td></tr></table>");
                }
                if (Request["paytype"] == "6")
                {
                    // Code 6 links to ../tenpay/md5_pay.aspx with the same parameters and opens it
                    // in a new window.
                    sb.Append("<table border='0' cellpadding='0' cellspacing='0' align='center' width='99%'><tr><td colspan='2' height='40'></td></tr><tr><td colspan='2' height='40' align='center'>您选择的支付方式为<font color='#1D6CB9'><u>财付通</u></font>，请继续进行下一步操作：</td></tr><tr><td height='50' align='right' width='50%'>请点击按钮进入财付通支付→&nbsp;&nbsp;&nbsp;</td><td align='left'><a href=../tenpay/md5_pay.aspx?v_amount=" + proMoneys + "&v_oid=" + HttpUtility.UrlEncode(Request["od"]) + " target='_blank'><img src='../images/caifutong.jpg'  border=0></a></td></tr></table>");
                }
                // paymsg is set only when paytype is present; otherwise the label keeps its markup
                // default.
                paymsg.Text = sb.ToString(); 
            }



        }
    }
}
