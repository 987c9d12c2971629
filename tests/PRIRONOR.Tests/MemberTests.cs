/*
 * Drives the shop's member and shopping pages over HTTP with a Browser, and uses SqlHelper both to
 * seed products and member values straight into the database and to read back what the pages
 * stored. The helpers build on one another: Member registers and then signs in on one Browser, and
 * Buy turns the product page's cart form into a query string. Button follows a cart button's
 * onclick target, and ConfirmConsignee, CheckOut, OrderNo and PlaceOrder chain from the cart
 * through checkout to the order number. Every fact uses its own member and product names, because
 * rows are found by name in one shared database.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // Member registration, sign-in and member centre, a member's product actions, carts, checkout and
    // orders, used as a visitor would on the site that test.sh starts with a fresh database. Products
    // are setup rows (their admin pages are another area's).
    public class MemberTests
    {
        /// <summary>
        /// Inserts a product whose VIP price and normal price are both the given price, with stock
        /// 100, status 1, type 1, the given score and proLiit 5. It then returns the highest pro_id
        /// with that name. The price is spliced in unquoted, so it must be a numeric literal such
        /// as 10.50.
        /// </summary>
        private static int AddProduct(string name, string price, int score = 0)
        {
            SqlHelper.ExecuteNonQuery("insert into MT_Pro(pro_type, pro_brandName, pro_vipprice, pro_price, Stock, status, protypeid, score, proLiit) values('" + name + "', 'Brand', " + price + ", " + price + ", 100, 1, 1, " + score + ", 5)");
            return (int)SqlHelper.ExecuteScalar("select max(pro_id) from MT_Pro where pro_type='" + name + "'");
        }

        /// <summary>
        /// Callers register the name first, because the cast to int needs a matching MT_User row.
        /// </summary>
        private static int UserId(string name)
        {
            return (int)SqlHelper.ExecuteScalar("select u_ID from MT_User where u_Name='" + name + "'");
        }

        internal static string Register(Browser browser, string name, string password, string email = null)
        {
            string form = browser.Get("User/Reg.aspx?action=1");
            return browser.PostBack("User/Reg_Action.ashx", form, new Dictionary<string, string> {
                { "uName", name }, { "uPass", password }, { "uEmail", email ?? name + "@test.org" }, { "uRName", "R" + name },
                { "uTel", "123" }, { "uAddr", "Road 1" }, { "upassquestion", "pet" }, { "ukey", "Sandy" } });
        }

        /// <summary>
        /// Returns whatever Login.ashx answers without checking it, so callers use SignedIn to find
        /// out whether the sign-in worked.
        /// </summary>
        internal static string SignIn(Browser browser, string name, string password)
        {
            string form = browser.Get("User/Login.aspx");
            return browser.PostBack("User/Login.ashx", form, new Dictionary<string, string> { { "txtUserName", name }, { "txtPwd", password } });
        }

        /// <summary>
        /// Neither step's result is checked, so the name must still be free or the Browser may not
        /// be signed in as expected.
        /// </summary>
        internal static Browser Member(string name, string password = "pw123")
        {
            Browser browser = new Browser();
            Register(browser, name, password);
            SignIn(browser, name, password);
            return browser;
        }

        /// <summary>
        /// loginShow.ashx answers exactly "1" for a signed-in visitor, and any other text counts as
        /// signed out.
        /// </summary>
        private static bool SignedIn(Browser browser)
        {
            return browser.Get("User/loginShow.ashx") == "1";
        }

        // The product page's buy button posts its form to the cart page, which shows the cookie cart.
        internal static string Buy(Browser browser, int product, int sum)
        {
            string page = browser.Get("Product/ProInfo.aspx?id=" + product);
            // Fails early when the product page has no image buy button.
            Assert.Contains("<input type='image'", page);
            // Singleline lets the lazy group span lines and stop at the first closing form tag, so
            // only the cart form's inner markup is captured.
            string form = Regex.Match(page, "<form method=\"get\" action=\"/Shopping/Cart.aspx\">(.*?)</form>", RegexOptions.Singleline).Groups[1].Value;
            // An image input submits the click position as x and y, so the query starts with these
            // two as a click on the button would.
            string query = "x=5&y=5";
            // Each name and value pair is copied in page order, HTML-decoded and then URL-escaped,
            // except productSum, which takes sum. For example, a page value of 1 with sum 2 gives
            // &productSum=2. The attributes must appear as name then value, in double quotes.
            foreach (Match field in Regex.Matches(form, "name=\"([^\"]*)\" value=\"([^\"]*)\""))
                query += "&" + field.Groups[1].Value + "=" + System.Uri.EscapeDataString(field.Groups[1].Value == "productSum" ? sum.ToString() : System.Net.WebUtility.HtmlDecode(field.Groups[2].Value));
            return browser.Get("Shopping/Cart.aspx?" + query);
        }

        // The cart's buttons go where their onclick sends the page.
        private static string Button(Browser browser, string cart, string value)
        {
            // Matches the location.href path just before the continueGo input with the given label
            // and fetches it without its leading slash. The label goes into the pattern unescaped,
            // and Groups[1].Value is empty when no button matches.
            return browser.Get(Regex.Match(cart, "location.href=\"/([^\"]*)\"'\\s*name='continueGo' value='" + value + "'").Groups[1].Value);
        }

        // From the cart (the header's link) to the checkout, and its consignee form confirmed.
        private static string ConfirmConsignee(Browser browser, Dictionary<string, string> fields)
        {
            // Reads the cart afresh so the checkout button's target reflects the current cart.
            string page = Button(browser, browser.Get("Shopping/Cart.aspx"), "去收银台");
            // Writes the confirm button into the caller's dictionary, so that dictionary is
            // changed by the call.
            fields["modiBtn"] = "确认收货人信息";
            // The response is either the confirmed step with its payment choices or the consignee
            // form again when a field is refused, as the empty-name case shows.
            return browser.PostBack("Shopping/CheckBuy.aspx", page, fields);
        }

        // Checks out the cart with the payment method (by its id) and the first delivery choices; returns BuyOrder.aspx's page.
        internal static string CheckOut(Browser browser, Dictionary<string, string> consignee, int payid)
        {
            string confirm = ConfirmConsignee(browser, consignee);
            // The payid field carries the payment method's pay_Name, looked up by its id, rather
            // than the id itself. The string cast needs that MT_PayOnLine row to exist.
            Dictionary<string, string> order = new Dictionary<string, string> { { "payid", (string)SqlHelper.ExecuteScalar("select pay_Name from MT_PayOnLine where pay_ID=" + payid) }, { "orderGo", "提交订单" } };
            // Checks that the named payment radio is offered, so a wrong id fails here instead of
            // at submission.
            Assert.Contains("name='payid' value='" + order["payid"] + "'", confirm);
            foreach (string radio in new[] { "deliveryid", "deliid" })
                order[radio] = Regex.Match(confirm, "name='" + radio + "' value='([^']*)'").Groups[1].Value;
            string done = browser.PostBack("Shopping/CheckBuy.aspx", confirm, order);
            // A successful submission ends on BuyOrder.aspx with an un parameter, which shows the
            // order was placed.
            Assert.Contains("/Shopping/BuyOrder.aspx?un=", browser.Url);
            return done;
        }

        internal static string OrderNo(string buyOrder)
        {
            // Takes the digits after the order-number label in the red, bold, underlined markup,
            // and returns empty text when the page has no such number.
            return Regex.Match(buyOrder, "订单号为：<font color='red'><b><u>(\\d+)</u>").Groups[1].Value;
        }

        // Checks out the cart; returns the order number that BuyOrder.aspx shows.
        internal static string PlaceOrder(Browser browser, Dictionary<string, string> consignee)
        {
            // Always pays with the payment method whose id is 3.
            return OrderNo(CheckOut(browser, consignee, 3));
        }

        // --- registration and sign-in

        [Fact]
        public void TermsLeadToTheRegistrationForm()
        {
            Browser browser = new Browser();
            string terms = browser.Get("User/Reg.aspx");
            // Reg.aspx without action sends a visitor to the terms page first.
            Assert.EndsWith("/User/RegRead.aspx", browser.Url);
            // The terms page's GET form sends action=1 back to Reg.aspx, which is how Register
            // reaches the form directly.
            Assert.Contains("<form method=\"get\" action=\"/User/Reg.aspx\"><input type=\"hidden\" name=\"action\" value=\"1\" />", terms);
            string form = browser.Get("User/Reg.aspx?action=1");
            Assert.Contains("action=\"/User/Reg_Action.ashx\"", form);
            Assert.Contains("name=\"upassquestion\"", form);
        }

        [Fact]
        public void MemberRegistersOnceUnderAName()
        {
            Browser browser = new Browser();
            // The first registration succeeds.
            Assert.Contains("注册成功", Register(browser, "reg1", "pw1"));
            // Keeps the name but uses a new email, so only the name check can refuse it.
            Assert.Contains("该登录帐号已经被人使用", Register(browser, "reg1", "pw1", "reg1b@test.org"));
            // Uses a new name with the first registration's email, so only the email check can
            // refuse it.
            Assert.Contains("该Email(电子邮箱)地址已经被人使用", Register(browser, "reg1b", "pw1", "reg1@test.org"));
        }

        [Fact]
        public void RegistrationFormTellsWhetherNameAndEmailAreFree()
        {
            Browser browser = new Browser();
            Register(browser, "regcheck", "pw1");
            browser.Get("User/Reg.aspx?action=1");
            // Each row gives the value, the type (0 for a name, 1 for an email) and the expected
            // answer (1 when taken, 0 when free).
            string[][] checks = { new[] { "regcheck", "0", "1" }, new[] { "regfree", "0", "0" }, new[] { "regcheck@test.org", "1", "1" }, new[] { "regfree@test.org", "1", "0" } };
            foreach (string[] check in checks)
                Assert.Equal(check[2], browser.PostBack("httphandler/getNameEmail.ashx", "", new Dictionary<string, string> { { "val", check[0] }, { "par", "reg" }, { "type", check[1] } }));
        }

        [Fact]
        public void SignInIsSeenByThePagesAndHandlersThatReadEitherCookie()
        {
            Browser browser = new Browser();
            Register(browser, "login1", "pw1");
            Assert.Contains("action=\"/User/Login.ashx\"", browser.Get("User/Login.aspx"));
            // A wrong password must leave the visitor signed out, and the member home must then
            // ask for a new sign-in.
            SignIn(browser, "login1", "wrong");
            Assert.False(SignedIn(browser));
            Assert.Contains("请重新登录", browser.Get("User/index.aspx"));
            SignIn(browser, "login1", "pw1");
            // A successful sign-in ends back on Login.aspx.
            Assert.EndsWith("/User/Login.aspx", browser.Url);
            Assert.True(SignedIn(browser));
            // PageBase reads the Person cookie, the side box and the page the username cookie
            string home = browser.Get("User/index.aspx");
            // Both lines are checked because, as the comment above says, the side box and the page
            // read different cookies.
            Assert.Contains("用户名：login1", home);
            Assert.Contains("login1（Rlogin1），欢迎回到会员中心", home);
        }

        [Fact]
        public void EverySignOutEndsBothSignIns()
        {
            // Four sign-out routes, each run on its own member out0 to out3, since every route
            // ends that member's session.
            string[] ways = { "Exit.ashx", "side box", "Exit=1", "home link" };
            for (int i = 0; i < ways.Length; i++)
            {
                string way = ways[i];
                Browser browser = Member("out" + i);
                string home = browser.Get("User/index.aspx");
                // Confirms the member is signed in before the sign-out step, so the later checks
                // prove a change.
                Assert.Contains("会员等级：普通会员", home);
                if (way == "Exit.ashx") browser.Get("User/Exit.ashx");
                if (way == "side box") browser.PostEvent("User/index.aspx", home, "lefts$linkbin");
                if (way == "Exit=1") browser.Get("User/index.aspx?Exit=1");
                if (way == "home link") browser.PostEvent("User/index.aspx", home, "goout");
                // The route name is passed as the message, so a failure shows which route left a
                // sign-in behind.
                Assert.False(SignedIn(browser), way);
                // topName.ashx answers empty text when nobody is signed in.
                Assert.Equal("", browser.Get("httphandler/topName.ashx"));
                Assert.Contains("请重新登录", browser.Get("User/index.aspx"));
            }
        }

        [Fact]
        public void ForgottenPasswordIsResetByQuestionAnswerAndEmail()
        {
            // Registers on a separate Browser, so the reset happens while signed out.
            Register(new Browser(), "forgot1", "pw1");
            Browser browser = new Browser();
            string page = browser.Get("User/GetPass.aspx");
            Dictionary<string, string> answers = new Dictionary<string, string> { { "uname", "forgot1" }, { "passqst", "pet" }, { "passkey", "dog" }, { "email", "forgot1@test.org" }, { "findBtn", "下一步" } };
            // The answer dog differs from the Sandy answer that Register stores, so this first
            // attempt is refused.
            Assert.Contains("你输入的信息有误", browser.PostBack("User/GetPass.aspx", page, answers));
            answers["passkey"] = "Sandy";
            // The second step's page becomes the form source for the new-password post.
            page = browser.PostBack("User/GetPass.aspx", page, answers);
            Assert.Contains("第一步(信息验证)成功", page);
            Assert.Contains("修改密码成功", browser.PostBack("User/GetPass.aspx", page, new Dictionary<string, string> { { "newpwd", "new1" }, { "newcpwd", "new1" }, { "changeBtn", "修改密码" } }));
            // Signing in with the new password proves the reset was stored.
            SignIn(browser, "forgot1", "new1");
            Assert.True(SignedIn(browser));
        }

        // --- member centre

        [Fact]
        public void ProfileIsSavedButNotWithoutEmail()
        {
            Browser browser = Member("profile1");
            string page = browser.Get("User/Info/UserInfo.aspx");
            Assert.Contains("value=\"profile1@test.org\"", page);
            // An empty email must be refused with no success message.
            string refused = browser.PostBack("User/Info/UserInfo.aspx", page, new Dictionary<string, string> { { "email", "" }, { "tel", "555" }, { "modiBtn", "修改" } });
            Assert.DoesNotContain("更新基本资料成功", refused);
            // This post leaves email out of its fields, unlike the refused one, and still starts
            // from the originally fetched page.
            Assert.Contains("更新基本资料成功", browser.PostBack("User/Info/UserInfo.aspx", page, new Dictionary<string, string> { { "tel", "555" }, { "sex", "女" }, { "modiBtn", "修改" } }));
            page = browser.Get("User/Info/UserInfo.aspx");
            Assert.Contains("value=\"555\"", page);
            // Reloading the page shows the saved phone number and the checked sex radio.
            Assert.Contains("value=\"女\" checked=\"checked\"", page);
        }

        [Fact]
        public void PasswordIsChangedOnlyWithTheOldOne()
        {
            Browser browser = Member("pwdmem1", "old1");
            string page = browser.Get("User/Info/Pwd_Modi.aspx");
            Dictionary<string, string> fields = new Dictionary<string, string> { { "oldpwd", "bad1" }, { "newpwd", "new@1" }, { "newcpwd", "new@1" }, { "modiBtn", "修改密码" } };
            // A wrong old password is refused before anything changes.
            Assert.Contains("旧密码错误", browser.PostBack("User/Info/Pwd_Modi.aspx", page, fields));
            fields["oldpwd"] = "old1";
            Assert.Contains("修改密码成功", browser.PostBack("User/Info/Pwd_Modi.aspx", page, fields));
            Browser again = new Browser();
            // A fresh Browser proves the stored password changed: the old one fails and the new
            // one works.
            SignIn(again, "pwdmem1", "old1");
            Assert.False(SignedIn(again));
            SignIn(again, "pwdmem1", "new@1");
            Assert.True(SignedIn(again));
        }

        [Fact]
        public void AddressesAreListedEditedMadeDefaultAndDeleted()
        {
            Browser browser = Member("addr1");
            int uid = UserId("addr1");
            // The cart needs an item because SaveAddress starts from the cart's checkout button.
            Buy(browser, AddProduct("AddrPaper", "3.00"), 1);
            SaveAddress(browser, "Home", "Home Road");
            SaveAddress(browser, "Office", "Office Road");
            // Finds the Office Road cell and then, across lines, the first dressid after it, which
            // is that row's edit link.
            string office = Regex.Match(browser.Get("User/Info/Receiving.aspx"), "Office Road</td>.*?dressid=(\\d+)", RegexOptions.Singleline).Groups[1].Value;
            string path = "User/Info/Receiving_Modi.aspx?dressid=" + office;
            string page = browser.Get(path);
            // An empty consignee name is refused.
            Assert.DoesNotContain("修改收货地址成功", browser.PostBack(path, page, new Dictionary<string, string> { { "txtname", "" }, { "modiBtn", "修改" } }));
            // chudess set to on marks the edited address as the default.
            Assert.Contains("修改收货地址成功", browser.PostBack(path, page, new Dictionary<string, string> { { "txtname", "Office2" }, { "chudess", "on" }, { "modiBtn", "修改" } }));
            // The only default row for this member must be the edited one.
            Assert.Equal("Office2", SqlHelper.ExecuteScalar("select uname from escdress where flag=1 and uid=" + uid));
            string list = browser.Get("User/Info/Receiving.aspx");
            // Builds the delete link for the Office row from the list's escaped href, turning
            // &amp; back into &.
            list = browser.Get("User/Info/" + System.Net.WebUtility.HtmlDecode(Regex.Match(list, "Receiving.aspx\\?dsid=" + office + "&amp;action=del").Value));
            Assert.DoesNotContain("Office2", list);
            Assert.Contains("Home Road", list);
        }

        [Fact]
        public void FavouritesFromTheProductPageAreListedAndDeleted()
        {
            int ink = AddProduct("FavInk", "10.50"), paper = AddProduct("FavPaper", "20.00");
            Browser browser = Member("fav1");
            string product = browser.Get("Product/ProInfo.aspx?id=" + ink);
            // The favourite link is the product page's link that carries both id and pid.
            string link = System.Net.WebUtility.HtmlDecode(Regex.Match(product, "href=\"(ProInfo.aspx\\?id=" + ink + "&amp;pid=[^\"]*)\"").Groups[1].Value);
            Assert.Contains("添加入收藏夹成功", browser.Get("Product/" + link));
            // A second click on the same link is reported as already saved.
            Assert.Contains("你已经收藏过该商品了", browser.Get("Product/" + link));
            Browser guest = new Browser();
            guest.Get("Product/" + link);
            // A guest following the link is redirected to the sign-in page.
            Assert.EndsWith("/User/Login.aspx", guest.Url);
            // The search list offers its own fav.ashx link for the second product.
            string favLink = "Product/" + System.Net.WebUtility.HtmlDecode(Regex.Match(browser.Get("Product/Pro.aspx?keywords=FavPaper"), "href=\"(fav.ashx\\?pid=" + paper + "&amp;[^\"]*)\"").Groups[1].Value);
            // fav.ashx gives a guest an empty body instead of a redirect.
            Assert.Equal("", guest.Get(favLink));
            Assert.Contains("添加入收藏夹成功", browser.Get(favLink));
            Assert.StartsWith("text/html", browser.ContentType);
            string list = browser.Get("User/Favourite/MyFavourite.aspx");
            Assert.Contains("../../Product/ProInfo.aspx?id=" + ink + "\">FavInk", list);
            Assert.Contains("FavPaper", list);
            // The row id is read from MT_Fav, because the list's delete link takes that id.
            int fav = (int)SqlHelper.ExecuteScalar("select id from MT_Fav where pname='FavPaper'");
            list = browser.Get("User/Favourite/MyFavourite.aspx?id=" + fav + "&action=del");
            Assert.DoesNotContain("FavPaper", list);
            Assert.Contains("FavInk", list);
        }

        [Fact]
        public void MemberSendsASuggestionButNotWithoutTitle()
        {
            Browser browser = Member("msg1");
            string page = browser.Get("User/Msg/addMsg.aspx?type=2");
            Assert.Contains("请填写您的建议", page);
            // The form names oldpwd and newpwd are reused here for title and text. An empty title
            // is refused.
            Assert.DoesNotContain("感谢您的意见和建议", browser.PostBack("User/Msg/addMsg.aspx?type=2", page, new Dictionary<string, string> { { "oldpwd", "" }, { "newpwd", "text" }, { "modiBtn", "提交" } }));
            Assert.Contains("感谢您的意见和建议", browser.PostBack("User/Msg/addMsg.aspx?type=2", page, new Dictionary<string, string> { { "oldpwd", "Colours" }, { "newpwd", "Add blue" }, { "modiBtn", "提交" } }));
            // type=2 in the query becomes msg_type 2 on the stored row, which is tied to the
            // member's id and name.
            Assert.Equal(2, System.Convert.ToInt32(SqlHelper.ExecuteScalar("select msg_type from MT_Msg where msg_Name='msg1' and msg_Title='Colours' and uid=" + UserId("msg1"))));
        }

        [Fact]
        public void PointsPageShowsTheMembersOwnPoints()
        {
            Browser browser = Member("points1");
            SqlHelper.ExecuteNonQuery("update MT_User set score=77 where u_Name='points1'");
            // The page shows the score just written to the member's row.
            Assert.Contains("<span id=\"msg\" style=\"color:Red;\">77</span>", browser.Get("User/Score/userScore.aspx"));
            // A guest gets the same span with nothing in it.
            Assert.Contains("<span id=\"msg\" style=\"color:Red;\"></span>", new Browser().Get("User/Score/userScore.aspx"));
        }

        // --- a member's actions on a product

        // The product page's comment form, with the captcha's code from its cookie (or a wrong code).
        private static string Comment(Browser browser, int product, bool rightCode)
        {
            // Captures the comment form's action without its leading slash in group 1 and its
            // inner markup in group 2.
            Match form = Regex.Match(browser.Get("Product/ProInfo.aspx?id=" + product), "<form id=\"commentForm\" method=\"post\" action=\"/([^\"]*)\">(.*?)</form>", RegexOptions.Singleline);
            // Fetching the captcha image is what sets the CheckCode cookie, so it must happen
            // before the cookie is read.
            browser.GetBytes(Regex.Match(form.Groups[2].Value, "<img src=\"/([^\"]*)\"").Groups[1].Value);
            // The right code is the cookie value sent in lowercase, and 00000 is used as a wrong
            // code.
            return browser.PostBack(form.Groups[1].Value, form.Groups[2].Value, new Dictionary<string, string> { { "content_v", "Fine ink" }, { "NS_Code_V", rightCode ? browser.Cookie("CheckCode").ToLower() : "00000" } });
        }

        [Fact]
        public void OnlyABuyerCommentsAndWithTheCaptchasCode()
        {
            int product = AddProduct("CmtInk", "5.00");
            Browser buyer = Member("cmtbuyer"), other = Member("cmtother");
            Buy(buyer, product, 1);
            // Only cmtbuyer has ordered the product, which is what separates the two commenters.
            PlaceOrder(buyer, new Dictionary<string, string> { { "rname", "Buyer" } });
            // A member without an order is refused even with the right code.
            Assert.Equal("提示：请购买后再评论！", Comment(other, product, true));
            Assert.Equal("提示：验证码错误", Comment(buyer, product, false));
            // An accepted comment is answered with just "1".
            Assert.Equal("1", Comment(buyer, product, true));
            // After the accepted comment, the product row's points column reads 5.
            Assert.Equal(5, System.Convert.ToInt32(SqlHelper.ExecuteScalar("select points from MT_Pro where pro_id=" + product)));
            string page = other.Get("Product/ProInfo.aspx?id=" + product);
            // Another visitor then sees the comment, credited to its author, through the handler
            // the product page asks.
            Assert.Contains("评论人：cmtbuyer", other.PostBack(FrontTests.Asked(page, "httphandler/Commentary.ashx"), "", new Dictionary<string, string> { { "pid", product.ToString() } }));
        }

        [Fact]
        public void PointsBuyAProductOnlyWhenTheyAreEnough()
        {
            // The product costs 50 points, and the member is given 120 points together with a
            // phone and an address.
            int product = AddProduct("ScoreMug", "30.00", 50);
            Browser browser = Member("redeem1");
            SqlHelper.ExecuteNonQuery("update MT_User set score=120, u_Tel='321', u_Addr='Mug Road' where u_Name='redeem1'");
            Match form = Regex.Match(browser.Get("Product/ProInfo.aspx?id=" + product), "<form method=\"get\" action=\"(addscore.aspx)\">(.*?)</form>", RegexOptions.Singleline);
            string path = "Product/" + form.Groups[1].Value + "?";
            foreach (Match field in Regex.Matches(form.Groups[2].Value, "name=\"([^\"]*)\" value=\"([^\"]*)\""))
                path += field.Groups[1].Value + "=" + field.Groups[2].Value + "&";
            string page = browser.Get(path);
            Assert.Contains("需要积分50", page);
            Assert.Contains("兑换成功", browser.PostBack(path, page, new Dictionary<string, string> { { "txtnum", "1" }, { "btnadd", "兑换" } }));
            // One item at 50 points leaves 120 - 50 = 70.
            Assert.Equal(70, System.Convert.ToInt32(SqlHelper.ExecuteScalar("select score from MT_User where u_Name='redeem1'")));
            page = browser.Get(path);
            // Two more items would need 100 points against the 70 left, so the exchange is
            // refused.
            Assert.Contains("你的积分不足", browser.PostBack(path, page, new Dictionary<string, string> { { "txtnum", "2" }, { "btnadd", "兑换" } }));
            // The redemption is stored against the member's address from the earlier update, with
            // the 50 points it cost.
            Assert.Equal(50, System.Convert.ToInt32(SqlHelper.ExecuteScalar("select integral from MT_Integral where tests='Mug Road' and proid=" + product)));
            // A guest is told to sign in before exchanging.
            Assert.Contains("请登录后兑换", new Browser().Get(path));
        }

        // --- carts, checkout and orders

        [Fact]
        public void SessionCartAddsUpdatesAndRemoves()
        {
            int ink = AddProduct("CartInk", "10.50"), paper = AddProduct("CartPaper", "20.00");
            Browser browser = new Browser();
            // iframeCart takes an item straight from its query string, and this cart belongs to a
            // Browser that never signed in.
            browser.Get("Shopping/iframeCart.aspx?productID=" + ink + "&productName=CartInk&productSum=1&productVipPrice=10.50&brand=B");
            // 10.50 + 20.00 gives 30.50 once both items are in.
            Assert.Contains("金额总计：￥30.50", browser.Get("Shopping/iframeCart.aspx?productID=" + paper + "&productName=CartPaper&productSum=1&productVipPrice=20.00&brand=B"));
            // newsum lists quantities in cart order, so 2 × 10.50 + 1 × 20.00 = 41.00.
            Assert.Contains("金额总计：￥41.00", browser.PostBack("Shopping/iframeCart.aspx", "", new Dictionary<string, string> { { "newsum", "2,1" }, { "buyBtn", "更新购物数量" } }));
            // pd removes that product, which leaves only 20.00.
            string cart = browser.Get("Shopping/iframeCart.aspx?pd=" + ink);
            Assert.DoesNotContain("CartInk", cart);
            Assert.Contains("金额总计：￥20.00", cart);
            // Removing the last item shows the empty-cart message.
            Assert.Contains("您的购物车内暂无任何商品", browser.Get("Shopping/iframeCart.aspx?pd=" + paper));
        }

        [Fact]
        public void MemberBuysTwoProductsAndSeesTheOrderInTheMemberCentre()
        {
            int ink = AddProduct("BuyInk", "10.50"), paper = AddProduct("BuyPaper", "20.00");
            Browser browser = Member("buyer1");
            Buy(browser, ink, 2);
            // Two ink at 10.50 plus one paper at 20.00 make 41.00, shown at 100% for an ordinary
            // member.
            Assert.Contains("金额总计：<font>41.00 X 100% <font style='color:red'>￥41.00</font>", Buy(browser, paper, 1));
            string refused = ConfirmConsignee(browser, new Dictionary<string, string> { { "rname", "" } });
            // An empty consignee name keeps the checkout on the consignee form, with no payment
            // choices.
            Assert.DoesNotContain("name='payid'", refused);
            Assert.Contains("name=\"rname\"", refused);
            string done = CheckOut(browser, new Dictionary<string, string> { { "rname", "Li" }, { "telldes", "ring twice" } }, 3);
            Assert.Contains("<u>buyer1</u>&nbsp;您好", done);
            Assert.Contains("本次购物金额：<font color='red'>41.00</font>", done);
            string no = OrderNo(done);
            // The BuyOrder address, fetched by a fresh Browser without its Site prefix, must not
            // show the order number.
            Assert.DoesNotContain(no, new Browser().Get(browser.Url.Substring(Browser.Site.Length)));
            string home = browser.Get("User/index.aspx");
            Assert.Contains("<td>" + no + "</td><td>41.00</td>", home);
            Assert.Contains("未付款", home);
            // The detail link is taken from the home page's od and on query, with &amp; decoded.
            string detail = browser.Get("User/Order/OrderDetail.aspx?" + Regex.Match(home, "od=\\d+&amp;on=" + no).Value.Replace("&amp;", "&"));
            Assert.Contains("BuyInk</a></td><td>2</td><td>10.50</td>", detail);
            Assert.Contains("ring twice", detail);
            // Placing the order empties the cart.
            Assert.Contains("您的购物车内暂无任何商品", browser.Get("Shopping/Cart.aspx"));
        }

        [Fact]
        public void OrderIsLookedUpByNumberOnlyByItsBuyer()
        {
            int product = AddProduct("FindInk", "8.00");
            Browser buyer = Member("finder1"), other = Member("finder2");
            Buy(buyer, product, 1);
            string no = PlaceOrder(buyer, new Dictionary<string, string> { { "rname", "Finder" } });
            // A guest is told to sign in before the lookup.
            Assert.Contains("请登录后进行此操作", new Browser().Get("Shopping/Order.aspx"));
            foreach (Browser browser in new[] { buyer, other })
            {
                string page = browser.Get("Shopping/Order.aspx");
                string found = browser.PostBack("Shopping/Order.aspx", page, new Dictionary<string, string> { { "no", no }, { "searchBtn", "查询" } });
                // The buyer finds the product in the result and the other member does not.
                Assert.Equal(browser == buyer, found.Contains("FindInk"));
            }
        }

        [Fact]
        public void GuestIsAskedToSignInBeforeTheOrderIsPlaced()
        {
            int product = AddProduct("GuestInk", "6.00");
            Browser guest = new Browser();
            guest.Get("Shopping/CheckBuy.aspx");
            // Checkout with an empty cart sends the visitor back to the cart.
            Assert.EndsWith("/Shopping/Cart.aspx", guest.Url);
            Buy(guest, product, 3);
            string confirm = ConfirmConsignee(guest, new Dictionary<string, string> { { "lname", "guest1" }, { "rname", "Guest" }, { "tel", "789" }, { "addr", "Guest Road" } });
            Assert.Contains("您是游客", confirm);
            // Guests are not offered the save-address button.
            Assert.DoesNotContain("保存为收货地址", confirm);
            // Submitting as a guest asks for a sign-in, and the payment name is posted directly.
            Assert.Contains("请登录后购买", guest.PostBack("Shopping/CheckBuy.aspx", confirm, new Dictionary<string, string> { { "payid", "支付宝" }, { "orderGo", "提交订单" } }));
            // No MT_Cart row may exist for the guest's consignee name.
            Assert.Equal(0, System.Convert.ToInt32(SqlHelper.ExecuteScalar("select count(*) from MT_Cart where suser='Guest'")));
        }

        // The checkout's consignee saved as an address (the cart must hold something).
        private static string SaveAddress(Browser browser, string name, string address)
        {
            string page = Button(browser, browser.Get("Shopping/Cart.aspx"), "去收银台");
            // Uses the checkout's save button instead of the confirm button, so nothing is
            // ordered.
            return browser.PostBack("Shopping/CheckBuy.aspx", page, new Dictionary<string, string> { { "rname", name }, { "tel", "246" }, { "addr", address }, { "btnst", "保存为收货地址" } });
        }

        [Fact]
        public void CheckoutSavesTheConsigneeAsAnAddressAndOffersItNextTime()
        {
            Browser browser = Member("addrbuy1");
            Buy(browser, AddProduct("AddrInk", "7.00"), 1);
            Assert.Contains("温馨提示：添加成功", SaveAddress(browser, "Wang", "Lake Road"));
            string page = Button(browser, browser.Get("Shopping/Cart.aspx"), "去收银台");
            // The saved address appears as a raddess radio whose value is its id.
            string address = Regex.Match(page, "name=\"raddess\" value='(\\d+)'").Groups[1].Value;
            // The name is empty, yet choosing the saved address fills the confirmed consignee.
            string confirm = browser.PostBack("Shopping/CheckBuy.aspx", page, new Dictionary<string, string> { { "raddess", address }, { "rname", "" }, { "modiBtn", "确认收货人信息" } });
            Assert.Contains("收货人姓名： Wang", confirm);
            Assert.Contains("收货人联系地址：Lake Road", confirm);
        }

        [Fact]
        public void CartAddsCountsRemovesAndClears()
        {
            // The second product's name contains an ASCII comma.
            int ink = AddProduct("CookieInk", "10.50"), paper = AddProduct("Cookie,Paper", "20.00");
            Browser browser = new Browser();
            Assert.Equal("0", browser.Get("httphandler/ordernum.ashx"));
            Assert.Contains("CookieInk", Buy(browser, ink, 2));
            string cart = Buy(browser, paper, 1);
            Assert.Contains("￥41.00", cart);
            // The cart shows that name with a full-width comma.
            Assert.Contains("Cookie，Paper", cart);
            // ordernum counts units, not lines: 2 + 1 = 3.
            Assert.Equal("3", browser.Get("httphandler/ordernum.ashx"));
            // Loads the cart's first external script and checks that it defines setAmount.
            Assert.Contains("var setAmount = {", browser.Get(Regex.Match(cart, "<script type=\"text/javascript\" src=\"/([^\"]*)\"").Groups[1].Value));
            Assert.Contains("<input type='submit' name='buyBtn' value='更新购物数量'", cart);
            // 3 × 10.50 + 1 × 20.00 = 51.50.
            Assert.Contains("￥51.50", browser.PostBack("Shopping/Cart.aspx", cart, new Dictionary<string, string> { { "newsum", "3,1" }, { "buyBtn", "更新购物数量" } }));
            // Follows the ink line's remove button, which points to Cart.aspx with pd set to that
            // product.
            cart = browser.Get(System.Net.WebUtility.HtmlDecode(Regex.Match(cart, "location.href=\"/(Shopping/Cart.aspx\\?pd=" + ink + ")\"").Groups[1].Value));
            Assert.DoesNotContain("CookieInk", cart);
            Assert.Equal("1", browser.Get("httphandler/ordernum.ashx"));
            // The clear-cart button empties the cart, so the unit count returns to 0.
            Button(browser, cart, "清空购物车");
            Assert.Equal("0", browser.Get("httphandler/ordernum.ashx"));
            Assert.Contains("您的购物车内暂无任何商品", browser.Get("Shopping/Cart.aspx"));
        }

        [Fact]
        public void MemberCentreCartSharesTheCartAndUpdatesAndClearsIt()
        {
            int ink = AddProduct("UcInk", "10.50"), paper = AddProduct("UcPaper", "4.00");
            // A guest is refused the member-centre cart.
            Assert.Contains("请重新登录", new Browser().Get("User/UserCart.aspx"));
            Browser browser = Member("uccart1");
            Buy(browser, paper, 1);
            // Adds the ink through the query string to a cart that already holds the paper from
            // the product page.
            string cart = browser.Get("User/UserCart.aspx?productID=" + ink + "&productName=UcInk&productVipPrice=10.50&brand=B");
            Assert.Contains("UcPaper", cart);
            // The member-centre cart names the member's level.
            Assert.Contains("您是普通会员", cart);
            Assert.Contains("金额:<font style='color:red'>31.50</font>", browser.PostBack("User/UserCart.aspx", cart, new Dictionary<string, string> { { "newsum", "1,3" }, { "buyBtn", "更新购物数量" } }));
            Assert.Contains("UcInk", browser.Get("Shopping/Cart.aspx"));
            // The shop cart and the unit count see the same cart: 1 + 3 = 4.
            Assert.Equal("4", browser.Get("httphandler/ordernum.ashx"));
            // all=del clears the whole cart.
            Assert.Contains("您的购物车内暂无任何商品", browser.Get("User/UserCart.aspx?all=del"));
            Assert.Equal("0", browser.Get("httphandler/ordernum.ashx"));
        }
    }
}
