/*
 * Checkout page that turns the encrypted cart cookie into an order. On first load it sends the
 * visitor to Cart.aspx if the cart cookie is empty, and prefills buyer fields for a logged-in user
 * from MT_User and the default escdress address. It also renders the cart table and radio lists
 * for payment method (MT_PayOnLine), delivery company (MT_phydion) and delivery area
 * (MT_Delivery). modiBtn_Click switches from the entry panel to a review panel, optionally loading
 * a saved address chosen in raddess. orderGo_Click then writes one MT_Cart header and one MT_Order
 * row per cart line, and redirects to BuyOrder.aspx with the new ids.
 */
using System;
using System.Web;
using System.Text;
using System.Data;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;
using PRIRONOR.Web.Old_App_Code;

namespace PRIRONOR.Web.Shopping
{
    public partial class CheckBuy : System.Web.UI.Page
    {
        public bool _isOk = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            // This check runs before the IsPostBack test, so any request, including a postback,
            // goes to Cart.aspx when the cart cookie is empty.
            if (string.IsNullOrEmpty(Util.GetCookie("cart")))
            {
                Response.Redirect("Cart.aspx");
            }
            if (!IsPostBack)
            {
                if (string.IsNullOrEmpty(Util.GetCookie("cart")))
                {
                    Response.Redirect("Cart.aspx");
                }
                WebUtility.WebControlOnblur(lname);
                WebUtility.WebControlOnblur(email);

                WebUtility.WebControlOnblur(rname);
                WebUtility.WebControlOnblur(tel);
                WebUtility.WebControlOnblur(addr);
                WebUtility.WebControlOnblur(post);
                // A logged-in user's login name comes from the username cookie and the box is
                // locked. BindDataVip then overwrites it with u_Name when the user row is found.
                if (!string.IsNullOrEmpty(Util.GetCookie("userid")))
                {
                    //不为空
                    if (!string.IsNullOrEmpty(Util.GetCookie("cart")))
                    {
                        lname.Text = Util.GetCookie("username");
                        lname.BorderStyle = BorderStyle.None;
                        lname.Enabled = false;

                        BindDataVip(Util.GetCookie("userid"));
                    }
                    else
                    {
                        Response.Redirect("Cart.aspx");
                    }
                }
                else
                {
                    // Guests get hidcar set to "0" and no save-address button, since btnst_Click
                    // needs a user id anyway.
                    hidcar.Value = "0";

                    btnst.Visible = false;
                }
                // The cart table and the three option lists are built on every first load, for
                // guests and members alike.
                buyInfo.Text = BindDataCart();
                paytype.Text = BindDataPayType();
                delivery.Text = BindDataDelivery();
                lblpaypn.Text = BindDataDel();
            }
        }

