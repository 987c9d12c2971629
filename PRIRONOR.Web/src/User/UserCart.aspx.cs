/*
 * Keeps a shopping cart in an encrypted cookie and renders it as an HTML table into myCart.
 * Page_Load turns off caching, reads the query or form values for adding, removing and changing
 * quantities, and clears the cookie outright when all=del; otherwise it passes everything to
 * BuyBindData. BuyBindData decodes the cookie and applies an add, a delete or a quantity change.
 * It then builds the table with grade-discount totals and writes the resulting cart string back to
 * the cookie. The cart string holds records separated by '&', each with comma-separated fields:
 * id, name, brand, price, quantity, picture path and an optional spec.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Web.Old_App_Code;
using System.Text;
using PRIRONOR.Web.User;

namespace PRIRONOR.Web.User
{
    public partial class UserCart : PageBase
    {
        /// <summary>
        /// Set at the end of BuyBindData to the complete cart table HTML.
        /// </summary>
        public string myCart = string.Empty;
        public string username = string.Empty;
        /// <summary>
        /// Kept as a field because BuyBindData reads it directly rather than taking it as a
        /// parameter.
        /// </summary>
        private string typename = string.Empty;
        public int temp = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Turns off client and proxy caching so each response shows the cart after the latest
            // add, delete or quantity change; an absolute expiry one second in the past makes the
            // response stale at once.
            this.Response.AddHeader("Pragma", "No-Cache");
            this.Response.Buffer = true;
            this.Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            this.Response.Expires = 0;
            this.Response.CacheControl = "no-cache";


            // The user name is read only when the userid cookie converts to a positive number;
            // otherwise it stays empty.
            if (Util.GetStringToInt32(Util.GetCookie("userid")) > 0)
            {
                username = Util.ClearUnSafeString(Util.GetCookie("username"));
            }
            //传值
            //修改数量
            string newsum = Request["newsum"];
            // Every row's quantity input in the rendered table is named newsum, so a posted form
            // delivers all of them joined by commas, one per cart record in row order.
            if (!String.IsNullOrEmpty(newsum))
            {
                newsum = WebUtility.replaceStr(newsum);
            }
            //ID
            string productID = String.Empty;
            // proid takes precedence over productID, and only the proid value goes through
            // ClearUnSafeString.
            if (!String.IsNullOrEmpty(Request["proid"]))
            {
                productID = Util.ClearUnSafeString(Request["proid"]);
            }
            else
            {
                productID = Request["productID"];
            }
            if (!String.IsNullOrEmpty(productID))
            {
                productID = WebUtility.replaceStr(productID);
            }
            //产品名称
            string productName = Server.UrlDecode(Request["productName"]);
            if (!String.IsNullOrEmpty(productName))
            {
                // Commas are swapped for full-width commas because a plain comma would split the
                // cookie record into extra fields and shift brand, price and quantity out of
                // place.
                productName = WebUtility.replaceStr(productName).Replace(",", "，");
            }
            //规格
            typename = Server.UrlDecode(Request["typeid"]);
            if (!String.IsNullOrEmpty(typename))
            {
                // typeid is a pipe-separated list of option indexes, one per standard of the
                // product's type; trailing pipes are trimmed so that splitting gives no empty last
                // entry.
                typename = WebUtility.replaceStr(typename).TrimEnd('|');
            }
            //购买数量
            string productSum = Request["productSum"];
            if (!String.IsNullOrEmpty(productSum))
            {
                productSum = WebUtility.replaceStr(productSum);
                // A quantity that fails to convert falls back to 1, as does a missing one.
                try
                {
                    int i = Util.GetStringToInt32(productSum);
                    productSum = i.ToString();
                }
                catch
                {
                    productSum = "1";
                }
            }
            else
            {
                productSum = "1";
            }
            string productVipPrice = Request["productVipPrice"];
            if (!String.IsNullOrEmpty(productVipPrice))
            {
                productVipPrice = WebUtility.replaceStr(productVipPrice);
            }
            if (!String.IsNullOrEmpty(productID))
            {
                // When an id is given, the price sent with the request is replaced by pro_vipprice
                // from MT_Pro; a missing product gives an empty string, which BuyBindData fails to
                // convert and so treats as not purchasable.
                productVipPrice = Convert.ToString(SqlHelper.ExecuteScalar(System.Data.CommandType.Text, "select top 1 pro_vipprice from MT_Pro where pro_id=@pro_id", new SqlParameter("@pro_id", Util.GetStringToInt32(productID))));
            }
            //购买
            string buyBtn = Request["buyBtn"];
            if (!String.IsNullOrEmpty(buyBtn))
            {
                buyBtn = WebUtility.replaceStr(buyBtn);
            }
            //删除
            string pd = Request["pd"];
            if (!String.IsNullOrEmpty(pd))
            {
                pd = WebUtility.replaceStr(pd);
            }
            //品牌
            string brand = Request["brand"];
            if (!String.IsNullOrEmpty(brand))
            {
                brand = WebUtility.replaceStr(brand).Replace(",", "，");
            }
            //图片
            string picpath = "";
            //判断
            if (Request["all"] == "del")
            {
                // Clearing the whole cart skips BuyBindData, so the cookie is not rewritten there,
                // and the redirect reloads the page with an empty cart.
                Util.ClearCookie("cart");
                Response.Redirect("UserCart.aspx");
            }
            else
            {
                BuyBindData(productID, productName, productSum, brand, productVipPrice, buyBtn, newsum, pd, picpath);
            }
        }
        /// <summary>
        /// 绑定购物车数据
        /// </summary>
        /// <param name="_pid">产品ID</param>
        /// <param name="_pname">产品名称</param>
        /// <param name="_psum">购买数量</param>
        /// <param name="_pvipprice">价格</param>
        /// <param name="_buybtn">购买按钮有被触发</param>
        /// <param name="_newsum">修改数量</param>
        /// <param name="_pd">删除ID</param>
        /// <param name="_picpath">图片</param>
        public void BuyBindData(string _pid, string _pname, string _psum, string _brand, string _pvipprice, string _buybtn, string _newsum, string _pd, string _picpath)
        {
            // gouwu ends up "1" only when the price converts to a decimal above zero; an empty,
            // non-numeric or zero price blocks adding but not deleting or changing quantities.
            string gouwu = "1";
            decimal pPrice = 0;
            try
            {
                pPrice = Convert.ToDecimal(_pvipprice);
                if (pPrice > 0)
                {
                    gouwu = "1";
                }
                else
                {
                    gouwu = "0";
                }
            }
            catch
            {
                gouwu = "0";
            }
            // cookiestring stays the cart as it arrived, while str is the cart that gets rendered
            // and saved. The add, delete and quantity branches each start from cookiestring, so
            // within one request the last branch that runs decides str.
            string cookiestring = Util.GetEncryptCookie("cart");
            string str = cookiestring;
            //添加商品
            if (!String.IsNullOrEmpty(_pid) && gouwu == "1")
            {
                // Any exception, such as a stored record with fewer than six fields, abandons the
                // add and leaves str as the incoming cart.
                try
                {
                    int pID = Util.GetStringToInt32(_pid);
                    if (String.IsNullOrEmpty(cookiestring))
                    {
                        // The trailing comma gives a new record an empty seventh field, the spec
                        // slot, which the merge path below fills when the same product is added
                        // again.
                        str = _pid + "," + _pname + "," + _brand + "," + _pvipprice + "," + _psum + "," + _picpath + ",";
                    }
                    else
                    {
                        //验证商品是否存数cookie中
                        bool temp = false;
                        // Matching uses the first field only, so the same product chosen with
                        // different specs stays a single record.
                        string[] arrCookie = cookiestring.Split('&');
                        foreach (string x in arrCookie)
                        {
                            if (x.Split(',')[0] == _pid)
                            {
                                temp = true;
                                break;
                            }
                        }
                        //存在
                        if (temp == true)
                        {
                            string allCart = "";
                            int nowsum = 0;
                            string strtypeid = string.Empty;
                            StringBuilder allstr = new StringBuilder();
                            foreach (string x in arrCookie)
                            {
                                if (x.Split(',')[0] == _pid)
                                {
                                    // Quantities are summed: adding 2 of a product already held at
                                    // 3 stores 5.
                                    nowsum = Util.GetStringToInt32(_psum) + Util.GetStringToInt32(x.Split(',')[4]);
                                    // The product's type leads to the comma-separated standard ids
                                    // in MT_type, and the position of each standard row read here
                                    // (_type) is paired with the same position in typename.
                                    using (SqlDataReader rdrtype = SqlHelper.ExecuteReader("select top 1 protypeid from MT_Pro where pro_id=" + Util.GetStringToInt32(x.Split(',')[0])))
                                    {
                                        while (rdrtype.Read())
                                        {
                                            string standardid = (string)SqlHelper.ExecuteScalar("select standardid from MT_type where id=" + rdrtype[0].ToString());
                                            using (SqlDataReader rdrstandard = SqlHelper.ExecuteReader("select standardname,standardtyoe from MT_standard where id in(" + standardid + ")"))
                                            {
                                                int _type = 0;
                                                while (rdrstandard.Read())
                                                {
                                                    for (int i = 0; i < rdrstandard[1].ToString().Split(',').Length; i++)
                                                    {
                                                        // With typename "1|2" and standards Color (Red,Blue)
                                                        // then Size (S,M,L), the first row picks index 1 and
                                                        // the second index 2, giving "Color：Blue|Size：L|"
                                                        // before the trailing pipe is trimmed; rows past
                                                        // typename's length add nothing.
                                                        if (!String.IsNullOrEmpty(typename) && _type < typename.Split('|').Length && i == int.Parse(typename.Split('|')[_type]))
                                                        {
                                                            strtypeid += rdrstandard[0].ToString() + "：" + rdrstandard[1].ToString().Split(',')[i] + "|";
                                                        }
                                                    }
                                                    _type++;
                                                }
                                            }
                                            strtypeid = strtypeid.TrimEnd('|');
                                        }
                                    }
                                    // The merged record keeps name, brand, price and picture from
                                    // the cookie, takes the summed quantity, and uses the newly
                                    // built spec unless it is empty, in which case any stored spec
                                    // is kept.
                                    allstr.Append("&" + x.Split(',')[0] + "," +
                                                                    x.Split(',')[1] + "," +
                                                                    x.Split(',')[2] + "," +
                                                                    x.Split(',')[3] + "," +
                                                                    nowsum + "," +
                                                                    x.Split(',')[5] + "," + (strtypeid != "" ? strtypeid : (x.Split(',').Length > 6 ? x.Split(',')[6] : "")));
                                }
                                else
                                {
                                    allstr.Append("&" + x);
                                }
                            }
                            allCart = allstr.ToString();
                            // Each record was prefixed with '&', so the first character is dropped
                            // to leave separators only between records.
                            if (allCart.Length >= 2)
                            {
                                allCart = allCart.Substring(1);
                            }
                            str = allCart;
                        }
                        else
                        {
                            cookiestring = cookiestring + "&" + _pid + "," + _pname + "," + _brand + "," + _pvipprice + "," + _psum + "," + _picpath + ",";

                            str = cookiestring;
                        }
                    }
                }
                catch
                {
                }
            }
            //删除商品
            if (!String.IsNullOrEmpty(_pd))
            {
                try
                {
                    string allCart = "";
                    StringBuilder allstr = new StringBuilder();
                    foreach (string x in cookiestring.Split('&'))
                    {
                        // Every record whose id equals the pd value is dropped; the outer '&'
                        // characters are then trimmed, and a cart left empty becomes an empty
                        // string.
                        if (x.Split(',')[0] != _pd)
                        {
                            allstr.Append("&" + x);
                        }
                    }
                    allCart = allstr.ToString().TrimEnd('&').TrimStart('&');
                    if (String.IsNullOrEmpty(allCart))
                    {
                        str = "";
                    }
                    else
                    {
                        str = allCart;
                    }
                }
                catch
                {
                }

            }
            //修改数量
            if (!String.IsNullOrEmpty(_newsum))
            {
                try
                {
                    // Quantities are paired with records by position: with records A and B and
                    // newsum "3,1", A gets 3 and B gets 1. This relies on the table rows being
                    // rendered in cookie order, and fewer values than records throws and leaves
                    // str unchanged.
                    if (!String.IsNullOrEmpty(cookiestring))
                    {
                        StringBuilder allstr = new StringBuilder();
                        int cookiestxt = cookiestring.Split('&').Length;
                        for (int i = 0; i < cookiestxt; i++)
                        {
                            string[] itemFields = cookiestring.Split('&')[i].Split(',');
                            allstr.Append(cookiestring.Split('&')[i].Split(',')[0] + "," +
                                          cookiestring.Split('&')[i].Split(',')[1] + "," +
                                          cookiestring.Split('&')[i].Split(',')[2] + "," +
                                          cookiestring.Split('&')[i].Split(',')[3] + "," +
                                          Util.GetStringToInt32(_newsum.Split(',')[i]) + "," +
                                          cookiestring.Split('&')[i].Split(',')[5] + "," +
                                          (itemFields.Length > 6 ? itemFields[6] : ""));
                            // Separators are written only between records, so no trimming is
                            // needed afterwards.
                            if (i != cookiestxt - 1)
                            {
                                allstr.Append("&");
                            }
                        }
                        str = allstr.ToString();
                    }
                }
                catch
                {
                }
            }

            //购物车列表
            StringBuilder cartHtml = new StringBuilder();
            cartHtml.Append("<table border=0 cellpadding=0   cellspacing=1 style='border:solid 1px #E3E3E3;font-size:12px;' bgcolor='#F3F3F3'  align=center width='100%'>");
            cartHtml.Append("<tr   height='30'  style='font-weight:bold; font-size:12px;' bgcolor='#F3F3F3' align='center'>");
            cartHtml.Append("<td width='80'  >品 牌</td>");
            cartHtml.Append("<td>商品名称</td>");
            cartHtml.Append("<td  >商城价格(元)</td>");
            cartHtml.Append("<td >购买数量</td>");
            cartHtml.Append("<td >小计(元)</td>");
            cartHtml.Append("<td  width='35'    >删 除</td>");
            cartHtml.Append("</tr>");
            int rowIndex = 0;
            // Rendering uses str, the cart after this request's change, not the incoming cookie.
            if (!String.IsNullOrEmpty(str))
            {
                string totalText = string.Empty;
                decimal total = 0;
                foreach (string x in str.Split('&'))
                {
                    string[] item = x.Split(',');
                    cartHtml.Append("<tr style=' font-size:12px; height:60px;border-bottom:solid 1px #F3F3F3;' bgcolor='#FFFFFF' align='center'>");
                    // The subtotal is unit price times quantity, for example 12.50 × 3 = 37.50;
                    // total adds up every row before any discount.
                    decimal subtotal = Convert.ToDecimal(item[3]) * Convert.ToInt32(item[4]);
                    total += subtotal;
                    //品牌
                    cartHtml.Append("<td  width='80'>" + HttpUtility.HtmlEncode(item[2]) + "</td>");
                    //商品名称与规格
                    string spec = item.Length > 6 ? HttpUtility.HtmlEncode(item[6].Replace('|', ',')) : "";
                    cartHtml.Append("<td style='text-align:left; '><span style='float:left;'><a style='margin-left:5px;' href='../Product/ProInfo.aspx?id=" + HttpUtility.UrlEncode(item[0])
                        + "&classid=" + weballname.GetClassid(item[0])
                        + "' target='parent'><img onerror=\"this.src='/Skins/image/47-47.jpg'\" height=50 width=50 src='" + HttpUtility.HtmlAttributeEncode(item[5])
                        + "' /></a></span><span style='line-height:20px;'><a  style='margin:5px;' href='../Product/ProInfo.aspx?id=" + HttpUtility.UrlEncode(item[0])
                        + "&classid=" + weballname.GetClassid(item[0])
                        + "' target='parent'>" + HttpUtility.HtmlEncode(Util.GetSomeString(item[1], 25))
                        + "</a><br/><span style=\"margin-top:5px; margin-left:5px; color:#3366CC\">" + spec
                        + "</span></span></td>");
                    //限购数量
                    string maxSum = Convert.ToString(SqlHelper.ExecuteScalar("select top 1 proLiit from MT_Pro where pro_id=" + Util.GetStringToInt32(item[0])));
                    // A product with no proLiit value gets 1 as the limit passed to the setAmount
                    // script calls.
                    if (String.IsNullOrEmpty(maxSum))
                    {
                        maxSum = "1";
                    }
                    //价格
                    cartHtml.Append("<td>" + HttpUtility.HtmlEncode(item[3]) + "</td>");
                    //数量
                    cartHtml.Append("<td><div style='padding-top:3px'><span style='line-height:10px;border:1px solid #DBDBDB;'><a class='redu' onclick=\"setAmount.reduce('#newsum" + rowIndex + "'," + rowIndex
                        + ")\" href='#'>-</a></span>&nbsp;<input style='width:40px;text-align:center;'type='text' id='newsum" + rowIndex
                        + "' name='newsum' maxlength='3' size='5' value='" + item[4]
                        + "' onblur=\"setAmount.modify('#newsum" + rowIndex + "'," + rowIndex + "," + maxSum
                        + ")\"   onKeypress='if (event.keyCode < 48 || event.keyCode > 57) event.returnValue = false;'  style='border:solid 1px #ff7505'>&nbsp;<span style='line-height:10px;border:1px solid #DBDBDB;'><a class='redu' onclick=\"setAmount.add('#newsum" + rowIndex + "'," + rowIndex + "," + maxSum
                        + ");return false;\" href='#'>+</a></span></div></td>");
                    //小计
                    cartHtml.Append("<td>金额:<font style='color:red'>" + subtotal.ToString() + "</font></td>");
                    //删除
                    cartHtml.Append("<td><div style='cursor:pointer' onmouseover=\"this.style.cursor='hand'\" onclick='location.href=\"/User/UserCart.aspx?pd=" + HttpUtility.UrlEncode(item[0]) + "\"'><font color='red'>×</font></div></td>");
                    cartHtml.Append("</tr>");
                    // rowIndex gives each input its id newsum{n} and matches it to the record's
                    // position, which the quantity branch depends on when the values are posted
                    // back.
                    rowIndex++;
                }
                //会员折扣
                decimal discount = 0;
                string gradeName = string.Empty;
                string discountText = string.Empty;
                totalText = total.ToString();
                // Without a userid cookie the discount stays 0 and the grade name stays empty, so
                // the total is shown undiscounted.
                if (!String.IsNullOrEmpty(Util.GetCookie("userid")))
                {
                    int userId = Util.GetStringToInt32(Util.GetCookie("userid"));
                    discount = Convert.ToDecimal(SqlHelper.ExecuteScalar("select top 1 (select top 1 gradetage from MT_grade as g where u.u_grade=g.id) from MT_User as u where u_ID=" + userId));
                    // For example, a total of 200 with gradetage 0.85 shows "200 X 85% ￥170.00".
                    totalText = total.ToString() + " X " + Convert.ToInt32(discount * 100) + "% <font style='color:red'>￥" + Convert.ToDouble(total * discount).ToString("0.00") + "</font>";
                    gradeName = (string)SqlHelper.ExecuteScalar("select top 1 (select top 1 gradeName from MT_grade as g where u.u_grade=g.id) from MT_User as u where u_ID=" + userId);
                }
                cartHtml.Append("<tr bgcolor='white'>");
                cartHtml.Append("<td colspan='6' align='right' height='40'>");
                // A factor of 0 (no grade, or not logged in) or 1 counts as no discount; otherwise
                // the rate is shown in tenths, so 0.85 becomes 8.5.
                if (Convert.ToInt32(discount * 100) == 100 || Convert.ToInt32(discount * 100) == 0)
                {
                    discountText = "您现在无折扣优惠";
                }
                else
                {
                    discountText = "您现在享有" + Convert.ToDouble(discount * 10).ToString("0.0") + "折优惠";
                }
                cartHtml.Append("<span>您是" + gradeName + "，" + discountText + "</span>&nbsp;&nbsp;总计:<font>￥" + totalText + "</font>&nbsp;&nbsp;");
                cartHtml.Append("</td>");
                cartHtml.Append("</tr>");
                cartHtml.Append("</tr>");
                cartHtml.Append("<tr bgcolor='white'>");
                cartHtml.Append("<td colspan='6' height='100'>");
                cartHtml.Append("&nbsp;&nbsp;&nbsp;");
                cartHtml.Append("<input type='button' onclick='parent.location.href=\"/User/UserCart.aspx?all=del\"' name='continueGo' value='清空购物车' class='buttonBg'>");
                cartHtml.Append("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                cartHtml.Append("<input type='button' onclick=\"location.href='/'\"  name='continueGo' value='继续购物' class='buttonBg'>");
                cartHtml.Append("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                cartHtml.Append("<input type='button' onclick='parent.location.href=\"/Shopping/CheckBuy.aspx\"' name='continueGo' value='去收银台' class='buttonBg'>");
                cartHtml.Append("</td>");
                cartHtml.Append("</tr>");
            }
            else
            {
                cartHtml.Append("<tr><td bgcolor='white' colspan='6' height='30' style='padding:5px;text-align:center'> 您的购物车内暂无任何商品！ </td></tr>");
            }
            cartHtml.Append("</table>");
            myCart = cartHtml.ToString();
            // The cart is saved back encrypted and URL-encoded on every call, even when nothing
            // changed, so the cookie matches what was just rendered.
            Util.SetULoginCookie("cart", Server.UrlEncode(Util.GetEncryptString(str)));
        }
    }
}
