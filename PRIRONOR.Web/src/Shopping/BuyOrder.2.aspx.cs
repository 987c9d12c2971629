/*
 * Order confirmation page shown after checkout: it greets the buyer, looks up the order given by
 * od, and renders payment instructions for the paytype value. The amount from MT_Cart is kept as
 * text in proTotalMoney, converted to a decimal, and passed as v_amount in the payment links. The
 * delivery company and delivery area names come from MT_phydion and MT_Delivery, using the ids in
 * deliveryid and deliid. The payment type is matched by its display name after URL-decoding, and
 * only the names 支付宝, 网银在线 and 财付通 add a payment block.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;
using PRIRONOR.Web.Old_App_Code;
using PRIRONOR.BLL;
using PRIRONOR.Model;

namespace PRIRONOR.Web.Shopping
{
    public partial class BuyOrder : System.Web.UI.Page
    {
        /// <summary>
        /// The default "0" lets the decimal conversion and the amount line still run when no order
        /// row is found.
        /// </summary>
        public string proTotalMoney = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Config record 1 supplies WebName for the guest greeting.
            PRIRONOR.Model.Config cmodel = new PRIRONOR.BLL.Config().GetConfig(1);

            if (string.IsNullOrEmpty(Util.GetCookie("userid")))
            {
                // With no userid cookie, the greeting appears only when un is present. It shows
                // the HTML-encoded un in both the account and password slots, and its first login
                // link returns to this page's URL.
                if (!string.IsNullOrEmpty(Request["un"]))
                {
                    msg.Text = "您好！谢谢您在本站购物，您已成为&nbsp;" + cmodel.WebName + "&nbsp;会员！在此购物将拥有更多优惠，为您节省！<br>您的会员中心<a href='../User/Login.html?url=" + HttpUtility.UrlEncode(Request.RawUrl) + "' target='_blank'>登录</a>帐号(用户名)为&nbsp;<font color='#1069A1'>" + HttpUtility.HtmlEncode(Request["un"]) + "</font>&nbsp;<br>密码为&nbsp;<font color='#1069A1'>" + HttpUtility.HtmlEncode(Request["un"]) + "</font>&nbsp;<br>您可以<a href='../User/Login.html' target='_blank'>登录</a>会员中心修改您的基本资料细信息，查询订单处理情况,修改登录密码(提示：为安全考虑，请修改密码！)";
                }
            }
            else
            {
                msg.Text = "<u>" + Util.GetCookie("username") + "</u>&nbsp;您好！谢谢您在本站购物！";
            }
            if (!string.IsNullOrEmpty(Request["od"]))
            {
                try
                {
                    // od is converted to an integer, and cart_UID must equal the userid cookie, so
                    // an order under another user id returns no row. The columns read are order
                    // number, amount and cart id.
                    using (SqlDataReader dr = SqlHelper.ExecuteReader(System.Data.CommandType.Text, "select top 1 cart_OrderNo,cart_Amount,cart_ID from MT_Cart where cart_ID=" + Util.GetStringToInt32(Request["od"]) + " and cart_UID=@uid", new SqlParameter("@uid", Util.GetStringToInt32(Util.GetCookie("userid")))))
                    {
                        while (dr.Read())
                        {
                            // The order-detail link passes the cart id as od and the order number
                            // as on.
                            ordermsg.Text = "本次购物的订单号为：<font color='red'><b><u><a href='#' style='color:red' onclick=\"location.href='/User/Order/OrderDetail.aspx?od=" + dr[2].ToString() + "&on=" + dr[0].ToString() + "'\">" + dr[0].ToString() + "</a></u></b></font>&nbsp;请记住该订单号！您可以使用该订单号查询此订单的处理情况等！";
                            proTotalMoney = dr[1].ToString();
                        }
                    }
                }
                catch
                {
                }
            }

            decimal decMoney = new decimal(0);
            try
            {
                // A numeric amount such as "128.50" gives 128.50 and appends the amount line. A
                // non-numeric one throws, leaving decMoney at 0 and the line unwritten.
                decMoney = Convert.ToDecimal(proTotalMoney);
                ordermsg.Text += "<br><br>※<Font color='#000000'>本次购物金额：<font color='red'>" + proTotalMoney + "</font>元(商品)</font>&nbsp;&nbsp;";
            }
            catch { }
            if (!string.IsNullOrEmpty(Request["paytype"]))
            {
                string paytype = "";
                // paytype arrives URL-encoded and is decoded before matching. An unrecognised name
                // gets the 支付宝支付 label, but the later exact comparisons add no payment table for
                // it.
                switch (Server.UrlDecode(Request["paytype"]))
                {
                    case "支付宝":
                        paytype = "支付宝支付";
                        break;
                    case "财付通":
                        paytype = "财付通";
                        break;
                    case "网银在线":
                        paytype = "网银在线";
                        break;
                    default:
                        paytype = "支付宝支付";
                        break;
                }
                // The value is fixed at "EXPRESS" and is sent as proPost on the 支付宝 links.
                string delivery = "EXPRESS";
                string deliveryname = string.Empty;
                if (!string.IsNullOrEmpty(Request["deliveryid"]))
                {
                    // deliveryid is converted to an integer. If several rows matched, the loop
                    // would keep the last name; with none, the label stays empty.
                    using (SqlDataReader dr = SqlHelper.ExecuteReader("select phyname,id,phydes from MT_phydion where id=" + Util.GetStringToInt32(Request["deliveryid"])))
                    {
                        while (dr.Read())
                        {
                            deliveryname = dr[0].ToString();
                        }
                    }
                }
                string deluv = string.Empty;
                if (!string.IsNullOrEmpty(Request["deliid"]))
                {
                    // The same lookup pattern, applied to the delivery area chosen by deliid.
                    using (SqlDataReader dr = SqlHelper.ExecuteReader("select dname,id,ddes from MT_Delivery where id=" + Util.GetStringToInt32(Request["deliid"])))
                    {
                        while (dr.Read())
                        {
                            deluv = dr[0].ToString();
                        }
                    }
                }
                StringBuilder tempstr = new StringBuilder();
                tempstr.Append("您本次购物选择的支付方式&nbsp;/&nbsp;：<font color='red'><u>" + paytype + "</u></font>&nbsp;/&nbsp;配送公司为:<font color='red'><u>" + deliveryname + "</u></font>&nbsp;&nbsp;配送方式为：<font color='red'><u>" + deluv + "</u></font>&nbsp;/&nbsp;支付的相关信息如下");
                // The 支付宝 block is appended only when MT_PayOnLine holds a row with that name. top
                // 1 limits it to one block.
                if (Server.UrlDecode(Request["paytype"]) == "支付宝")
                {
                    try
                    {
                        using (SqlDataReader dr = SqlHelper.ExecuteReader("select top 1 * from MT_PayOnLine where pay_Name='支付宝' "))
                        {
                            while (dr.Read())
                            {
                                // Both the button and the bank logos link to StandardPay with od
                                // as proName. This link carries no amount.
                                tempstr.Append("<table border='0' cellpadding='0' cellspacing='0' align='center' width='99%'><tr><td colspan='2' height='40'></td></tr><tr><td colspan='2' height='40' align='center'>您选择的支付方式为<font color='#1D6CB9'><u>支付宝支付</u></font>，请继续进行下一步操作：</td></tr><tr><td height='50' align='right' width='50%'>请点击按钮进入支付宝支付→&nbsp;&nbsp;&nbsp;</td><td><a href=../Alipays/StandardPay.aspx?proName=" + HttpUtility.UrlEncode(Request["od"]) + "&proPost=" + delivery + "><img src=\"../images/Alipay1.gif\" border=0></a></td></tr><tr><td colspan='2' style='padding-top:40px' align='left'><a href=../Alipays/StandardPay.aspx?proName=" + HttpUtility.UrlEncode(Request["od"]) + "&proPost=" + delivery + "><img src=\"../images/bankpic/chinabank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/gsbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/jsbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/nybank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/zsbank.gif\" border=0><br><img src=\"../images/bankpic/yzbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/zxbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/jtbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/xybank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/sfbank.gif\" border=0><br><img src=\"../images/bankpic/hxbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/gdbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/pdfzbank.gif\" border=0>&nbsp;<img src=\"../images/bankpic/gfbank.gif\" border=0></a></td></tr></table>");
                            }
                        }
                    }
                    catch { }
                }
                if (Server.UrlDecode(Request["paytype"]) == "网银在线")
                {
                    // decMoney is 0 when the order lookup or the conversion failed, so the link
                    // then carries v_amount=0.
                    tempstr.Append("<table border='0' cellpadding='0' cellspacing='0' align='center' width='99%'><tr><td colspan='2' height='40'></td></tr><tr><td colspan='2' height='40' align='center'>您选择的支付方式为<font color='#1D6CB9'><u>网银在线</u></font>，请继续进行下一步操作：</td></tr><tr><td height='50' align='right' width='50%'>请点击按钮进入网银在线支付→</td><td align='left'><a href=../99bill/send.aspx?v_amount=" + decMoney + "&v_oid=" + HttpUtility.UrlEncode(Request["od"]) + " target='_blank'><img src='../images/bank.JPG'  border=0></a></td></tr></table>");
                }
                if (Server.UrlDecode(Request["paytype"]) == "财付通")
                {
                    tempstr.Append("<table border='0' cellpadding='0' cellspacing='0' align='center' width='99%'><tr><td colspan='2' height='40'></td></tr><tr><td colspan='2' height='40' align='center'>您选择的支付方式为<font color='#1D6CB9'><u>财付通</u></font>，请继续进行下一步操作：</td></tr><tr><td height='50' align='right' width='50%'>请点击按钮进入财付通支付→&nbsp;&nbsp;&nbsp;</td><td align='left'><a href=../tenpay/md5_pay.aspx?v_amount=" + decMoney + "&v_oid=" + HttpUtility.UrlEncode(Request["od"]) + " target='_blank'><img src='../images/caifutong.jpg'  border=0></a></td></tr></table>");
                }
                // paymsg is assigned only inside the paytype branch. Without paytype, it keeps
                // whatever text the page markup gives it.
                paymsg.Text = tempstr.ToString();
            }
        }
    }
}
