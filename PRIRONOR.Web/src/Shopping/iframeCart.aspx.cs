/*
 * Keeps a shopping cart as one session string and renders it as an HTML form. Page_Load reads the
 * request values on a non-postback request, tidies them and passes them to BuyBindData.
 * BuyBindData then changes Session["cart"] in up to three steps, in this order: add or merge a
 * product, delete a product by id, and overwrite all quantities. It then writes the cart as a
 * table into myCart. Each cart entry is "id,name,brand,price,quantity", and entries are joined
 * with '&'. The rendered form and its delete links call this page again, so their values drive the
 * next request's steps.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRIRONOR.BLL;
using PRIRONOR.Common;

namespace PRIRONOR.Web.Shopping {
    /// <summary>
    /// 描述：购物车
    /// </summary>
    public class iframeCart : System.Web.UI.Page {

        /// <summary>
        /// Receives the whole generated cart markup, which is assigned once at the end of
        /// BuyBindData.
        /// </summary>
        protected System.Web.UI.WebControls.Label myCart;

        protected void Page_Load(object sender, EventArgs e) {

            // Every cart action arrives as a request value, and the Request indexer looks it up in
            // the query string and then in the posted form fields.
            if (!IsPostBack) {

                //产品id
                string _pid = Request["productID"];
                if (!String.IsNullOrEmpty(_pid)) {
                    _pid = WebUtility.replaceStr(_pid);
                }
                //产品名称
                string _pname = Server.UrlDecode(Request["productName"]);
                if (!String.IsNullOrEmpty(_pname)) {
                    _pname = WebUtility.replaceStr(_pname);
                    try {
                        // Commas separate the fields of a cart entry, so a comma in a name would
                        // shift brand, price and quantity one place to the right, while a
                        // full-width comma is stored as plain text.
                        _pname = _pname.Replace(",", "，");
                    }
                    catch {
                    }
                }
             
                //产品数量
                string _psum = Request["productSum"];
                // A missing quantity, one that fails int.Parse, or a negative one becomes "1", but
                // zero is kept: "-3" becomes "1", "abc" becomes "1", and "0" stays "0".
                if (!String.IsNullOrEmpty(_psum)) {
                    _psum = WebUtility.replaceStr(_psum);
                    try {
                        int testsum=int.Parse(_psum);
                        if (testsum < 0) {
                            _psum = "1";
                        }
                    }
                    catch {                
                        _psum = "1";
                    }
                }
                else {
                    _psum = "1";
                }
                //会员价
                string _pvipprice = Request["productVipPrice"];
                if (!String.IsNullOrEmpty(_pvipprice)) {
                    _pvipprice = WebUtility.replaceStr(_pvipprice);
                }           
                //按钮值
                string _buybtn = Request["buyBtn"];
                if (!String.IsNullOrEmpty(_buybtn)) {
                    _buybtn = WebUtility.replaceStr(_buybtn);
                }              
                //新增量
                string _newsum = Request["newSum"];
                if (!String.IsNullOrEmpty(_newsum)) {
                    _newsum = WebUtility.replaceStr(_newsum);
                }
                //删除产品名称
                string _pd = Request["pd"];
                if (!String.IsNullOrEmpty(_pd)) {
                    _pd = WebUtility.replaceStr(_pd);
                }

                //品牌
                string _brand = Request["brand"];
                if (!String.IsNullOrEmpty(_brand)) {
                    _brand = WebUtility.replaceStr(_brand);
                    // The brand is also stored as a comma-separated field, so it gets the same
                    // comma replacement as the name.
                    _brand = _brand.Replace(",", "，");
                }
                try {
                    BuyBindData(_pid,_pname,_psum,_brand,_pvipprice, _buybtn, _newsum, _pd);
                }
                catch {
                }           
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BuyBindData(string _pid, string _pname, string _psum, string _brand, string _pvipprice, string _buybtn, string _newsum,string _pd) {

            //判断是否有商品
            string _ok="1";
            // A product is added only if its member price parses as a decimal above zero: "12.50"
            // passes, "0" fails, and an empty string throws and also fails.
            try{
                decimal ptem = Convert.ToDecimal(_pvipprice);
                if(ptem > 0){
                    _ok = "1";
                }
                else{
                    _ok = "0";
                }
            }
            catch
            {
                _ok = "0";                
            }

            //创建购物车
            if (!String.IsNullOrEmpty(_pid) && _ok=="1")
            {
                try
                {
                    // This parse works as a check: a non-numeric id throws, and the catch around
                    // it leaves the cart unchanged.
                    int pp = int.Parse(_pid);
                    if (Session["cart"] == null)
                    {
                        // The first product creates the cart as a single entry in the order id,
                        // name, brand, price, quantity.
                        Session["cart"] =_pid+","+_pname+","+_brand+","+_pvipprice+","+ _psum;
                    }
                    else
                    {
                        string _cart = Session["cart"].ToString();
                        bool blog = false;
                        // Only the first field, the product id, is compared when looking for an
                        // existing entry.
                        foreach (string t0 in _cart.Split('&'))
                        {
                            if (t0.Split(',')[0] == _pid)
                            {
                                blog = true;
                                break;
                            }
                        }
                        //更新商品
                        if (blog == true)
                        {
                            string _cartnew = "";

                            //重新计算数量
                            StringBuilder _button2 = new StringBuilder();
                            foreach (string t0 in _cart.Split('&'))
                            {
                                if (t0.Split(',')[0] == _pid)
                                {
                                    // A merge adds the requested quantity to the stored one and
                                    // keeps the stored name, brand and price. For example, stored
                                    // "7,Tea,X,10,2" with _psum "3" becomes "7,Tea,X,10,5".
                                    int sumaaa = int.Parse(_psum) + int.Parse(t0.Split(',')[4]);
                                    _button2.Append("&" + t0.Split(',')[0] + "," + t0.Split(',')[1] + "," + t0.Split(',')[2] + "," + t0.Split(',')[3]
                                    + "," + sumaaa);
                                }
                                else
                                {
                                    _button2.Append("&" + t0);
                                }
                            }
                            _cartnew = _button2.ToString();
                            // Each rebuilt entry was given a leading '&', so the first character
                            // is removed to keep the usual format.
                            if (_cartnew.Length >= 2)
                            {
                                _cartnew = _cartnew.Substring(1);
                            }                
                            Session["cart"] = _cartnew;
                        }
                        //新增添商品
                        else
                        {

                            // A product id not yet in the cart is appended as a new '&'-separated
                            // entry.
                            Session["cart"] = Session["cart"] + "&" + _pid + "," + _pname +  "," + _brand + "," + _pvipprice  + "," + _psum;
                        }
                    }
                }
                catch { }
            }


            //删除产品
            if (!String.IsNullOrEmpty(_pd))
            {
                try
                {
                    string _cartnew = "";
                    //重新计算数量
                    StringBuilder _button2 = new StringBuilder();
                    // If there is no cart, ToString on null throws, and the catch skips the
                    // deletion.
                    string _cart = Session["cart"].ToString();
                    foreach (string t0 in _cart.Split('&'))
                    {
                        // Every entry whose id equals _pd is removed, and all other entries are
                        // copied unchanged.
                        if (t0.Split(',')[0] != _pd)
                        {
                            _button2.Append("&" + t0);
                        }
                    }
                    _cartnew = _button2.ToString();
                    if (_cartnew.Length >= 2)
                    {
                        _cartnew = _cartnew.Substring(1);
                    }

                    //赋值
                    if (String.IsNullOrEmpty(_cartnew))
                    {
                        // When the last entry is removed, the session value is cleared, so the
                        // page shows the empty-cart message and the next add starts a new cart at
                        // the first-product branch.
                        Session["cart"] = null;
                    }
                    else
                    {
                        Session["cart"] = _cartnew;
                    }
                }
                catch { }
            }

            //更新购物车
            if (!String.IsNullOrEmpty(_buybtn) && !String.IsNullOrEmpty(_newsum))
            {
                try
                {
                    if (Session["cart"] != null)
                    {
                        //重新设置产品信息
                        StringBuilder _newcart0 = new StringBuilder();
                        string _cart = Session["cart"].ToString();
                        int length = _cart.Split('&').Length;
                        for (int i0 = 0; i0 < length; i0++)
                        {
                            _newcart0.Append(
                            _cart.Split('&')[i0].Split(',')[0] + "," + _cart.Split('&')[i0].Split(',')[1] + "," + _cart.Split('&')[i0].Split(',')[2] + "," + _cart.Split('&')[i0].Split(',')[3]
                            + "," + Math.Max(1, int.Parse(_newsum.Split(',')[i0])));
                            if (i0 != length - 1)
                            {
                                _newcart0.Append("&");
                            }
                        }
                        // The session is written only after every entry has been rebuilt, so a
                        // failure part-way through keeps the old cart.
                        Session["cart"] = _newcart0.ToString();
                    }
                }
                catch { }
            }


            StringBuilder _button = new StringBuilder();
            // The form posts back to this page, with the path prefixed by
            // Application["webInstallDir"].
            _button.Append("<form name='buyForm' method='post' action='" + Application["webInstallDir"].ToString() + "Shopping/iframeCart.aspx'>");
            _button.Append("<table border=0 cellpadding=0   cellspacing=1 style='border:solid 0px #9DCDEF' bgcolor='#FFD9E4' align=center width='100%'>");
            _button.Append("<tr><td height='1' colspan='6' bgcolor='#BBD9B5'></td></tr>");
            _button.Append("<tr   height='30'  style='font-weight:bold; ' bgcolor='#EFF6ED' align='center'>");
            _button.Append("<td width='35'  >品牌</td>");
            _button.Append("<td    >商品名称</td>");
            _button.Append("<td  >会员单价(元)</td>");
            _button.Append("<td   >购买数量</td>");
            _button.Append("<td    >小计(元)</td>");
            _button.Append("<td width='28'    >删除</td>");
            _button.Append("</tr>");
            //返回信息
            if (Session["cart"] != null)
            {
                //总金额
                decimal sum2 = 0;

                foreach (string t0 in Session["cart"].ToString().Split('&'))
                {
                    _button.Append("<tr bgcolor='#F1F4FA' align='center'>");
                    // The row subtotal is price times quantity, for example 10.5 × 3 = 31.5, and
                    // sum2 adds up all the rows for the total.
                    decimal sum1 = (Convert.ToDecimal(t0.Split(',')[3]) * Convert.ToInt32(t0.Split(',')[4]));
                    sum2 = sum2 + sum1;
                    _button.Append("<td>" + t0.Split(',')[2] +
                    "</td>");
                    _button.Append("<td><a href='../Product/ProductInfo.aspx?id=" + t0.Split(',')[0] + "' target='parent'>" + t0.Split(',')[1] + "</a></td>");
                    _button.Append("<td>" + t0.Split(',')[3] + "</td>");
                    // Every row's input uses the name "newsum", so submitting the form sends them
                    // as one comma-joined list; the key filter and maxlength 3 limit typing to up
                    // to three digits.
                    _button.Append("<td><input type='text' name='newsum' maxlength='3' size='5' value='" + t0.Split(',')[4]
                    + "'   onKeypress='if (event.keyCode < 48 || event.keyCode > 57) event.returnValue = false;'" + "  style='border:solid 1px #ff7505'></td>");
                    _button.Append("<td>金额:" + sum1.ToString() + "</td>");
                    // Clicking the cross loads this page again with pd set to the row's id, which
                    // runs the deletion step.
                    _button.Append("<td><div onmouseover=\"this.style.cursor='hand'\" onclick='location.href=\"" + Application["webInstallDir"].ToString() + "Shopping/iframeCart.aspx?pd=" + t0.Split(',')[0]
                    + "\"'><font color='red'>×</font></div></td>");
                    _button.Append("</tr>");
                }
                _button.Append("<tr bgcolor='white'>");
                _button.Append("<td colspan='6' align='right' height='22'>");
                _button.Append("金额总计：￥" + sum2.ToString() + "&nbsp;&nbsp;");
                _button.Append("</td>");
                _button.Append("</tr>");
                _button.Append("</td>");
                _button.Append("</tr>");
                _button.Append("<tr bgcolor='white'>");
                _button.Append("<td colspan='6' height='30'>");
                _button.Append("&nbsp;&nbsp;&nbsp;");
                _button.Append("<input type='submit' name='buyBtn' class='buttonBg' value='更新购物数量'>");
                _button.Append("&nbsp;&nbsp;&nbsp;");
                _button.Append("&nbsp;&nbsp;&nbsp;");
                // The checkout button sends the parent window to CheckBuy.aspx instead of loading
                // it inside this frame.
                _button.Append("<input type='button' onclick='parent.location.href=\"" + Application["webInstallDir"].ToString() + "Shopping/CheckBuy.aspx\"' name='continueGo' value='去收银台' class='buttonBg'>");
                _button.Append("</td>");
                _button.Append("</tr>");

            }
            else
            {
                _button.Append("<tr><td bgcolor='white' colspan='6' height='30' style='padding:5px'> 您的购物车内暂无任何商品！ </td></tr>");
            }
            _button.Append("</table>");
            _button.Append("</form>");

            // The label receives the finished markup as its text.
            myCart.Text = _button.ToString();
        }
    }
}
