/*
 * Handles a shopping-cart request and returns the cart as an HTML form, keeping the cart itself in
 * a cookie named "cart". ProcessRequest gathers the product id, quantity, spec choices and edit
 * fields from the request, and when proid is a positive number it reloads name, price, brand,
 * picture and spec text from MT_Pro, MT_type and MT_standard. BuyBindData then adds, deletes or
 * requantifies records in the cookie string and renders a table with subtotals and a grade
 * discount. It writes the new cart back to the cookie. The cookie holds records joined by '&',
 * each with seven comma-separated fields: id, name, brand, price, quantity, picture path, spec
 * text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;




namespace PRIRONOR.Web.httphandler
{
    /// <summary>
    /// Cartcooks.cs ,
    /// 用于购物车存储和读取cookies
    /// </summary>
    /// 
    [System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
    [System.Web.Services.WebService(Namespace = "http://tempuri.org/")]
    public class Cartcooks : IHttpHandler
    {
        /// <summary>
        /// Runs one cart action per request; with all=del it only clears the cookie and writes no
        /// body, and in every other case it writes the output of BuyBindData.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            //页面绑定ID
            string _pid = "0";
            //购物车数据集
            string _cart = string.Empty;
            //获取商品ID
            if (!string.IsNullOrEmpty(context.Request["proid"]))
            {
                // proid goes through ClearUnSafeString, while the productID fallback is taken raw;
                // both then pass through replaceStr below when non-empty.
                _pid = PRIRONOR.TemplateAction.Util.ClearUnSafeString(context.Request["proid"]);
            }
            else
            {
                _pid = context.Request["productID"];
            }
            if (!string.IsNullOrEmpty(_pid))
            {
                //过滤字符
                _pid = WebUtility.replaceStr(_pid);
            }
            //规格
            string _pname = context.Server.UrlDecode(context.Request["productName"]);
            // Commas become full-width commas so the name cannot break the comma-separated record
            // layout of the cookie.
            if (!string.IsNullOrEmpty(_pname))
            {
                //过滤字符
                _pname = WebUtility.replaceStr(_pname).Replace(",", "，");
            }
            // typeid is a '|'-separated list of option indexes, one per spec standard in table
            // order, and the trailing '|' is trimmed so the last Split entry is not empty.
            _cart = context.Server.UrlDecode(context.Request["typeid"]);

            if (!string.IsNullOrEmpty(_cart))
            {
                //过滤字符
                _cart = WebUtility.replaceStr(_cart);
                _cart = _cart.TrimEnd("|".ToCharArray());
            }

            //购买的商品数量      
            else if (string.IsNullOrEmpty(_cart) && !string.IsNullOrEmpty(context.Request["proid"]))
            {
                // With a proid but no typeid, option index 1 is picked for the first two
                // standards, so "1|1" selects the second option of each.
                _cart = "1|1";
            }
            // Quantity rules: missing gives "1", values below 1 become 1, and a value that makes
            // the parse throw also falls back to "1".
            string _psum = context.Request["productSum"];
            if (!string.IsNullOrEmpty(_psum))
            {
                _psum = WebUtility.replaceStr(_psum);
                try
                {
                    int _buySum = PRIRONOR.TemplateAction.Util.GetStringToInt32(_psum);
                    if (_buySum < 1)
                    {
                        _buySum = 1;
                    }
                    if (_buySum > PRIRONOR.Web.Old_App_Code.weballname.GetproNo(_pid))
                    {
                    }

                    _psum = _buySum.ToString();
                }
                catch
                {
                    _psum = "1";
                }
            }
            else
            {
                _psum = "1";
            }
            //会员价
            string _pvipprice = context.Request["productVipPrice"];
            if (!string.IsNullOrEmpty(_pvipprice))
            {
                _pvipprice = WebUtility.replaceStr(_pvipprice);
            }
            if (!string.IsNullOrEmpty(_pid))
            {
                // Whenever a product id is present, the client-sent price is overwritten by the
                // stored pro_vipprice; a missing row or NULL gives an empty string, which
                // BuyBindData treats as non-numeric and refuses to add.
                _pvipprice = Convert.ToString(SqlHelper.ExecuteScalar(System.Data.CommandType.Text, "select top 1 pro_vipprice from MT_Pro where pro_id=@pro_id", new SqlParameter("@pro_id", PRIRONOR.TemplateAction.Util.GetStringToInt32(_pid))));
            }
            //按钮变化
            string _buybtn = context.Request["buyBtn"];
            if (!string.IsNullOrEmpty(_buybtn))
            {
                _buybtn = WebUtility.replaceStr(_buybtn);
            }
            //最新购买数量
            string _newsum = context.Request["newsum"];
            if (!string.IsNullOrEmpty(_newsum))
            {
                _newsum = WebUtility.replaceStr(_newsum);
            }
            //删除商品
            string _pd = context.Request["pd"];
            if (!string.IsNullOrEmpty(_pd))
            {
                _pd = WebUtility.replaceStr(_pd);
            }
            string _brand = context.Request["brand"];
            if (!string.IsNullOrEmpty(_brand))
            {
                // Like the name, the brand is stored as one cookie field, so commas are swapped
                // for full-width commas.
                _brand = WebUtility.replaceStr(_brand).Replace(",", "，");
            }
            #region  购物车规格

            //规格
            string _picpath = string.Empty;
            //规格大小
            string titletype = string.Empty;
            // Only a proid that parses to a positive integer triggers the reload from the product
            // table; productID alone keeps the request values.
            if (PRIRONOR.TemplateAction.Util.GetStringToInt32(context.Request["proid"]) > 0)
            {
                using (SqlDataReader sdr = SqlHelper.ExecuteReader("select pro_id,pro_type,pro_vipprice,pro_brandName,pro_picpath,protypeid from MT_Pro where pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(context.Request["proid"])))
                {
                    while (sdr.Read())
                    {
                        _pid = PRIRONOR.TemplateAction.Util.ClearUnSafeString(context.Request["proid"]);
                        // Full-width comma and ampersand keep the name from splitting either the
                        // field list (',') or the record list ('&').
                        _pname = sdr[1].ToString().Replace(",", "，").Replace("&", "＆");
                        _pvipprice = sdr[2].ToString();
                        _brand = sdr[3].ToString().Replace(",", "，").Replace("&", "＆");
                        // The picture path is percent-escaped instead, so it stays usable as a URL
                        // when later placed in an img src.
                        _picpath = sdr[4].ToString().Replace(",", "%2C").Replace("&", "%26");

                        // The product's type supplies a comma-separated list of standard ids that
                        // feeds the IN clause below; an empty value becomes "0".
                        string standardid = Convert.ToString(SqlHelper.ExecuteScalar("select standardid from MT_type where id=" + sdr[5].ToString()));
                        if (string.IsNullOrEmpty(standardid))
                        {
                            standardid = "0";
                        }
                        using (SqlDataReader sdr2 = SqlHelper.ExecuteReader("select standardname,standardtyoe from MT_standard where id in(" + standardid + ")"))
                        {
                            int j = 0;
                            int _sel;
                            while (sdr2.Read())
                            {
                                // Each standard row's option list is split on commas, and option k
                                // is kept when k equals the j-th index from typeid. Example:
                                // typeid "2|0" with standards Color "Red,Green,Blue" and Size
                                // "S,M" gives "Color：Blue|Size：S".
                                for (int k = 0; k < sdr2[1].ToString().Split(',').Length; k++)
                                {
                                    // The bounds check and TryParse skip a standard with no index
                                    // in typeid or a non-numeric index, so that standard adds
                                    // nothing to titletype.
                                    if (j < _cart.Split('|').Length && int.TryParse(_cart.Split('|')[j], out _sel) && k == _sel)
                                    {
                                        titletype += sdr2[0].ToString() + "：" + sdr2[1].ToString().Split(',')[k] + "|";

                                    }
                                }
                                // j counts standard rows, so the j-th typeid entry always pairs
                                // with the j-th row the reader returns.
                                j++;
                            }
                        }

                        //标准判断
                        titletype = titletype.TrimEnd("|".ToCharArray());
                    }
                }
            }
            #endregion
            #region 页面有提交请求时
            // all=del clears the cookie; no table is returned for this request.
            if (context.Request["all"] == "del")
            {

                PRIRONOR.TemplateAction.Util.ClearCookie("cart");

            }
            else
            {
                //购物车数据            
                context.Response.Write(BuyBindData(_pid, _pname, _psum, _brand, _pvipprice, _buybtn, _newsum, _pd, _picpath, titletype));
                #endregion
            }
        }

        #region 购物车数据处理
        /// <summary>
        /// 绑定购物车数据
        /// </summary>
        /// <param name="_pid"></param>商品ID
        /// <param name="_pname"></param>商品名称
        /// <param name="_psum"></param>商品数量
        /// <param name="_brand"></param>商品品牌
        /// <param name="_pvipprice"></param>商品会员价
        /// <param name="_buybtn"></param>按钮变化
        /// <param name="_newsum"></param>最新购买量
        /// <param name="_pd"></param>删除商品
        /// <returns></returns>
        public string BuyBindData(string _pid, string _pname, string _psum, string _brand, string _pvipprice, string _buybtn, string _newsum, string _pd, string _picpath, string titletype)
        {
            #region 变量定义
            //购物数据集
            string _cart = string.Empty;
            //验证会员价是否是数字
            string _isvipprice = "1";
            // A price that is zero, negative or not convertible sets _isvipprice to "0", which
            // blocks the add step below, although the delete and quantity steps still run.
            decimal _pviply = 0;
            try
            {
                _pviply = Convert.ToDecimal(_pvipprice);
                if (_pviply > 0)
                {
                    _isvipprice = "1";
                }
                else
                {
                    _isvipprice = "0";
                }
            }
            catch
            {
                _isvipprice = "0";
            }
            //页面取Cookies
            string _getcooks = PRIRONOR.TemplateAction.Util.GetEncryptCookie("cart");
            //Cookies内容
            string _thishtml = _getcooks;
            #endregion

            #region 购物车数据有提交
            //添加商品，添加页面必须有商品ID
            if (!string.IsNullOrEmpty(_pid) && _isvipprice == "1")
            {
                // An add needs a product id and a positive price; the cart string then gains one
                // record or has an existing record's quantity raised.
                int _xpid = PRIRONOR.TemplateAction.Util.GetStringToInt32(_pid);
                if (string.IsNullOrEmpty(_getcooks))
                {
                    //加商品，但cookies里面为空时
                    _thishtml = _pid + "," + _pname + "," + _brand + "," + _pvipprice + "," + _psum + "," + _picpath + "," + titletype;
                }
                else
                {
                    //判断是否有相应的商品ID存在
                    bool _isbol = false;
                    // Records are matched on the id field alone, so adding the same product with a
                    // different spec updates the existing record.
                    foreach (string _str in _getcooks.Split('&'))
                    {
                        if (_str.Split(',')[0] == _pid)
                        {
                            _isbol = true;
                            break;
                        }
                    }
                    if (_isbol)
                    {
                        #region 商品ID存在，说明是修改
                        string _updateHtml = string.Empty;
                        int _updateSum = 0;
                        //返还拼接后的代码
                        StringBuilder sbhtml = new StringBuilder();
                        foreach (string _htmltr in _getcooks.Split('&'))
                        {
                            if (_htmltr.Split(',')[0] == _pid)
                            {
                                // The new quantity is the sum of the added amount and the stored
                                // one, e.g. 2 added to a stored 3 gives 5.
                                _updateSum = PRIRONOR.TemplateAction.Util.GetStringToInt32(_psum) + PRIRONOR.TemplateAction.Util.GetStringToInt32(_htmltr.Split(',')[4]);
                                using (SqlDataReader dr = SqlHelper.ExecuteReader("select top 1 protypeid from MT_Pro where pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_htmltr.Split(',')[0])))
                                {
                                    while (dr.Read())
                                    {
                                        string standardid = (string)SqlHelper.ExecuteScalar("select standardid from MT_type where id=" + dr[0].ToString());
                                        if (string.IsNullOrEmpty(standardid))
                                        {
                                            standardid = "0";
                                        }

                                    }
                                }

                                // The record is rebuilt from its stored fields, so only the
                                // quantity changes; the name, brand, price, picture and spec
                                // already in the cookie are kept.
                                sbhtml.Append("&" + _htmltr.Split(',')[0] + "," + _htmltr.Split(',')[1] + "," + _htmltr.Split(',')[2] + "," + _htmltr.Split(',')[3] + "," + _updateSum + "," + _htmltr.Split(',')[5] + "," + _htmltr.Split(',')[6]);
                            }
                            else
                            {
                                //其他的商品信息
                                sbhtml.Append("&" + _htmltr);

                            }
                        }
                        _updateHtml = sbhtml.ToString();
                        // Each record was prefixed with '&', so the first character is dropped to
                        // restore the '&'-joined form.
                        if (_updateHtml.Length >= 2)
                        {
                            _updateHtml = _updateHtml.Substring(1);
                        }
                        _thishtml = _updateHtml;
                        #endregion
                    }
                    else
                    {
                        //商品是新加入，
                        _getcooks = _getcooks + "&" + _pid + "," + _pname + "," + _brand + "," + _pvipprice + "," + _psum + "," + _picpath + "," + titletype;
                        _thishtml = _getcooks;
                    }
                }
            }
            #endregion
            #region 商品的删除
            // Deletion keeps every record whose id differs from pd; removing the last record
            // leaves an empty string, which renders the empty-cart row.
            if (!string.IsNullOrEmpty(_pd))
            {
                //商品ID为键值 做删除处理
                string _uphtml = "";
                //返还拼接后的代码
                StringBuilder sbhtml = new StringBuilder();
                foreach (string _htmltr in _getcooks.Split('&'))
                {
                    if (_htmltr.Split(',')[0] != _pd)
                    {
                        sbhtml.Append("&" + _htmltr);
                    }
                }
                // Trimming both ends removes the leading separator left by the loop.
                _uphtml = sbhtml.ToString().TrimEnd('&').TrimStart('&');
                if (string.IsNullOrEmpty(_uphtml))
                {
                    _thishtml = "";
                }
                else
                {
                    _thishtml = _uphtml;
                }
            }
            #endregion
            #region 购物车数量修改
            // newsum holds the posted quantity inputs as one comma-joined value in table order, so
            // entry i belongs to cart record i.
            if (!string.IsNullOrEmpty(_newsum))
            {
                try
                {
                    if (!string.IsNullOrEmpty(_getcooks))
                    {
                        StringBuilder sbhtml = new StringBuilder();
                        // The record count drives both loops, so a newsum with fewer entries than
                        // records throws on Split; the empty catch then leaves _thishtml as it was
                        // before this step.
                        int cookid = _getcooks.Split('&').Length;
                        for (int i = 0; i < cookid; i++)
                        {
                            if (PRIRONOR.TemplateAction.Util.GetStringToInt32(_newsum.Split(',')[i]) > 20)
                            {
                                // Any quantity over 20 triggers the message, and the loop below
                                // still runs after it.
                                webconfigpage.Show_Msg("您选择的商品数量超过20，请重新选择", "?");
                            }
                        }
                        for (int i = 0; i < cookid; i++)
                        {
                            // Each record keeps its fields except the quantity, which is the
                            // posted value raised to at least 1, e.g. "2,0" gives 2 and 1.
                            sbhtml.Append(_getcooks.Split('&')[i].Split(',')[0] + "," + _getcooks.Split('&')[i].Split(',')[1] + "," + _getcooks.Split('&')[i].Split(',')[2] + "," + _getcooks.Split('&')[i].Split(',')[3] + "," + Math.Max(1, PRIRONOR.TemplateAction.Util.GetStringToInt32(_newsum.Split(',')[i])) + "," + _getcooks.Split('&')[i].Split(',')[5] + "," + _getcooks.Split('&')[i].Split(',')[6]);
                            if (i != cookid - 1)
                            {
                                sbhtml.Append("&");
                            }
                        }
                        _thishtml = sbhtml.ToString();
                    }
                }
                catch
                {
                }
            }
            #endregion
            #region form提交数据绑定
            //定义FORM提交的数据集
            StringBuilder sbform = new StringBuilder();
            sbform.Append("<form name='buyForm' method='post' action='/Shopping/Cart.aspx'>");
            sbform.Append("<table border=0 cellpadding=0   cellspacing=1 style='border:solid 0px #EFEFEF' bgcolor='#DEDEDE' align=center style=' font-size:12px' width='100%'>");
            sbform.Append("<tr style=' font-size:12px;font-weight:bold;'  height='35' bgcolor='#EDEDED' align='center'>");
            sbform.Append("<td width='60'  >品牌</td>");
            sbform.Append("<td    >商品名称</td>");
            sbform.Append("<td  >商城价(元)</td>");
            sbform.Append("<td >购买数量</td>");
            sbform.Append("<td style='width:15%;' >小计(元)</td>");
            sbform.Append("<td  width='40' >删 除</td>");
            sbform.Append("</tr>");
            // _fonid numbers the rows so that the element ids fonts, newsum and font line up with
            // the setAmount script calls in the same row.
            int _fonid = 0;
            if (!string.IsNullOrEmpty(_thishtml))
            {
                decimal _price = 0;
                string _viphtml = string.Empty;
                foreach (string _html in _thishtml.Split('&'))
                {


                    sbform.Append("<tr style=' font-size:12px; height:60px;border-bottom:solid 1px #EFEFEF;' bgcolor='#FFFFFF' align='center'>");

                    // The subtotal is price times quantity, e.g. 12.50 × 3 = 37.50, and it is
                    // added into _price for the grand total.
                    decimal _totalprice = Convert.ToDecimal(_html.Split(',')[3]) * Convert.ToInt32(_html.Split(',')[4]);

                    _price += _totalprice;
                    sbform.Append("<td>" + HttpUtility.HtmlEncode(_html.Split(',')[2]) + "</td>");
                    sbform.Append("<td style='text-align:left; '><span style='float:left;'><a style='margin-left:5px;' href='../Product/ProInfo.aspx?id=" + HttpUtility.UrlEncode(_html.Split(',')[0]) + "&classid=" + PRIRONOR.Web.Old_App_Code.weballname.GetClassid(_html.Split(',')[0]) + "' target='parent'><img onerror=\"this.src='/Skins/image/47-47.jpg'\" height=50 width=50 src='" + HttpUtility.HtmlEncode(_html.Split(',')[5]) + "' /></a></span><span style='line-height:20px;'><a  style='margin:5px;' href='../Product/ProInfo.aspx?id=" + HttpUtility.UrlEncode(_html.Split(',')[0]) + "&classid=" + PRIRONOR.Web.Old_App_Code.weballname.GetClassid(_html.Split(',')[0]) + "' target='parent'>" + HttpUtility.HtmlEncode(PRIRONOR.TemplateAction.Util.GetSomeString(_html.Split(',')[1], 25)) + "</a><br/><p style=\"margin-top:5px; margin-left:5px; color:#3366CC\">&nbsp;" + HttpUtility.HtmlEncode(_html.Split(',')[6]) + "</p></span></td>");

                    // The proLiit value, "1" when empty, is passed as the last argument to
                    // setAmount.modify and setAmount.add in the quantity cell.
                    string _prolimiy = Convert.ToString(SqlHelper.ExecuteScalar("select top 1 proLiit from MT_Pro where pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_html.Split(',')[0])));
                    if (string.IsNullOrEmpty(_prolimiy))
                    {
                        _prolimiy = "1";
                    }

                    sbform.Append("<td><font id='fonts" + _fonid + "'>" + HttpUtility.HtmlEncode(_html.Split(',')[3]) + "</font></td>");
                    // The keypress handler rejects keys outside the 0–9 range, and maxlength
                    // limits the box to three digits.
                    sbform.Append("<td><div style='padding-top:3px'><span style='line-height:10px;border:1px solid #DBDBDB;'><a class='redu' onclick=\"setAmount.reduce('#newsum" + _fonid + "'," + _fonid + ")\" href='#'>-</a></span>&nbsp;<input style='width:40px;text-align:center;'type='text' id='newsum" + _fonid + "' name='newsum' maxlength='3' size='5' value='" + _html.Split(',')[4] + "' onblur=\"setAmount.modify('#newsum" + _fonid + "'," + _fonid + "," + _prolimiy + ")\"   onKeypress='if (event.keyCode < 48 || event.keyCode > 57) event.returnValue = false;'  style='border:solid 1px #ff7505'>&nbsp;<span style='line-height:10px;border:1px solid #DBDBDB;'><a class='redu' onclick=\"setAmount.add('#newsum" + _fonid + "'," + _fonid + "," + _prolimiy + ");return false;\" href='#'>+</a></span></div></td>");
                    sbform.Append("<td style='width:15%;'>金额:<font id='font" + _fonid + "' style='color:red'>" + _totalprice.ToString() + "</font></td>");
                    // The delete link posts the record id as pd, which the delete step above
                    // handles.
                    sbform.Append("<td><div style='cursor:pointer' onmouseover=\"this.style.cursor='hand'\" onclick='location.href=\"/Shopping/Cart.aspx?pd=" + HttpUtility.UrlEncode(_html.Split(',')[0]) + "\"'><font color='red'>×</font></div></td>");
                 
sbform.Append("</tr>");
_fonid++;


}
decimal _vipDiscount = 0;
// Without a userid cookie the visitor keeps this default name and a zero discount, so the total is
// shown without a multiplier.
string _memberName = "游客";
string _counttotalPrice = string.Empty;
if (!string.IsNullOrEmpty(PRIRONOR.TemplateAction.Util.GetCookie("userid")))
{
    // gradetage is a fraction of the full price, e.g. 0.85, which is shown as "85%" and gives
    // 100.00 × 0.85 = 85.00.
    _vipDiscount = Convert.ToDecimal(SqlHelper.ExecuteScalar("select top 1 (select top 1 gradetage from MT_grade as g where u.u_grade=g.id) from MT_User as u where u_ID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid"))));
    _counttotalPrice = _price.ToString() + " X " + Convert.ToInt32(_vipDiscount * 100) + "% <font style='color:red'>￥" + Convert.ToDouble(_price * _vipDiscount).ToString("0.00") + "</font>";
    _memberName = (string)SqlHelper.ExecuteScalar("select top 1 (select top 1 gradeName from MT_grade as g where u.u_grade=g.id) from MT_User as u where u_ID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid")));
}
else
{
 
     _counttotalPrice = "<font style='color:red'>￥" + Convert.ToDouble(_price).ToString("0.00") + "</font>";
}
   sbform.Append("<tr bgcolor='white'>");
                sbform.Append("<td colspan='6' align='right' height='40'>");
                string _discountDesc = string.Empty;
                // A rate that rounds to 100% or 0% is reported as no discount. Otherwise the rate
                // × 10 is shown with one decimal, so 0.85 gives "8.5".
                if (Convert.ToInt32(_vipDiscount * 100) == 100 || Convert.ToInt32(_vipDiscount * 100) == 0)
                {
                    _discountDesc = "您现在无折扣优惠";
                }
                else
                {
                    _discountDesc = "您现在享有" + Convert.ToDouble(_vipDiscount * 10).ToString("0.0") + "折优惠";
                }
                sbform.Append("<span>您是" + _memberName + "，" + _discountDesc + "</span>&nbsp;&nbsp;金额总计：<font>" + _counttotalPrice + "</font>&nbsp;&nbsp;");
                sbform.Append("</td>");
                sbform.Append("</tr>");
                sbform.Append("</tr>");
                sbform.Append("<tr bgcolor='white'>");
                sbform.Append("<td colspan='6' height='100'>");
                sbform.Append("&nbsp;&nbsp;&nbsp;");
                // The submit button posts the form to Cart.aspx with buyBtn and every newsum
                // input, which feeds the quantity step on the next request.
                sbform.Append("<input type='submit' name='buyBtn' value='更新购物数量' class='buttonBg'>");
                sbform.Append("&nbsp;&nbsp;&nbsp;");
                sbform.Append("<input type='button' onclick='parent.location.href=\"/Shopping/Cart.aspx?all=del\"'  name='continueGo' value='清空购物车' class='buttonBg'>");
                sbform.Append("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                sbform.Append("<input type='button' onclick=\"location.href='/'\"  name='continueGo' value='继续购物' class='buttonBg'>");
                sbform.Append("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                sbform.Append("<input type='button' onclick='parent.location.href=\"/Shopping/CheckBuy.aspx\"' name='continueGo' value='去收银台' class='buttonBg'>");
                sbform.Append("</td>");
                sbform.Append("</tr>");
            }
            else
            {
                // Shown when _thishtml is empty, after an empty cookie, a delete of the last item
                // or a failed add to an empty cart.
                sbform.Append("<tr style=' font-size:12px'><td  bgcolor='white' colspan='6' height='30' style='padding:5px;text-align:center;'> 您的购物车内暂无任何商品！ </td></tr>");
            }
            sbform.Append("</table></form>");
            int _countsum = 0;
            // The cart string is saved on every non-clear request, including an empty one, by
            // passing it through GetEncryptString and then UrlEncode.
            PRIRONOR.TemplateAction.Util.SetULoginCookie("cart", HttpContext.Current.Server.UrlEncode(PRIRONOR.TemplateAction.Util.GetEncryptString(_thishtml)));
            //计算总的数量
            try
            {
                // Sums the quantity field over all records; for an empty cart the single empty
                // record has no field 4, so the catch sets the sum to 0.
                foreach (string _html in _thishtml.Split('&'))
                {
                    _countsum += PRIRONOR.TemplateAction.Util.GetStringToInt32(_html.Split(',')[4]);
                }

            }
            catch
            {
                _countsum = 0;
            }
            return sbform.ToString();
            #endregion

        }

        #endregion

        /// <summary>
        /// Returns false, so the handler instance is not kept for reuse between requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
