/*
 * Runs the checkout page: it shows the session cart, the enabled payment and delivery options and,
 * for a logged-in member, fills the buyer form from MT_User. The cart lives in Session["cart"] as
 * a string of '&'-separated entries, each a comma list whose fields 0 to 4 are read as product id,
 * name, the value shown in the first column, unit price and quantity. A first button click
 * validates the form and, for a visitor without a userid cookie, rejects a login name or email
 * already in MT_User before swapping to the confirmation panel. A second click registers that
 * visitor through Reg_Do, writes one MT_Cart row and one MT_Order row per item, clears the cart
 * and redirects to BuyOrder.aspx.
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
using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;

namespace PRIRONOR.Web.Shopping
{
    public partial class CheckBuy : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so without a cart nothing below
            // runs, on first requests and postbacks alike.
            if (Session["cart"] == null)
            {
                Response.Redirect("Cart.aspx");
            }

            // Filling the form and building the three HTML blocks happen only on the first
            // request, not on postbacks.
            if (!IsPostBack)
            {
                // Each buyer input is passed once to WebUtility.WebControlOnblur before any values
                // are filled in.
                WebUtility.WebControlOnblur(lname);
                WebUtility.WebControlOnblur(email);
                WebUtility.WebControlOnblur(rname);
                WebUtility.WebControlOnblur(tel);
                WebUtility.WebControlOnblur(addr);
                WebUtility.WebControlOnblur(qq);
                WebUtility.WebControlOnblur(msn);
                WebUtility.WebControlOnblur(fax);
                WebUtility.WebControlOnblur(homeurl);
                WebUtility.WebControlOnblur(post);


                // A non-empty userid cookie marks a logged-in member; visitors fall through with
                // empty fields and only the three HTML blocks are built.
                if (!string.IsNullOrEmpty(PRIRONOR.BLL.Cookie.getCookie(0, "userid")))
                {
                    //如果是会员 则直接填入会员资料
                    if (Session["cart"] != null)
                    {
                       
                        // The cookie username is shown first and the box is disabled so a member
                        // cannot change the login name; BindDataVip then overwrites the text with
                        // u_Name when its lookup succeeds.
                        lname.Text = PRIRONOR.BLL.Cookie.getCookie(0, "username");
                        lname.BorderStyle = BorderStyle.None;
                        lname.Enabled = false;
                        // If the cookie value is not an integer, int.Parse in BindDataVip throws
                        // inside that method's own try, so the form keeps just the login name.
                        BindDataVip(PRIRONOR.BLL.Cookie.getCookie(0, "userid"));
                        
                    }
                    else
                    {
                        Response.Redirect("Cart.aspx");
                    }
                }
                // The three blocks are HTML strings assigned to controls; the payment and delivery
                // radios are read back in orderGo_Click through Request["payid"] and
                // Request["deliveryid"].
                buyInfo.Text = BindDataCart();
                paytype.Text = BindDataPayType();
                 delivery.Text = BindDataDelivery();
            }
        }

        /// <summary>
        /// Builds one bordered table per MT_PayOnLine row with pay_IsOpen=1: a radio named payid
        /// whose value is pay_ID, the pay_Name label, and the pay_MiaoShu text beneath it. Any
        /// exception is swallowed and whatever HTML was built so far is returned, so a failed query
        /// yields an empty string and no radio at all.
        /// </summary>
        public string BindDataPayType()
        {
            StringBuilder temptran = new StringBuilder();
            
            try
            {
               SqlDataReader sdr= SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,"select pay_ID,pay_Name,pay_MiaoShu from MT_PayOnLine where  pay_IsOpen=1");

               // i counts rendered rows so only the first radio gets the checked attribute; with
               // three open methods, row 0 is preselected and rows 1 and 2 are not.
               int i = 0;
               while(sdr.Read())
               {
                   temptran.Append("<table border='0' cellpadding='0' cellspacing='0' align='center' width='100%' bgcolor='white' style='border:solid 1px #C5C5C5'>");
                   temptran.Append("<tr><td height='5'></td></tr>");
                   // Column 0 (pay_ID) becomes the posted value and column 1 the label, following
                   // the order of the select list.
                   temptran.Append("<tr><td style='padding:2px 2px 2px 5px; color:#FF5A00;font-weight:bold'><input type='radio' name='payid' value='"+sdr[0].ToString()+"'");
                   if (i == 0)
                   {
                       temptran.Append("checked");
                   }
                   temptran.Append(">&nbsp;" + sdr[1].ToString()+"</td></tr>");
                   temptran.Append("<tr><td style='padding:2px 2px 2px 15px'>" + sdr[2].ToString() + "</td></tr>");
                   temptran.Append("</table><br>");
                   i++;
               }
               sdr.Close();
            }
            catch { }

            return temptran.ToString();
        }

        /// <summary>
        /// Same layout as BindDataPayType, for MT_Delivery rows with flag=1, reading columns by
        /// name: id for the deliveryid radio value, dname as the label and ddes as the description.
        /// Failures are swallowed the same way, leaving the HTML built so far.
        /// </summary>
        public string BindDataDelivery()
        {
            StringBuilder temptran = new StringBuilder();

            try
            {
                SqlDataReader sdr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select *   from MT_Delivery where  flag=1");

                int i = 0;
                while (sdr.Read())
                {
                    temptran.Append("<table border='0' cellpadding='0' cellspacing='0' align='center' width='100%' bgcolor='white' style='border:solid 1px #C5C5C5'>");
                    temptran.Append("<tr><td height='5'></td></tr>");
                    temptran.Append("<tr><td style='padding:2px 2px 2px 5px; color:#FF5A00;font-weight:bold'><input type='radio' name='deliveryid' value='" + sdr["id"].ToString() + "'");
                    // The first delivery row is preselected; if no row has flag=1 no radio is
                    // posted and orderGo_Click falls back to "1".
                    if (i == 0)
                    {
                        temptran.Append("checked");
                    }
                    temptran.Append(">&nbsp;" + sdr["dname"].ToString() + "</td></tr>");
                    temptran.Append("<tr><td style='padding:2px 2px 2px 15px'>" + sdr["ddes"].ToString() + "</td></tr>");
                    temptran.Append("</table><br>");
                    i++;
                }
                sdr.Close();
            }
            catch { }

            return temptran.ToString();
        }

        /// <summary>
        /// Fills the buyer form from the MT_User row whose u_ID equals the parsed id. The loop runs
        /// at most once because of top 1; with no matching row the controls keep their current
        /// values. Any failure, including a non-numeric id, is swallowed and ends the method at
        /// that point.
        /// </summary>
        public void BindDataVip(string _uid)
        {
            try
            {
                SqlDataReader sdr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,
                   "select top 1  * from MT_User where u_ID=" + int.Parse(_uid));
                while (sdr.Read())
                {
                    lname.Text = sdr["u_Name"].ToString();
                    email.Text = sdr["u_Email"].ToString();
                    // sex is a list control (orderGo_Click reads its SelectedValue), so assigning
                    // Text selects the item whose value equals u_Sex.
                    sex.Text = sdr["u_Sex"].ToString();
                    rname.Text = sdr["u_RName"].ToString();
                    tel.Text = sdr["u_Tel"].ToString();
                    addr.Text = sdr["u_Addr"].ToString();
                    qq.Text = sdr["u_QQ"].ToString();
                    msn.Text = sdr["u_MSN"].ToString();
                    fax.Text = sdr["u_Fax"].ToString();
                    post.Text = sdr["u_Post"].ToString();
                    homeurl.Text = sdr["u_HomeUrl"].ToString();
                   
                }
                sdr.Close();
            }
            catch { }

        }

        /// <summary>
        /// First checkout step: after the page validators pass, checks the buyer data and, if
        /// acceptable, hides userInfoPanel, shows userBuyInfoPanel and fills the cart and buyer
        /// summaries for confirmation. Nothing is written to the database here; orderGo_Click does
        /// that.
        /// </summary>
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            

            // When any validator fails, the click does nothing further and the form shows the
            // validator messages.
            if (this.Page.IsValid)
            {
                #region //判定 用户账号是否重复+邮箱地址是否重复
                // Only visitors without a userid cookie are checked for duplicates, because they
                // will be registered as new users on submit; members go straight to the
                // confirmation step in the else branch.
                if (string.IsNullOrEmpty(PRIRONOR.BLL.Cookie.getCookie(0, "userid")))
                {
                   

                    try
                    {
                        bool isExits = false;

                        bool isEmailExits = false;
                        // The name goes through WebUtility.replaceStr, the same transform
                        // orderGo_Click applies before Reg_Do, so this count tests the value that
                        // will be inserted.
                        int isex = (int)SqlHelper.ExecuteScalar(
                            SqlHelper.ConnectionStringLocalTransaction,
                            CommandType.Text,
                            "select count(*) from MT_User where u_Name=@u_Name",
                            new SqlParameter[] { new SqlParameter("@u_Name", WebUtility.replaceStr(lname.Text)) });
                        if (isex > 0)
                        {
                            isExits = true;
                        }



                        // Email goes through replaceTextareaStr, again matching what orderGo_Click
                        // passes to Reg_Do.
                        int _isex = (int)SqlHelper.ExecuteScalar(
                               SqlHelper.ConnectionStringLocalTransaction,
                               CommandType.Text,
                               "select count(*) from MT_User where u_Email=@u_Email",
                               new SqlParameter[] { new SqlParameter("@u_Email", WebUtility.replaceTextareaStr(email.Text)) });
                        if (_isex > 0)
                        {
                            isEmailExits = true;
                        }




                        // A taken login name is reported first; the email message appears only
                        // when the name is free. A new name with an existing email gives the email
                        // message, while a taken name gives the name message whatever the email
                        // is.
                        if (!isExits)
                        {
                            msg.Text = "";
                            if (isEmailExits)
                            {
                                msg.Text = "用户资料信息中存在无效内容！原因可能是：该Email(电子邮箱)地址已经被人使用，请另换一个！";
                            }
                            else
                            {
                                msg.Text = "";
                                userInfoPanel.Visible = false;
                                userBuyInfoPanel.Visible = true;

                                // The session can expire between page load and this click; without
                                // a cart the user is sent back to Cart.aspx.
                                if (Session["cart"] != null)
                                {
                                    //购物车详情
                                    buyInfo.Text = BindDataCart();

                                    //购物者信息
                                    userInfoList.Text = BindDataUserInfo();
                                }
                                else
                                {
                                    Response.Redirect("Cart.aspx");
                                }
                            }
                        }
                        else
                        { 
                            msg.Text = "用户资料信息中存在无效内容！原因可能是：该登录帐号已经被人使用，请另换一个！";
                        }
                    }
                    catch
                    {
                        // A database failure in either count lands here and shows an alert that
                        // sends the browser to the application's webInstallDir.
                        alert.showAndGo("购物操作失败！异常情况！", HttpContext.Current.Application["webInstallDir"].ToString());
                    }

                }
                #endregion
                else
                {

                    // Members skip the duplicate checks since they already have an MT_User row;
                    // the panel switch and summaries match the visitor path.
                    msg.Text = "";
                    userInfoPanel.Visible = false;
                    userBuyInfoPanel.Visible = true;

                    if (Session["cart"] != null)
                    {
                        //购物车详情
                        buyInfo.Text = BindDataCart();

                        //购物者信息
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
        /// Renders the cart as an HTML table and sums the total. Each entry gets a row only when
        /// its quantity field is not the text "0", and its subtotal is price times quantity. For
        /// "12,Pen,X,2.50,3" the row shows X, Pen, 2.50, 3 and 7.50, and the total line includes
        /// 7.50. Returns an empty string without a cart.
        /// </summary>
        public string BindDataCart()
        {
            if (Session["cart"] != null)
            {
                StringBuilder temptran = new StringBuilder();

                temptran.Append("<table border=0 cellpadding=0   cellspacing=1 style='border:solid 0px #9DCDEF' bgcolor='#FBE1E6' align=center width='100%'>");
                temptran.Append("<tr><td height='1' colspan='7' bgcolor='#F98EAE'></td></tr>");
                temptran.Append("<tr   height='30'  style='font-weight:bold' bgcolor='#FBE1E6' align='center'>");
                temptran.Append("<td width='35'  >品牌</td>");
                temptran.Append("<td >商品名称</td>");
                temptran.Append("<td >会员单价(元)</td>");
                temptran.Append("<td >购买数量</td>");
                temptran.Append("<td  >小计(元)</td>");
                temptran.Append("</tr>");

                if (Session["cart"] != null)
                {
                    decimal amount = new decimal(0);
                    string[] prodArr = Session["cart"].ToString().Split('&');

                    foreach (string prod in prodArr)
                    {
                        // Skipping compares the raw text with "0"; an entry with fewer than five
                        // comma fields throws out of this method, since nothing here catches it.
                        if (prod.Split(',')[4] != "0")
                        {
                             temptran.Append("<tr bgcolor='#F1F4FA' align='center' height='20'>");
                        // Convert.ToDecimal and Convert.ToInt32 use the server's current culture,
                        // so the price text must use its decimal separator.
                        decimal price = System.Convert.ToDecimal(prod.Split(',')[3]);//价格

                        decimal multAmount = price * System.Convert.ToInt32(prod.Split(',')[4]);
                        amount += multAmount;


                        temptran.Append("<td>" + prod.Split(',')[2] + "</td>");


                        temptran.Append("<td>" + prod.Split(',')[1] + "</td>");
                        temptran.Append("<td>" + prod.Split(',')[3] + "</td>");
                        temptran.Append("<td style='color:red'>" + prod.Split(',')[4] + "</td>");
                        temptran.Append("<td>金额:" + multAmount + "</td>");

                        temptran.Append("</tr>");

                        }
                       
                        
                    }
                    temptran.Append("<tr bgcolor='white'>");
                    // amount uses decimal's default formatting, so it keeps the scale of the
                    // inputs, for example 7.50 rather than 7.5.
                    temptran.Append("<td colspan='5' align='right' height='22'>总计:￥" + amount + "&nbsp;&nbsp;</td>");
                    temptran.Append("</tr>");
                    temptran.Append("</td>");
                    temptran.Append("</tr>");
                }

                temptran.Append("</table>");
                return temptran.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Builds the read-only buyer summary from the current control values: login name, receiver
        /// name and sex, two phone numbers, address, postcode, email and the note typed in telldes.
        /// Values are inserted as the controls hold them, not in the replaceStr-processed form
        /// saved later.
        /// </summary>
        public string BindDataUserInfo()
        {
            StringBuilder temptran = new StringBuilder();
            temptran.Append("<table border=0 cellpadding=0   cellspacing=1 style='border:solid 1px #E7E7E7;padding:2px 2px 2px 5px' bgcolor='#F1F4FA'  align=center width='714'>");
            temptran.Append("<tr height='22'  >");
            temptran.Append("<td>");
            temptran.Append("用户登录名(帐号)： " + lname.Text);
            temptran.Append("</td>");
            temptran.Append("<td>");
            temptran.Append("</td>");
            temptran.Append("</tr>");

            temptran.Append("<tr height='22'  bgcolor='#FCFCFC' >");
            temptran.Append("<td>");
            temptran.Append("收货人姓名： " + rname.Text);
            temptran.Append("</td>");
            temptran.Append("<td>");
            // sex.Text returns the value of the selected item.
            temptran.Append("性别： " + sex.Text);
            temptran.Append("</td>");
            temptran.Append("</tr>");

            temptran.Append("<tr height='22' >");
            temptran.Append("<td colspan='2'>");
            temptran.Append("联系电话： " + tel.Text);
            temptran.Append("</td>");
            temptran.Append("</tr>");

            temptran.Append("<tr height='22'   bgcolor='#FCFCFC' >");
            temptran.Append("<td colspan='2'>");
            temptran.Append("联系电话2： "+tel2.Text);
            temptran.Append("</td>");
            temptran.Append("</tr>");

            temptran.Append("<tr height='22'  >");
            temptran.Append("<td  colspan='2'> ");
            temptran.Append("收货人联系地址："+addr.Text);
            temptran.Append("</td>");
            temptran.Append("</tr>");

            temptran.Append("<tr height='22'   bgcolor='#FCFCFC'  >");
            temptran.Append("<td>");
            temptran.Append("邮政编码："+post.Text);
            temptran.Append("</td>");
            temptran.Append("<td>");
            temptran.Append("</td>");
            temptran.Append("</tr>");

            temptran.Append("<tr height='22'  >");
            temptran.Append("<td colspan='2'>");
            temptran.Append("收货人电子邮箱： "+email.Text);
            temptran.Append("</td>");
            temptran.Append("</tr>");

            temptran.Append("<tr height='22'   bgcolor='#FCFCFC'   >");
            temptran.Append("<td colspan='2'>");
            temptran.Append("备注信息： ");
            temptran.Append("</td>");
            temptran.Append("</tr>");

            temptran.Append("<tr height='22'    bgcolor='#FCFCFC'  >");
            temptran.Append("<td colspan='2' style='word-break:break-all'>");
            temptran.Append(telldes.Text);
            temptran.Append("</td>");
            temptran.Append("</tr>");


            temptran.Append("</table>");

            return temptran.ToString();
        }

        public int Reg_Do(
            string _uname,
            string _upwd,
            string _uemail,
            string _usex,
            string _urname,
            string _utel,
            string _uaddr,
            string _qq,
            string _msn,
            string _post,
            string _fax,
            string _homeurl)
        {
            int _uid = 0;
            try
            {

                bool isExits = false;

                bool isEmailExits = false;
                int isex = (int)SqlHelper.ExecuteScalar(
                    SqlHelper.ConnectionStringLocalTransaction,
                    CommandType.Text,
                    "select count(*) from MT_User where u_Name=@u_Name",
                    new SqlParameter[] { new SqlParameter("@u_Name", _uname) });
                if (isex > 0)
                {
                    isExits = true;
                }



                int _isex = (int)SqlHelper.ExecuteScalar(
                       SqlHelper.ConnectionStringLocalTransaction,
                       CommandType.Text,
                       "select count(*) from MT_User where u_Email=@u_Email",
                       new SqlParameter[] { new SqlParameter("@u_Email", _uemail) });
                if (_isex > 0)
                {
                    isEmailExits = true;
                }



                // Both flags must be false to insert; a duplicate in either leaves _uid at 0,
                // which orderGo_Click treats as failed registration.
                if (!isExits)
                {
                    if (!isEmailExits)
                    {
                        //都不存在  则执行 用户插入
                        string InsertUser = @"insert into MT_User(u_Name,u_Pwd,u_Email,u_Sex,u_RName,u_Tel,u_Addr,u_QQ,u_MSN,u_Fax,u_Post,u_HomeUrl,u_AddDate,u_Flag)values(@u_Name,@u_Pwd,@u_Email,@u_Sex,@u_RName,@u_Tel,@u_Addr,@u_QQ,@u_MSN,@u_Fax,@u_Post,@u_HomeUrl,'" + DateTime.Now.ToString() + "',1);SELECT @@IDENTITY";
                        //提交脚本
                        SqlParameter[] prams = {
                                              new SqlParameter("@u_Name",SqlDbType.NVarChar,20),
                                              new SqlParameter("@u_Pwd",SqlDbType.NVarChar,50),
                                              new SqlParameter("@u_Email",SqlDbType.NVarChar,50),
                                              new SqlParameter("@u_Sex",SqlDbType.NVarChar,4),
                                              new SqlParameter("@u_RName",SqlDbType.NVarChar,16),
                                              new SqlParameter("@u_Tel",SqlDbType.NVarChar,25),
                                              new SqlParameter("@u_Addr",SqlDbType.NVarChar,100),
                                              new SqlParameter("@u_QQ",SqlDbType.NVarChar,25),
                                              new SqlParameter("@u_MSN",SqlDbType.NVarChar,50),
                                              new SqlParameter("@u_Fax",SqlDbType.NVarChar,25),
                                              new SqlParameter("@u_Post",SqlDbType.NVarChar,20),
                                              new SqlParameter("@u_HomeUrl",SqlDbType.NVarChar,150)
                                              };
                        // Parameters with a fixed size truncate longer strings to that size, so a
                        // 30-character name is stored as its first 20; u_AddDate is a literal from
                        // DateTime.Now in the server's culture format.
                        prams[0].Value = _uname;
                        prams[1].Value = _upwd;
                        prams[2].Value = _uemail;
                        prams[3].Value = _usex;
                        prams[4].Value = _urname;
                        prams[5].Value = _utel;
                        prams[6].Value = _uaddr;
                        prams[7].Value = _qq;
                        prams[8].Value = _msn;
                        // Index 9 is @u_Fax and 10 is @u_Post, so _fax and _post land in their own
                        // columns even though the method takes post before fax.
                        prams[9].Value = _fax;
                        prams[10].Value = _post;
                        prams[11].Value = _homeurl;

                        // TryParse leaves _uid at 0 if the scalar text is not an integer; the
                        // identity comes back as a numeric whose text, such as "42", parses.
                        int.TryParse(
                            SqlHelper.ExecuteScalar(
                            SqlHelper.ConnectionStringLocalTransaction,
                            CommandType.Text,
                            InsertUser,
                            prams).ToString(),
                            out _uid); //提交执行
                    }


                }

            }
            catch { }

            return _uid;
        }

        public bool _isOk = false;


        /// <summary>
        /// Second checkout step, which writes the order. A visitor is registered first; the
        /// resulting or cookie user id is stored on an MT_Cart header row holding the total and
        /// receiver fields, and on MT_Order lines for each item with a non-zero quantity. Once the
        /// header exists, success or failure both clear the cart and redirect to BuyOrder.aspx,
        /// with err=1 on failure.
        /// </summary>
        protected void orderGo_Click(object sender, EventArgs e)
        {
            if (Session["cart"] != null)
            {
                int _uid = 0;
                string _un = WebUtility.replaceStr(lname.Text);
                // _pwd is the MD5 hex digest of the processed login name from
                // FormsAuthentication.HashPasswordForStoringInConfigFile, and is what Reg_Do
                // stores as u_Pwd.
                string _pwd = FormsAuthentication.HashPasswordForStoringInConfigFile(WebUtility.replaceStr(lname.Text), "md5");
                string _eamil = WebUtility.replaceTextareaStr(email.Text);
                string _sex = WebUtility.replaceStr(sex.SelectedValue);
                string _rname = WebUtility.replaceStr(rname.Text);
                string _tel = WebUtility.replaceTextareaStr(tel.Text);
                string _add = WebUtility.replaceStr(addr.Text);
                string _qq = WebUtility.replaceStr(qq.Text);
                string _msn = WebUtility.replaceTextareaStr(msn.Text);
                string _post = WebUtility.replaceStr(post.Text);
                string _fax = WebUtility.replaceTextareaStr(fax.Text);
                string _homeurl = WebUtility.replaceTextareaStr(homeurl.Text);

                //付款的支付方式
                string paytype = Request["payid"];
                // With no radio posted, for example when an option list was empty, payment and
                // delivery both default to "1".
                if (string.IsNullOrEmpty(paytype))
                {
                    paytype = "1";
                }
                //送货方式
                string delivery = Request["deliveryid"];
                if (string.IsNullOrEmpty(delivery))
                {
                    delivery = "1";
                }

                //判断如果是未登录 则执行注册动作：
                if (string.IsNullOrEmpty( PRIRONOR.BLL.Cookie.getCookie(0, "userid")))
                {

                    _uid = Reg_Do(_un, _pwd, _eamil, _sex, _rname, _tel, _add, _qq, _msn, _post, _fax, _homeurl);
                }
                else
                {
                    // For members the cookie id is used directly; int.Parse throws on a
                    // non-numeric cookie, and that call sits outside the try below.
                    _uid = int.Parse(PRIRONOR.BLL.Cookie.getCookie(0, "userid"));
                }

                //如果用户信息有了
                if (_uid != 0)
                {

                    #region    //插入主订单
                    // The try covers the header insert, the order number update and the detail
                    // loop; a failure anywhere in it clears the cart and redirects with err=1.
                    try
                    {
                        string OrderCartInsert = @"insert into MT_Cart(cart_UID,cart_Amount,cart_AddDate,cart_IsPay,cart_Des,isshou,isfa,payway,suser,stel,stel2,saddr,spost,semail,delivery)values(@cart_UID,@cart_Amount,'" + DateTime.Now.ToString() + "',0,@cart_Des,0,0,@payway,@suser,@stel,@stel2,@saddr,@spost,@semail,@delivery);SELECT @@IDENTITY";
                        SqlParameter[] prams = {
                                             new SqlParameter("@cart_UID",SqlDbType.Int),
                                             new SqlParameter("@cart_Amount",SqlDbType.Decimal),
                                             new SqlParameter("@cart_Des",SqlDbType.NText),
                                              new SqlParameter("@payway",SqlDbType.Int),
                                               new SqlParameter("@suser",SqlDbType.VarChar,20),
                                              new SqlParameter("@stel",SqlDbType.VarChar,20),
                                              new SqlParameter("@stel2",SqlDbType.VarChar,20),
                                              new SqlParameter("@saddr",SqlDbType.VarChar,80),
                                              new SqlParameter("@spost",SqlDbType.VarChar,20),
                                              new SqlParameter("@semail",SqlDbType.VarChar,50),
                                              new SqlParameter("@delivery",SqlDbType.Int)
                                             
                                              };
                        prams[0].Value = _uid;
                        // The total comes from GetAllAmount, which sums every entry including zero
                        // quantities (they add nothing); it is passed as text and converted for
                        // the Decimal parameter.
                        prams[1].Value = GetAllAmount().ToString();
                        prams[2].Value = WebUtility.replaceStr(telldes.Text);
                        prams[3].Value = WebUtility.replaceStr(paytype);
                        prams[4].Value = WebUtility.replaceStr(rname.Text);
                        prams[5].Value = WebUtility.replaceStr(tel.Text);
                        prams[6].Value = WebUtility.replaceStr(tel2.Text);
                        prams[7].Value = WebUtility.replaceStr(addr.Text);
                        prams[8].Value = WebUtility.replaceStr(post.Text);
                        prams[9].Value = WebUtility.replaceTextareaStr(email.Text);
                        prams[10].Value = WebUtility.replaceStr(delivery);

                        int _cid = 0;

                        int.TryParse(SqlHelper.ExecuteScalar(
                            SqlHelper.ConnectionStringLocalTransaction,
                            CommandType.Text,
                            OrderCartInsert,
                            prams).ToString(),
                            out _cid); //提交执行
                        // A zero id means the insert gave no usable identity; then nothing more
                        // runs and the page is rendered again without a redirect.
                        if (_cid != 0)
                        {


                            //回写订单号
                            string OrderNo = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                            // The order number is the current local time written as 17 digits,
                            // year through milliseconds, and is stored on the header row just
                            // inserted, found by cart_ID.
                            SqlHelper.ExecuteNonQuery(
                            SqlHelper.ConnectionStringLocalTransaction,
                            CommandType.Text,
                            "update MT_Cart set cart_OrderNo='" + OrderNo + "'" +
                            "  where cart_ID=" + _cid);
                            //执行子订单插入

                            bool _isOk = false;
                            #region//插入订单细节
                            // Lines are inserted by separate calls with no shared transaction; if
                            // one throws, earlier lines stay, _isOk stays false and the redirect
                            // carries err=1.
                            try
                            {
                                string[] prod = Session["cart"].ToString().Split('&');
                                foreach (string _prod in prod)
                                {
                                    if (_prod.Split(',')[4] != "0")
                                    {

                                        string OrderInsert = @"insert into MT_Order(o_UID,o_CartID,o_PID,o_PName,o_PSum,o_PPrice,o_AddDate,o_IsDeal)values(@o_UID,@o_CartID,@o_PID,@o_PName,@o_PSum,@o_PPrice,'" + DateTime.Now.ToString() + "',0)";
                                        prams = new SqlParameter[] { 
                                                              new SqlParameter("@o_UID",SqlDbType.Int),
                                                              new SqlParameter("@o_CartID",SqlDbType.Int),
                                                              new SqlParameter("@o_PID",SqlDbType.VarChar,50),
                                                              new SqlParameter("@o_PName",SqlDbType.NVarChar,50),
                                                              new SqlParameter("@o_PSum",SqlDbType.Int),
                                                              new SqlParameter("@o_PPrice",SqlDbType.Decimal)
                                                              };

                                        prams[0].Value = _uid;
                                        prams[1].Value = _cid;
                                        // Fields 0, 1, 4 and 3 of the entry become product id,
                                        // name, quantity and unit price, the same positions
                                        // BindDataCart reads.
                                        prams[2].Value = _prod.Split(',')[0];
                                        prams[3].Value = _prod.Split(',')[1];
                                        prams[4].Value = int.Parse(_prod.Split(',')[4]);
                                        prams[5].Value =
                                            System.Convert.ToDecimal(_prod.Split(',')[3]);

                                        int _oid = 0;
                                        _oid = SqlHelper.ExecuteNonQuery(
                                                   SqlHelper.ConnectionStringLocalTransaction,
                                                   CommandType.Text,
                                                   OrderInsert,
                                                   prams); //提交执行
                                    }
                                }
                                _isOk = true;
                            }
                            catch { }
                            #endregion
                            //执行成功返回成功提示
                            if (_isOk)
                            {
                                // The cart is cleared before redirecting because Response.Redirect
                                // ends the request; the query passes the login name, the MT_Cart
                                // id and the posted payid and deliveryid, which are empty when the
                                // defaults above were used.
                                Session["cart"] = null;
                                Response.Redirect("BuyOrder.aspx?un=" + _un + "&od=" + _cid + "&paytype=" + Request["payid"] + "&deliveryid=" + Request["deliveryid"]);

                            }
                            else
                            {
                                Session["cart"] = null;
                                Response.Redirect("BuyOrder.aspx?err=" + 1);
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // Response.Redirect ends the request by throwing ThreadAbortException;
                        // rethrowing it keeps a successful redirect from being caught below and
                        // turned into err=1.
                        throw;
                    }
                    catch
                    {
                        // Any other failure, such as the header insert throwing, clears the cart
                        // and reports err=1.
                        Session["cart"] = null;
                        Response.Redirect("BuyOrder.aspx?err=" + 1);
                    }
                    #endregion

                }
                else
                {
                    // _uid is 0 when Reg_Do found a duplicate name or email or failed, so the
                    // entry form is shown again with a message naming both possibilities.
                    userInfoPanel.Visible = true;
                    userBuyInfoPanel.Visible = false;
                    msg.Text = "订单提交失败！原因可能是：该登录帐号或Email(电子邮箱)地址已经被人使用，请另换一个！";
                }


            }
            else
            {
                Response.Redirect("Cart.aspx");
            }
        }

        /// <summary>
        /// Sums price times quantity over every cart entry without skipping zero quantities; for
        /// "12,Pen,X,2.50,3&amp;7,Ink,Y,1.20,2" it returns 9.90. A parse failure anywhere returns
        /// 0, because amount is copied to theRtn only after the whole loop finishes. Without a cart
        /// it redirects to Cart.aspx.
        /// </summary>
        public decimal GetAllAmount()
        {
            decimal theRtn = new decimal(0);


            if (Session["cart"] != null)
            {
                try
                {
                    decimal amount = new decimal(0);
                    string[] prodArr = Session["cart"].ToString().Split('&');

                    foreach (string prod in prodArr)
                    {
                        decimal price = System.Convert.ToDecimal(prod.Split(',')[3]);//价格

                        decimal multAmount = price * System.Convert.ToInt32(prod.Split(',')[4]);
                        amount += multAmount;
                    }

                    theRtn = amount;
                }
                catch { }

            }
            else
            {
                Response.Redirect("Cart.aspx");
            }

            return theRtn;
        }




    }
}