        /// <summary>
        /// 获得收货地址
        /// </summary>
        /// <returns></returns>
        public string getred()
        {
            // Builds one radio per saved address of the cookie user, with ids Rad1, Rad2 and so
            // on. The address whose flag is 1 is pre-checked, and the radio value is the escdress
            // id that modiBtn_Click reads from raddess.
            StringBuilder sb = new StringBuilder();
            int red = 0;

            if (Util.GetStringToInt32(Util.GetCookie("userid")) > 0)
            {
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select id,uphont,flag,uname,uades from escdress where uid=" + Util.GetStringToInt32(Util.GetCookie("userid"))))
                {
                    while (dr.Read())
                    {
                        red++;
                        // Columns are id, uphont, flag, uname, uades. The phone number is
                        // shortened with GetSomeString to 30.
                        if (Util.GetStringToInt32(dr[2].ToString()) == 1)
                        {
                            sb.Append("<input onclick=\"getclose()\" checked=\"checked\"  id=\"Rad" + red + "\" name=\"raddess\" value='" + dr[0].ToString() + "' type=\"radio\" /> 收货人：" + dr[3].ToString() + "&nbsp;&nbsp;地址：<span>" + dr[4].ToString() + "&nbsp;&nbsp;电话：" + Util.GetSomeString(dr[1].ToString(), 30) + "</span><br/>");
                        }
                        else
                        {
                            sb.Append("<input onclick=\"getclose()\"  id=\"Rad" + red + "\" name=\"raddess\" type=\"radio\" value=\"" + dr[0].ToString() + "\"/> 收货人：" + dr[3].ToString() + "&nbsp;&nbsp;地址：<span>" + dr[4].ToString() + "&nbsp;&nbsp;电话：" + Util.GetSomeString(dr[1].ToString(), 30) + "</span><br/>");
                        }
                       
                    }
                }
            }
            // red stays 0 when the user has no addresses or no valid id, and hidcar is then set to
            // "0".
            if (red == 0)
            {
                hidcar.Value = "0";
            }

            return sb.ToString();
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        /// <returns></returns>
        public string BindDataPayType()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // Only open methods (pay_IsOpen=1) are listed. The radio value is the method name
                // (pay_Name), which orderGo_Click later turns back into pay_ID.
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select pay_ID,pay_Name,pay_MiaoShu from MT_PayOnLine where pay_IsOpen=1"))
                {
                    int nn = 0;
                    while (dr.Read())
                    {
                        sb.Append("<table border='0' cellpadding='0' cellspacing='0' align='center' width='100%' bgcolor='white' style='border:solid 1px #C5C5C5'>");
                        sb.Append("<tr><td height='5'></td></tr>");
                        sb.Append("<tr><td style='padding:2px 2px 2px 5px; color:#FF5A00;font-weight:bold'><input type='radio' name='payid' value='" + dr[1].ToString() + "'");
                        // Only the first row (nn 0) gets checked, so some option is preselected
                        // whenever at least one row exists.
                        if (nn == 0)
                        {
                            sb.Append("checked");
                        }
                        sb.Append(">&nbsp;" + dr[1].ToString() + "</td></tr>");
                        sb.Append("<tr><td style='padding:2px 2px 2px 15px'>" + dr[2].ToString() + "</td></tr>");
                        sb.Append("</table><br>");
                        nn++;
                    }
                }
            }
            catch { }
            return sb.ToString();
        }

        /// <summary>
        /// 配送方式
        /// </summary>
        /// <returns></returns>
        public string BindDataDelivery()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The radio group deliveryid carries the MT_phydion id and shows phyname with
                // phydes beneath. orderGo_Click passes this id on unchanged.
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select phyname,id,phydes from MT_phydion "))
                {
                    int nn = 0;
                    while (dr.Read())
                    {
                        sb.Append("<table border='0' cellpadding='0' cellspacing='0' align='center' width='100%' bgcolor='white' style='border:solid 1px #C5C5C5'>");
                        sb.Append("<tr><td height='5'></td></tr>");
                        sb.Append("<tr><td style='padding:2px 2px 2px 5px; color:#FF5A00;font-weight:bold'><input type='radio' name='deliveryid' value='" + dr[1].ToString() + "'");
                        if (nn == 0)
                        {
                            sb.Append("checked");
                        }
                        sb.Append(">&nbsp;" + dr[0].ToString() + "</td></tr>");
                        sb.Append("<tr><td style='padding:2px 2px 2px 15px'>" + dr[2].ToString() + "</td></tr>");
                        sb.Append("</table><br>");
                        nn++;
                    }
                }
            }
            catch { }
            return sb.ToString();
        }





        /// <summary>
        /// 配送地区
        /// </summary>
        /// <returns></returns>
        public string BindDataDel()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // Only areas with flag=1 are listed. The radio group deliid carries the
                // MT_Delivery id.
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select dname,id,ddes from MT_Delivery where flag=1"))
                {
                    int nn = 0;
                    while (dr.Read())
                    {
                        sb.Append("<table border='0' cellpadding='0' cellspacing='0' align='center' width='100%' bgcolor='white' style='border:solid 1px #C5C5C5'>");
                        sb.Append("<tr><td height='5'></td></tr>");
                        sb.Append("<tr><td style='padding:2px 2px 2px 5px; color:#FF5A00;font-weight:bold'><input type='radio' name='deliid' value='" + dr[1].ToString() + "'");
                        if (nn == 0)
                        {
                            sb.Append("checked");
                        }
                        sb.Append(">&nbsp;" + dr[0].ToString() + "</td></tr>");
                        sb.Append("<tr><td style='padding:2px 2px 2px 15px'>" + dr[2].ToString() + "</td></tr>");
                        sb.Append("</table><br>");
                        nn++;
                    }
                }
            }
            catch { }
            return sb.ToString();
        }

        /// <summary>
        /// Fills the buyer fields in three steps. First the MT_User profile of _uid fills all six
        /// boxes. Then the default address (flag=1) overwrites name, phone, address and email,
        /// while the postcode stays from the profile. Finally all addresses are counted.
        /// </summary>
        public void BindDataVip(string _uid)
        {
            try
            {
                int red = 0;
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select top 1  u_Name,u_Email,u_RName,u_Tel,u_Addr,u_Post,u_grade from MT_User where u_ID=" + Util.GetStringToInt32(_uid)))
                {

                    while (dr.Read())
                    {
                        lname.Text = dr[0].ToString();
                        email.Text = dr[1].ToString();

                        rname.Text = dr[2].ToString();
                        tel.Text = dr[3].ToString();
                        addr.Text = dr[4].ToString();
                        post.Text = dr[5].ToString();

                    }
                }

                // The address queries use the userid cookie rather than _uid. They match only
                // because Page_Load passes that same cookie.
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select id,uname,uphont,uades,uemail from escdress where uid=" + Util.GetStringToInt32(Util.GetCookie("userid")) + " and flag=1"))
                {
                    while (dr.Read())
                    {
                      
                        rname.Text = dr[1].ToString();
                        tel.Text = dr[2].ToString();
                        addr.Text = dr[3].ToString();
                        email.Text = dr[4].ToString();
                    }
                }

                using (SqlDataReader dr = SqlHelper.ExecuteReader("select id,uphont,flag,uname,uades from escdress where uid=" + Util.GetStringToInt32(Util.GetCookie("userid"))))
                {
                    while (dr.Read())
                    {
                        red++;
                    }

                }

                // With no saved addresses, hidcar is set to "0", as in getred.
                if (red == 0) {
                    hidcar.Value = "0";
                }
            }
            catch { }

        }

        protected void modiBtn_Click(object sender, EventArgs e)
        {
            // A missing or zero raddess means the typed fields are used, and Page.IsValid must
            // hold. A non-zero raddess loads that saved address and goes to review without
            // checking page validation.
            if (Util.GetStringToInt32(Request.Form["raddess"]) == 0)
            {
                if (this.Page.IsValid)
                {
                    if (string.IsNullOrEmpty(Util.GetCookie("userid")))
                    {
                        try
                        {
                            msg.Text = "";
                            userInfoPanel.Visible = false;
                            userBuyInfoPanel.Visible = true;
                            // Both branches do the same work: hide the entry panel, show the
                            // review panel, and rebuild the cart table and the buyer summary. The
                            // guest branch wraps this in a catch that shows an alert and goes to
                            // "/".
                            if (Util.GetCookie("cart") != null)
                            {
                                buyInfo.Text = BindDataCart();
                                userInfoList.Text = BindDataUserInfo();
                            }
                            else
                            {
                                Response.Redirect("Cart.aspx");
                            }
                        }
                        catch
                        {
                            alert.showAndGo("购物操作失败！异常情况！", "/");
                        }
                    }
                    else
                    {
                        msg.Text = "";
                        userInfoPanel.Visible = false;
                        userBuyInfoPanel.Visible = true;
                        if (Util.GetCookie("cart") != null)
                        {
                            buyInfo.Text = BindDataCart();
                            userInfoList.Text = BindDataUserInfo();
                        }
                        else
                        {
                            Response.Redirect("Cart.aspx");
                        }
                    }

                }
            }
            else {

                // The address id and the user id are both converted to integers, so an id owned by
                // another user returns no row and the typed fields stay as they were.
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select id,uname,uphont,uades,uemail from escdress where id=" + Util.GetStringToInt32(Request.Form["raddess"]) + " and uid=" + Util.GetStringToInt32(Util.GetCookie("userid"))))
                {
                    while (dr.Read())
                    {
                       
                        rname.Text = dr[1].ToString();
                        tel.Text = dr[2].ToString();
                        addr.Text = dr[3].ToString();
                        email.Text = dr[4].ToString();
                    }
                }

                if (string.IsNullOrEmpty(Util.GetCookie("userid")))
                {
                    try
                    {
                        msg.Text = "";
                        userInfoPanel.Visible = false;
                        userBuyInfoPanel.Visible = true;
                        if (Util.GetCookie("cart") != null)
                        {
                            buyInfo.Text = BindDataCart();
                            userInfoList.Text = BindDataUserInfo();
                        }
                        else
                        {
                            Response.Redirect("Cart.aspx");
                        }
                    }
                    catch
                    {
                        alert.showAndGo("购物操作失败！异常情况！", "/");
                    }
                }
                else
                {
                    msg.Text = "";
                    userInfoPanel.Visible = false;
                    userBuyInfoPanel.Visible = true;
                    if (Util.GetCookie("cart") != null)
                    {
                        // BindDataUserInfo must run after the address fields are loaded above,
                        // because it reads the current control values.
                        buyInfo.Text = BindDataCart();
                        userInfoList.Text = BindDataUserInfo();
                    }
                    else
                    {
                        Response.Redirect("Cart.aspx");
                    }
                }
            
            }

        }


        /// <summary>
        /// 购物车详情
        /// </summary>
        /// <returns></returns>
        public string BindDataCart()
        {
            // A non-null cart cookie is the condition for building the table; otherwise an empty
            // string is returned.
            if (Util.GetCookie("cart") != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<table border=0 cellpadding=0   cellspacing=1 style='border:solid 0px #EFEFEF' ' bgcolor='#EDEDED' align=center width='100%'>");
                sb.Append("<tr><td height='1' colspan='7' bgcolor='#E6F2FB'></td></tr>");
                sb.Append("<tr   height='30'  style='font-weight:bold'bgcolor='#EDEDED' align='center'>");
                sb.Append("<th width='100'  >品牌</th>");
                sb.Append("<th >商品名称</th>");
                sb.Append("<th >商城价格(元)</th>");
                sb.Append("<th >购买数量</tdh>");
                sb.Append("<th  >小计(元)</th>");
                sb.Append("</tr>");
                if (Util.GetCookie("cart") != null)
                {
                    decimal allMoney = new decimal(0);
                    decimal money = new decimal(0);

                    string allAmountinfo = string.Empty;
                    string cartinfo = Util.GetEncryptCookie("cart");
                    string strcart;
                    // Each '&'-separated line is comma-separated: [0] product id, [1] name, [2] 品牌
                    // column, [3] unit price, [4] quantity, [5] image URL, [6] options with '|'
                    // standing for commas. A line with fewer than seven fields throws, and nothing
                    // here catches it.
                    foreach (string item in cartinfo.Split('&'))
                    {
                        strcart = item;
                        // Lines whose quantity text is exactly "0" are skipped and add nothing to
                        // the total.
                        if (strcart.Split(',')[4] != "0")
                        {

                            sb.Append("<tr bgcolor='#FFFFFF' style='font-size:12px; height:60px; border-bottom:solid 1px #EFEFEF;' align='center' height='20'>");
                            // Price times quantity, e.g. "12.50" and "3" give 37.50. This
                            // undiscounted value is summed into allMoney.
                            money = Convert.ToDecimal(strcart.Split(',')[3]) * Convert.ToInt32(strcart.Split(',')[4]);
                            allMoney += money;
                            sb.Append("<td width='100'>" + strcart.Split(',')[2] + "</td>");
                            sb.Append("<td style='text-align:left; '><span style='float:left;'><a style='margin-left:5px;' href='../Product/ProInfo.aspx?id=" + strcart.Split(',')[0] + "&classid=" + weballname.GetClassid(strcart.Split(',')[0]) + "' target='parent'><img onerror=\"this.src='/Skins/image/47-47.jpg'\" height=50 width=50 src='" + strcart.Split(',')[5] + "' /></a></span><span><a  style='margin-left:5px;' href='../Product/ProInfo.aspx?id=" + strcart.Split(',')[0] + "&classid=" + weballname.GetClassid(strcart.Split(',')[0]) + "' target='parent'>" + Util.GetSomeString(strcart.Split(',')[1], 28) + "</a><br/><p style=\"margin-top:5px; margin-left:5px; color:#3366CC\">&nbsp;" + strcart.Split(',')[6].Replace('|', ',') + "</p></span></td>");
                            sb.Append("<td>" + strcart.Split(',')[3] + "</td>");
                            sb.Append("<td style='color:red'>" + strcart.Split(',')[4] + "</td>");
                            sb.Append("<td>金额:" + money.ToString() + "</td>");
                            sb.Append("</tr>");
                        }
                    }

                    decimal _Rebate = new decimal(0);

                    //游客
                    string grade = "游客";
                    string discount = string.Empty;//折扣
                    if (!string.IsNullOrEmpty(Util.GetCookie("userid")))
                    {
                        // gradetage from the user's grade row is used as a multiplier. For 0.9, a
                        // total of 37.50 shows as "37.50X90% ￥33.75". Guests keep _Rebate at 0.
                        _Rebate = Convert.ToDecimal(SqlHelper.ExecuteScalar("select top 1 (select top 1 gradetage from MT_grade as g where u.u_grade=g.id) from MT_User as u where u_ID=" + Util.GetStringToInt32(Util.GetCookie("userid"))));
                        //计算总金额的折扣

                        discount = allMoney.ToString() + "X" + Convert.ToInt32(_Rebate * 100) + "% <font style='color:red'>￥" + Convert.ToDouble(allMoney * _Rebate).ToString("0.00") + "</font>";

                        //取得等级名称
                        grade = (string)SqlHelper.ExecuteScalar("select top 1 (select top 1 gradeName from MT_grade as g where u.u_grade=g.id) from MT_User as u where u_ID=" + Util.GetStringToInt32(Util.GetCookie("userid")));
                    }
                    else
                    {
                        // A guest's total is the plain sum with no multiplier.
                        discount = "<font style='color:red'>￥" + allMoney.ToString() + "</font>";
                    }

                    sb.Append("<tr bgcolor='white'>");
                    string _info = string.Empty;
                    // A rebate that rounds to 100% or 0% (the guest case) shows the no-discount
                    // text. 0.9 shows as "9.0" in the 折 format, since the rebate is scaled by 10.
                    if (Convert.ToInt32(_Rebate * 100) == 100 || Convert.ToInt32(_Rebate * 100) == 0)
                    {
                        _info = "您现在无折扣优惠";
                    }
                    else
                    {
                        _info = "您现在享有" + Convert.ToDouble(_Rebate * 10).ToString("0.0") + "折优惠";
                    }
                    sb.Append("<td colspan='5' align='right' height='22'><span>恭喜您！您是" + grade + "，" + _info + "</span>，&nbsp;总计:<font>" + discount + "</font>&nbsp;&nbsp;</td>");
    
                    sb.Append("</tr>");
                    // These appended closing tags come after the row has already been closed.
                    sb.Append("</td>");
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// 用户填写的支付信息
        /// </summary>
        /// <returns></returns>
        public string BindDataUserInfo()
        {
            // Builds the review summary from the current text of the form controls, including tel2
            // and the free-text telldes note. It queries nothing, so it reflects whatever
            // modiBtn_Click left in the fields.
            StringBuilder sb = new StringBuilder();
            sb.Append("<table border=0 cellpadding=0   cellspacing=1 style='border:solid 1px #E7E7E7;padding:2px 2px 2px 5px' bgcolor='#F1F4FA'  align=center width='714'>");
            sb.Append("<tr height='22'  >");
            sb.Append("<td>");
            sb.Append("用户登录名(帐号)： " + lname.Text);
            sb.Append("</td>");
            sb.Append("<td>");
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("<tr height='22'  bgcolor='#FCFCFC' >");
            sb.Append("<td>");
            sb.Append("收货人姓名： " + rname.Text);
            sb.Append("</td>");
            sb.Append("<td>");
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("<tr height='22' >");
            sb.Append("<td colspan='2'>");
            sb.Append("联系电话： " + tel.Text);
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("<tr height='22'   bgcolor='#FCFCFC' >");
            sb.Append("<td colspan='2'>");
            sb.Append("联系电话2： " + tel2.Text);
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("<tr height='22'  >");
            sb.Append("<td  colspan='2'> ");
            sb.Append("收货人联系地址：" + addr.Text);
            sb.Append("</td>");

            sb.Append("</tr>");
            sb.Append("<tr height='22'   bgcolor='#FCFCFC'  >");
            sb.Append("<td>");
            sb.Append("邮政编码：" + post.Text);
            sb.Append("</td>");
            sb.Append("<td>");
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("<tr height='22'  >");
            sb.Append("<td colspan='2'>");
            sb.Append("收货人电子邮箱： " + email.Text);
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("<tr height='22'   bgcolor='#FCFCFC'   >");
            sb.Append("<td colspan='2'>");
            sb.Append("备注信息： ");
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("<tr height='22'    bgcolor='#FCFCFC'  >");
            sb.Append("<td colspan='2' style='word-break:break-all'>");
            sb.Append(telldes.Text);
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("</table>");
            return sb.ToString();
        }


        /// <summary>
        /// 确定购物订单
        /// </summary>
        /// <returns></returns>
        protected void orderGo_Click(object sender, EventArgs e)
        {
            if (Util.GetCookie("cart") != null)
            {
                //是否登陆过会员注册
                int _uid = 0;
                //用户信息
                string _username = WebUtility.replaceStr(lname.Text);
                //密码信息
                string _pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(WebUtility.replaceStr(lname.Text), "md5");
                // These cleaned values are not used further in this method. The insert below
                // cleans the control text again.
                string _useremail = WebUtility.replaceTextareaStr(email.Text);
                string _search = WebUtility.replaceStr(rname.Text);
                string _tel = WebUtility.replaceTextareaStr(tel.Text);
                string _addr = WebUtility.replaceStr(addr.Text);
                string _post = WebUtility.replaceStr(post.Text);

                //支付方式
                string payWayId = "";


                // With no payid posted, the open 支付宝 method is used. Otherwise the posted name is
                // looked up among open methods. If no open method has that name, ExecuteScalar
                // gives null and ToString throws.
                if (string.IsNullOrEmpty(Request["payid"]))
                {
                    payWayId = (string)SqlHelper.ExecuteScalar("select top 1 pay_ID from MT_PayOnLine where  pay_Name='支付宝' and pay_IsOpen=1");

                }
                else
                {
                    payWayId = SqlHelper.ExecuteScalar(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 pay_ID from MT_PayOnLine where pay_Name=@pay_Name and pay_IsOpen=1  ", new SqlParameter[] { new SqlParameter("@pay_Name", Util.ClearUnSafeString(Request["payid"].ToString())) }).ToString();
                }


                //添加物流信息

                string delivery = string.Empty;
                // deliveryid and deliid are kept as text and bound to Int parameters below. They
                // stay empty when not posted.
                if (!string.IsNullOrEmpty(Request["deliveryid"]))
                {
                    delivery = Request["deliveryid"].ToString();
                }
                string deliid = string.Empty;
                if (!string.IsNullOrEmpty(Request["deliid"]))
                {
                    deliid = Request["deliid"].ToString();
                }



                // A guest gets an alert that sends them to login with this page as the return url.
                // _uid stays 0, so nothing is inserted.
                if (string.IsNullOrEmpty(Util.GetCookie("userid")))
                {
                    alert.showAndGo("提示：请登录后购买！", "/User/Login.html?url=" + this.Request.RawUrl.ToString());
                }
                else
                {
                    _uid = Util.GetStringToInt32(Util.GetCookie("userid"));
                }
                if (_uid != 0)
                {

                    //插入到购物表
                    string insertCart = "insert into MT_Cart(cart_UID,cart_Amount,cart_AddDate,cart_IsPay,cart_Des,isshou,isfa,payway,suser,stel,stel2,saddr,spost,semail,delivery,deliid)" +
                        "values(@cart_UID,@cart_Amount,'" + DateTime.Now.ToString() + "',0,@cart_Des,0,0,@payway,@suser,@stel,@stel2,@saddr,@spost,@semail,@delivery,@deliid);SELECT @@IDENTITY";

                    // Values are assigned by index, so the array order must match: uid, amount,
                    // note, payment, receiver name, phone, phone 2, address, postcode, email,
                    // delivery company, delivery area.
                    SqlParameter[] InCartParms =
				   {
					new SqlParameter("@cart_UID",SqlDbType.Int),
					new SqlParameter("@cart_Amount",SqlDbType.Decimal),
					new SqlParameter("@cart_Des",SqlDbType.NText),
					new SqlParameter("@payway",SqlDbType.Int),//支付方式

					new SqlParameter("@suser",SqlDbType.VarChar,20),//收货人姓名
					new SqlParameter("@stel",SqlDbType.VarChar,20),
					new SqlParameter("@stel2",SqlDbType.VarChar,20),
					new SqlParameter("@saddr",SqlDbType.VarChar,80),
					new SqlParameter("@spost",SqlDbType.VarChar,20),
					new SqlParameter("@semail",SqlDbType.VarChar,50),
                    new SqlParameter("@delivery",SqlDbType.Int),//配送方式
                    new SqlParameter("@deliid",SqlDbType.Int)//配送范围
				    };
                    InCartParms[0].Value = _uid;
                    // The stored amount is the discounted sum from GetAllAmount, so it can differ
                    // from the undiscounted subtotal on the cart table.
                    InCartParms[1].Value = GetAllAmount().ToString();
                    InCartParms[2].Value = WebUtility.replaceStr(telldes.Text);
                    InCartParms[3].Value = WebUtility.replaceStr(payWayId);

                    InCartParms[4].Value = WebUtility.replaceStr(rname.Text);//收货人
                    InCartParms[5].Value = WebUtility.replaceStr(tel.Text);
                    InCartParms[6].Value = WebUtility.replaceStr(tel2.Text);
                    InCartParms[7].Value = WebUtility.replaceStr(addr.Text);
                    InCartParms[8].Value = WebUtility.replaceStr(post.Text);
                    InCartParms[9].Value = WebUtility.replaceTextareaStr(email.Text);
                    InCartParms[10].Value = WebUtility.replaceStr(delivery);
                    InCartParms[11].Value = WebUtility.replaceStr(deliid);



                    int _cartID = 0;
                    // SELECT @@IDENTITY returns the new cart_ID. If it cannot be parsed, _cartID
                    // stays 0 and no order lines are written.
                    int.TryParse(SqlHelper.ExecuteScalar(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, insertCart, InCartParms).ToString(), out _cartID);
                    if (_cartID != 0)
                    {
                        //生成订单号
                        string _orderNo = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        try
                        {
                            SqlHelper.ExecuteNonQuery(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Cart set cart_OrderNo='" + _orderNo + "'  where cart_ID=" + _cartID);//生成订单号
                        }
                        catch { }
                        bool _isError = false;
                        //插入具体订单
                        string strcart;
                        string cartinfo = Util.GetEncryptCookie("cart");
                        foreach (string item in cartinfo.Split('&'))
                        {
                            strcart = item;
                            // As in BindDataCart, lines with quantity "0" are skipped. Each other
                            // line becomes one MT_Order row tied to _cartID, storing its own
                            // undiscounted unit price.
                            if (strcart.Split(',')[4] != "0")
                            {
                                string InCart = "insert into MT_Order(o_UID,o_CartID,o_PID,o_PName,o_PSum,o_PPrice,o_AddDate,o_IsDeal,o_typestu)values(@o_UID,@o_CartID,@o_PID,@o_PName,@o_PSum,@o_PPrice,getdate(),0,@o_typestu)";
                                SqlParameter[] InCartParm =
                                {

                                new SqlParameter("@o_UID",SqlDbType.Int),
                                new SqlParameter("@o_CartID",SqlDbType.Int),
                                new SqlParameter("@o_PID",SqlDbType.VarChar,50),
                                new SqlParameter("@o_PName",SqlDbType.NVarChar,50),
                                new SqlParameter("@o_PSum",SqlDbType.Int),
                                new SqlParameter("@o_PPrice",SqlDbType.Decimal),
                                new SqlParameter("@o_typestu",SqlDbType.NVarChar,100)
                              
                            };
                                InCartParm[0].Value = _uid;
                                InCartParm[1].Value = _cartID;
                                InCartParm[2].Value = strcart.Split(',')[0];
                                InCartParm[3].Value = strcart.Split(',')[1];
                                InCartParm[4].Value = Util.GetStringToInt32(strcart.Split(',')[4]);
                                InCartParm[5].Value = Convert.ToDecimal(strcart.Split(',')[3]);
                                // Field 6 holds options with '|' in place of commas, because
                                // commas separate the cart fields. They are restored before
                                // storing in o_typestu.
                                InCartParm[6].Value = strcart.Split(',')[6].Replace('|', ',');

                                try
                                {
                                    // Each line's insert runs on its own. A failure is caught and
                                    // the loop goes on with the next line.
                                    int returnID = PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, InCart, InCartParm);

                                }
                                catch { }
                            }
                        }

                        _isError = true;
                        if (_isError)
                        {
                            Util.ClearCookie("cart");
                            // The cart cookie is cleared and BuyOrder.aspx gets un, the cart id as
                            // od, the numeric pay_ID as paytype, and the two delivery ids.
                            Response.Redirect("BuyOrder.aspx?un=" + _username + "&od=" + _cartID+"&paytype="+payWayId+"&deliveryid="+Request["deliveryid"]+"&deliid="+deliid);
                        }
                        else
                        {
                            Util.ClearCookie("cart");
                            Response.Redirect("BuyOrder.aspx?err=" + 1);
                        }

                    }
                }

            }
            else
            {
                Response.Redirect("Cart.aspx");
            }
        }

        /// <summary>
        /// 得到总价
        /// </summary>
        /// <returns></returns>
        public decimal GetAllAmount()
        {
            // Sums price times quantity over every line. For a logged-in user each line is
            // multiplied by the grade's gradetage, e.g. 12.50 × 3 × 0.9 = 33.75.
            decimal allMoney = new decimal(0);
            if (Util.GetCookie("cart") != null)
            {
                try
                {
                    decimal allmoney = new decimal(0);
                    decimal _rebate = new decimal(0);//级别折扣
                    decimal money = new decimal(0);
                    string cartinfo = Util.GetEncryptCookie("cart");
                    string strcart;
                    foreach (string item in cartinfo.Split('&'))
                    {
                        strcart = item;
                        money = Convert.ToDecimal(strcart.Split(',')[3]) * Convert.ToInt32(strcart.Split(',')[4]);

                        //当用户登陆后开始用折扣计算
                        if (!string.IsNullOrEmpty(Util.GetCookie("userid")))
                        {
                            // The grade multiplier is fetched again for every cart line. Guests
                            // skip it and pay full price.
                            _rebate = Convert.ToDecimal(SqlHelper.ExecuteScalar("select top 1 (select top 1 gradetage from MT_grade as g where u.u_grade=g.id) from MT_User as u where u_ID=" + Util.GetStringToInt32(Util.GetCookie("userid"))));
                            money = Convert.ToDecimal(strcart.Split(',')[3]) * Convert.ToInt32(strcart.Split(',')[4]) * _rebate; ;
                        }

                        allmoney = allmoney + money;
                    }

                    // allMoney is assigned only after the whole loop finishes. Any exception, such
                    // as a malformed line, therefore returns 0.
                    allMoney = allmoney;
                }
                catch { }
            }
            else
            {
                // Without a cart cookie this redirects to Cart.aspx, and the 0 below is returned
                // only if execution continues.
                Response.Redirect("Cart.aspx");
            }

            return allMoney;
        }

        protected void btnst_Click(object sender, EventArgs e)
        {
            int outID = 0;
            // Saving an address needs a name, a phone number and a positive user id from the
            // cookie. Otherwise the click does nothing.
            if (!string.IsNullOrEmpty(rname.Text) && !string.IsNullOrEmpty(tel.Text) && Util.GetStringToInt32(Util.GetCookie("userid")) > 0)
            {

                int num = (int)SqlHelper.ExecuteScalar("select count(id) from escdress where uid=" + Util.GetStringToInt32(Util.GetCookie("userid")));
                // A user may hold at most 10 addresses. With 10 already stored, only the limit
                // message is shown.
                if ( num < 10)
                {

                    string sql = "insert into escdress(uid,uname,uphont,uades,uemail,flag)values(@uid,@uname,@uphont,@uades,@uemail,@flag)";
                    SqlParameter[] parms = 
				   {
					new SqlParameter("@uid",SqlDbType.Int),
					new SqlParameter("@uname",SqlDbType.NVarChar,50),
					new SqlParameter("@uphont",SqlDbType.NVarChar,50),
					new SqlParameter("@uades",SqlDbType.NVarChar,50),	
					new SqlParameter("@uemail",SqlDbType.NVarChar,50),	
                    new SqlParameter("@flag",SqlDbType.Int)
				    };
                    parms[0].Value = Util.GetStringToInt32(Util.GetCookie("userid"));
                    parms[1].Value = Util.ClearUnSafeString(rname.Text);
                    parms[2].Value = Util.ClearUnSafeString(tel.Text);
                    parms[3].Value = Util.ClearUnSafeString(addr.Text);
                    parms[4].Value = Util.ClearUnSafeString(email.Text);

                    // The new address becomes the default (flag 1) only when none of the user's
                    // addresses is flagged. For example, three unflagged addresses mean the fourth
                    // is flagged 1.
                    num= (int)SqlHelper.ExecuteScalar("select count(id) from escdress where uid=" + Util.GetStringToInt32(Util.GetCookie("userid")) +" and flag=1");
                    if (num == 0)
                    {
                        parms[5].Value = 1;
                    }
                    else
                    {
                        parms[5].Value = 0;
                    }

                    
                    
                    // ExecuteNonQuery returns the number of affected rows, so 1 means the insert
                    // succeeded.
                    outID = SqlHelper.ExecuteNonQuery(CommandType.Text, sql, parms);
                    if (outID > 0)
                    {
                        msg.Text = "温馨提示：添加成功";
                    }
                    else
                    {
                        msg.Text = "温馨提示：添加失败";
                    }
                }
                else
                {
                    msg.Text = "温馨提示：您的有效收货地址已达最大10个数量！请删除后再添加";
                }
            }
        }
    }


}
