/*
 * Drives the administration's order, redemption, member, grade, visit-counter and statistics pages
 * through Browser sessions, and checks each result against both the returned HTML and the database
 * rows read with SqlHelper. Fixtures are set up two ways: products, counter rows and some scores
 * are written straight into the tables, while orders go through MemberTests so that they are built
 * by the site's own cart and checkout. Most tests use the same steps: get a page, then pass that
 * page to PostBack or PostEvent with the fields of one form action, or open a list URL whose query
 * string names an action. The shared Buyer member keeps one signed-in session for the whole class,
 * so the class's tests use its cart one after another.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // The administration's order, points-redemption, member, grade, statistics and visit counter
    // pages, used from the admin frame as a browser would, on orders that members place through the
    // site's pages (the site that test.sh starts with a fresh database).
    public class AdminOrderTests
    {
        /// <summary>
        /// Converts the first column of the first row to an int; a null result from ExecuteScalar
        /// becomes 0 through Convert.ToInt32.
        /// </summary>
        private static int Scalar(string sql)
        {
            return System.Convert.ToInt32(SqlHelper.ExecuteScalar(sql));
        }

        // A product (no page adds one without pictures) in a product class and a brand.
        private static int Product(string name, string price, int classId = 0, int brandId = 0)
        {
            // The price fills both the VIP and the regular price column, and classId fills both
            // classID and pro_kind. Stock is 100, so no test here runs out of stock.
            SqlHelper.ExecuteNonQuery("insert into MT_Pro(pro_type, pro_brandName, pro_vipprice, pro_price, Stock, status, protypeid, proLiit, classID, pro_kind, bandID) values('"
                + name + "', 'Brand', " + price + ", " + price + ", 100, 1, 1, 5, " + classId + ", " + classId + ", " + brandId + ")");
            // Looks the id up by name with max(pro_id), so if a name is reused the newest row is
            // returned.
            return Scalar("select max(pro_id) from MT_Pro where pro_type='" + name + "'");
        }

        // One member, signed in once, places the orders whose buyer does not matter.
        private static readonly System.Lazy<Browser> Buyer = new System.Lazy<Browser>(() => MemberTests.Member("obuyer"));

        /// <summary>
        /// Only registers the account; the throwaway Browser's session is not kept, so the member
        /// is not left signed in anywhere.
        /// </summary>
        private static void Register(string name)
        {
            MemberTests.Register(new Browser(), name, "pw123");
        }

        // The member buys on the product page and checks out; returns the order's id (cart_ID).
        private static int Order(Browser member, int product, int sum)
        {
            // Buy adds to the member's cart before checkout, so anything already in that cart,
            // such as an earlier Buy without an order, goes into the same order.
            MemberTests.Buy(member, product, sum);
            // The recipient, phone and address are fixed, which is why detail pages can be checked
            // for "Order Road".
            string no = MemberTests.PlaceOrder(member, new Dictionary<string, string> { { "rname", "Buyer" }, { "tel", "555" }, { "addr", "Order Road" } });
            // PlaceOrder returns the order number, and cart_ID is read back through it because the
            // list and detail links use the id, not the number.
            return Scalar("select cart_ID from MT_Cart where cart_OrderNo='" + no + "'");
        }

        private static string OrderNo(int cart)
        {
            // Cast directly to string, because the number is compared as text inside the page
            // HTML.
            return (string)SqlHelper.ExecuteScalar("select cart_OrderNo from MT_Cart where cart_ID=" + cart);
        }

        // A link of the order list (state changes go back to the list the administrator came from).
        private static string FromList(Browser admin, string query)
        {
            // The plain list is loaded first so that the action's redirect has a list page to
            // return to.
            admin.Get("admin/Order/Order_Manage.aspx");
            // The returned page is whatever the action leads to, either the refreshed list or a
            // refusal message.
            return admin.Get("admin/Order/Order_Manage.aspx?" + query);
        }

        private static string Message(string page)
        {
            // Takes the text of the first span with id msg; if no such span exists the match fails
            // and the result is an empty string, which no Equal assertion expects.
            return Regex.Match(page, "<span id=\"msg\"[^>]*>([^<]*)</span>").Groups[1].Value;
        }

        private static string AddGrade(Browser admin, string name, string rate, bool isDefault = false)
        {
            // The form is fetched first because PostBack is given the fetched page together with
            // the fields.
            string page = admin.Get("admin/User/userlever_edit.aspx");
            // The isdefault field chooses between two values, ad_isuse when the grade should be
            // the default and isuse_no otherwise; ad_url is always "100".
            return admin.PostBack("admin/User/userlever_edit.aspx", page, new Dictionary<string, string> {
                { "ad_name", name }, { "ad_content", rate }, { "ad_url", "100" }, { "isdefault", isDefault ? "ad_isuse" : "isuse_no" }, { "AdAddBtn", "添 加" } });
        }

        private static int GradeId(string name)
        {
            // Grade names are looked up rather than cached, because tests create grades during the
            // run.
            return Scalar("select id from MT_grade where gradeName='" + name + "'");
        }

        private static int UserId(string name)
        {
            // Goes by login name (u_Name); the admin pages take the numeric u_ID.
            return Scalar("select u_ID from MT_User where u_Name='" + name + "'");
        }

        private static string EditMember(Browser admin, string name, Dictionary<string, string> fields)
        {
            // The user id is resolved first because User_Modi is opened by uid.
            string path = "admin/User/User_Modi.aspx?uid=" + UserId(name);
            string page = admin.Get(path);
            // Adds the submit button to the caller's own dictionary, so that dictionary is changed
            // after the call.
            fields["modiBtn"] = "修 改";
            return admin.PostBack(path, page, fields);
        }

        // --- orders

        [Fact]
        public void OrderListFiltersByStateAndFindsAnOrderByNumberOrDay()
        {
            // One product at 12.00 serves two members, so each order row can be told apart by
            // buyer name in the list.
            int product = Product("ListInk", "12.00");
            int unpaid = Order(MemberTests.Member("olist1"), product, 1), paid = Order(MemberTests.Member("olist2"), product, 2);
            Browser admin = Browser.Admin();
            // Only the second order is marked paid, which gives one order in each payment state.
            FromList(admin, "pay=1&oid=" + paid + "&action=pay");
            string list = admin.Get("admin/Order/Order_Manage.aspx");
            // List rows show the order number and then the buyer's name, and this adjacent pair is
            // what the test matches.
            Assert.Contains("<td>" + OrderNo(unpaid) + "</td><td>olist1</td>", list);
            // A search by order number must return the matching row and leave out the other order.
            string found = admin.PostBack("admin/Order/Order_Manage.aspx", list, new Dictionary<string, string> { { "txtsch", OrderNo(paid) }, { "btnseach", "搜索" } });
            Assert.Contains("<td>" + OrderNo(paid) + "</td><td>olist2</td>", found);
            Assert.DoesNotContain(OrderNo(unpaid), found);
            // Choosing value 1 in the Dropding list fires its postback, and the page answers with
            // a redirect to the unpaid list (pay=0), which the next assertion checks through
            // admin.Url.
            string unpaidOnly = admin.PostBack("admin/Order/Order_Manage.aspx", list, new Dictionary<string, string> { { "__EVENTTARGET", "Dropding" }, { "Dropding", "1" } });
            Assert.EndsWith("Order_Manage.aspx?pay=0", admin.Url);
            Assert.Contains(OrderNo(unpaid), unpaidOnly);
            Assert.DoesNotContain(OrderNo(paid), unpaidOnly);
            // Value 2 gives the paid list, the other way round from value 1.
            string paidOnly = admin.PostBack("admin/Order/Order_Manage.aspx", list, new Dictionary<string, string> { { "__EVENTTARGET", "Dropding" }, { "Dropding", "2" } });
            Assert.Contains(OrderNo(paid), paidOnly);
            Assert.DoesNotContain(OrderNo(unpaid), paidOnly);
            // Uses the test machine's local date, so it relies on the order having been placed on
            // the same calendar day.
            string today = admin.PostBack("admin/Order/Order_Manage.aspx", list, new Dictionary<string, string> { { "createDate", System.DateTime.Now.ToString("yyyy-MM-dd") }, { "btnseach", "搜索" } });
            Assert.Contains(OrderNo(unpaid), today);
            // A day with no orders gives the list's empty-state message instead of an empty table.
            string none = admin.PostBack("admin/Order/Order_Manage.aspx", list, new Dictionary<string, string> { { "createDate", "2000-01-01" }, { "btnseach", "搜索" } });
            Assert.Contains("暂时没有订单信息", none);
        }

        [Fact]
        public void PaymentIsSetOnlyWhileTheOrderIsNotShipped()
        {
            // Uses the shared Buyer, whose cart is empty at this point, so the order holds only
            // this product.
            int cart = Order(Buyer.Value, Product("StateInk", "9.00"), 1);
            Browser admin = Browser.Admin();
            // After marking the order paid, the toggle link flips to offer pay=0 and is labelled
            // as paid.
            string list = FromList(admin, "pay=1&oid=" + cart + "&action=pay");
            Assert.Contains("pay=0&oid=" + cart + "&action=pay'>已付款", list);
            // fa=2 puts the order in shipped state 2, which the database check confirms.
            FromList(admin, "fa=2&oid=" + cart + "&action=fa");
            Assert.Equal(2, Scalar("select isfa from MT_Cart where cart_ID=" + cart));
            // Once shipped, unpaying is refused with a message, and cart_IsPay must stay 1.
            Assert.Contains("抱歉！已经发货,不能改变付款设置", FromList(admin, "pay=0&oid=" + cart + "&action=pay"));
            Assert.Equal(1, Scalar("select cart_IsPay from MT_Cart where cart_ID=" + cart));
            // Setting fa back to 0 takes away the shipped state, and after that the same unpay
            // request succeeds.
            FromList(admin, "fa=0&oid=" + cart + "&action=fa");
            FromList(admin, "pay=0&oid=" + cart + "&action=pay");
            Assert.Equal(0, Scalar("select cart_IsPay from MT_Cart where cart_ID=" + cart));
        }

        [Fact]
        public void OrderIsShippedWithAWaybillNumberUsedOnce()
        {
            int product = Product("ShipInk", "7.00");
            Browser member = Buyer.Value;
            // Two orders from the same member at the same price, so the only difference between
            // them is the waybill.
            int first = Order(member, product, 1), second = Order(member, product, 1);
            Browser admin = Browser.Admin();
            // Reads the ship link for the first order from the list, keeping whatever fa value the
            // list puts in it.
            string link = Regex.Match(admin.Get("admin/Order/Order_Manage.aspx"), "href='(orderbuy.aspx\\?oid=" + first + "&fa=\\d+)'>发货").Groups[1].Value;
            string page = admin.Get("admin/Order/" + link);
            // The ship form shows the shipping-company label, which proves the ship page was
            // reached and not a refusal.
            Assert.Contains("<span id=\"DBphy\">快递公司</span>", page);
            // An empty waybill (vipprice field) is refused with a message and nothing is stored.
            Assert.Equal("温馨提示：抱歉！请填写发货单号！", Message(admin.PostBack("admin/Order/" + link, page, new Dictionary<string, string> { { "vipprice", "" }, { "modiBtn", "发 货" } })));
            // The waybill is "WB" plus the cart id, so it is unique to this order in a fresh
            // database.
            string shipped = admin.PostBack("admin/Order/" + link, page, new Dictionary<string, string> { { "vipprice", "WB" + first }, { "modiBtn", "发 货" } });
            Assert.Contains("alert('温馨提示：发货成功！');location.href='Order_Manage.aspx?pay=1&action=1'", shipped);
            // All three columns are checked in one string: shipped flag 1, the waybill in o_back
            // and o_phy 1; for cart 7 that is "1 WB7 1".
            Assert.Equal("1 WB" + first + " 1", Scalar("select isfa from MT_Cart where cart_ID=" + first) + " " + SqlHelper.ExecuteScalar("select o_back from MT_Cart where cart_ID=" + first) + " " + Scalar("select o_phy from MT_Cart where cart_ID=" + first));
            // The second order's ship page is opened directly with fa=1, without taking the link
            // from the list.
            string path = "admin/Order/orderbuy.aspx?oid=" + second + "&fa=1";
            page = admin.Get(path);
            // Reusing the first order's waybill is refused as a duplicate, and the second order's
            // shipped flag must stay 0.
            Assert.Equal("温馨提示：抱歉！发货失败，发货单号重复！", Message(admin.PostBack(path, page, new Dictionary<string, string> { { "vipprice", "WB" + first }, { "modiBtn", "发 货" } })));
            Assert.Equal(0, Scalar("select isfa from MT_Cart where cart_ID=" + second));
        }

        [Fact]
        public void OrdersAreDeletedOneOrSeveralWithTheirItems()
        {
            int product = Product("DelInk", "5.00");
            Browser member = Buyer.Value;
            int one = Order(member, product, 1), two = Order(member, product, 1);
            // The order number is read before deletion, because afterwards OrderNo would have no
            // row to read.
            string twoNo = OrderNo(two);
            Browser admin = Browser.Admin();
            // Deletes a single order through the list's query-string action.
            FromList(admin, "cartid=" + one + "&action=del");
            // Counts cannot be negative, so a sum of 0 means both the cart row and its item rows
            // are gone.
            Assert.Equal(0, Scalar("select count(*) from MT_Cart where cart_ID=" + one) + Scalar("select count(*) from MT_Order where o_CartID=" + one));
            string list = admin.Get("admin/Order/Order_Manage.aspx");
            // The bulk delete takes a comma-terminated id list in valuelist, the same format the
            // member and counter pages take.
            list = admin.PostBack("admin/Order/Order_Manage.aspx", list, new Dictionary<string, string> { { "valuelist", two + "," }, { "delBtn", "删除选中" } });
            Assert.DoesNotContain(twoNo, list);
            Assert.Equal(0, Scalar("select count(*) from MT_Cart where cart_ID=" + two) + Scalar("select count(*) from MT_Order where o_CartID=" + two));
        }

        [Fact]
        public void OrderDetailShowsItemsMarksAndDeletesOneAndKeepsANote()
        {
            Browser member = Buyer.Value;
            // Put in the cart before the order is placed, so this product ends up in the same
            // order as a second item.
            MemberTests.Buy(member, Product("DetailPaper", "20.00"), 1);
            int cart = Order(member, Product("DetailInk", "10.50"), 2);
            Browser admin = Browser.Admin();
            string path = "admin/Order/OrderDetail.aspx?cartid=" + cart;
            string detail = admin.Get(path);
            Assert.Contains("<span id=\"msg\">" + OrderNo(cart) + "</span>", detail);
            // The item row shows quantity 2 and unit price 10.50 straight after the product link.
            Assert.Contains("DetailInk</a> </td><td>2</td><td>10.50</td>", detail);
            // Payment and delivery cells match the values the checkout in MemberTests chooses.
            Assert.Contains("<td>支付宝</td><td>配送方式：</td><td>快递</td>", detail);
            Assert.Contains("<td>Order Road</td>", detail);
            // The item's o_ID is needed because the mark and delete links take oid per item, not
            // per order.
            int item = Scalar("select o_ID from MT_Order where o_CartID=" + cart + " and o_PName='DetailInk'");
            // deal=1 marks the item as handled, and the link then flips to deal=0 with the handled
            // label.
            detail = admin.Get(path + "&action=deal&oid=" + item + "&deal=1");
            Assert.Contains("oid=" + item + "&deal=0'>已处理", detail);
            // The note is posted from the page already loaded and is then checked on a fresh GET,
            // which proves it was stored and not only echoed back.
            string noted = admin.PostBack(path, detail, new Dictionary<string, string> { { "pz", "已电话确认" }, { "Button1", "提交批注" } });
            Assert.Contains("订单批注提交成功！", noted);
            Assert.Contains("已电话确认</textarea>", admin.Get(path));
            // Deleting one item must leave the other item of the same order, DetailPaper, on the
            // page.
            detail = admin.Get(path + "&action=del&oid=" + item);
            Assert.DoesNotContain("DetailInk", detail);
            Assert.Contains("DetailPaper", detail);
        }

        [Fact]
        public void PointsRedemptionIsShippedWithAWaybillNumberUsedOnce()
        {
            // Inserted directly, with a points cost (score) of 30, because no admin page adds a
            // product without pictures.
            SqlHelper.ExecuteNonQuery("insert into MT_Pro(pro_type, pro_vipprice, pro_price, Stock, status, protypeid, score, proLiit) values('RedeemCup', 1, 1, 100, 1, 1, 30, 5)");
            int product = Scalar("select max(pro_id) from MT_Pro where pro_type='RedeemCup'");
            Browser member = MemberTests.Member("ordm1");
            // Gives the member 100 points so that one redemption costing 30 can go through.
            SqlHelper.ExecuteNonQuery("update MT_User set score=100 where u_Name='ordm1'");
            string page = member.Get("Product/addscore.aspx?proid=" + product);
            Assert.Contains("兑换成功", member.PostBack("Product/addscore.aspx?proid=" + product, page, new Dictionary<string, string> { { "txtnum", "1" }, { "btnadd", "兑换" } }));
            // The redemption id is the newest MT_Integral row for this product.
            int redemption = Scalar("select max(id) from MT_Integral where proid=" + product);
            Browser admin = Browser.Admin();
            string path = "admin/Pro/progral.aspx?oid=" + redemption;
            page = admin.Get(path);
            // Name and address are the ones MemberTests.Member registered for ordm1.
            Assert.Contains("<span id=\"lebname\">Rordm1</span>", page);
            Assert.Contains("<span id=\"lebstes\">Road 1</span>", page);
            Assert.Equal("温馨提示：抱歉！请填写发货单号！", Message(admin.PostBack(path, page, new Dictionary<string, string> { { "vipprice", "" }, { "modiBtn", "发 货" } })));
            // Waybill "RD" plus the redemption id; a successful ship sets type to 1.
            Assert.Equal("温馨提示：发货成功！", Message(admin.PostBack(path, page, new Dictionary<string, string> { { "vipprice", "RD" + redemption }, { "modiBtn", "发 货" } })));
            Assert.Equal(1, Scalar("select type from MT_Integral where id=" + redemption));
            // The page from before shipping is posted again with the same waybill, and the shipped
            // redemption now refuses it as a duplicate.
            Assert.Equal("温馨提示：发货失败，发货单号重复！", Message(admin.PostBack(path, page, new Dictionary<string, string> { { "vipprice", "RD" + redemption }, { "modiBtn", "发 货" } })));
        }

        // --- members and grades

        [Fact]
        public void MembersAreFoundByNameAndLockedOutOfSignIn()
        {
            Register("ulist1");
            Register("ulist2");
            Browser admin = Browser.Admin();
            string list = admin.Get("admin/User/User_Manage.aspx");
            // Searches on the second name column (Rulist2) with dbsta set to 2; the row shows
            // login name and then that name.
            string found = admin.PostBack("admin/User/User_Manage.aspx", list, new Dictionary<string, string> { { "dbsta", "2" }, { "txtuname", "Rulist2" }, { "btnsech", "搜索" } });
            Assert.Contains("<td>ulist2</td><td>Rulist2</td>", found);
            Assert.DoesNotContain("<td>ulist1</td>", found);
            // actionFlag=0 locks ulist1.
            admin.Get("admin/User/User_Manage.aspx?uid=" + UserId("ulist1") + "&actionFlag=0");
            Browser member = new Browser();
            // A locked member's sign-in must fail, which loginShow.ashx shows by not answering
            // "1".
            MemberTests.SignIn(member, "ulist1", "pw123");
            Assert.NotEqual("1", member.Get("User/loginShow.ashx"));
            // Choosing 1 in the bdflag list shows only locked members, so only ulist1 appears.
            string locked = admin.PostBack("admin/User/User_Manage.aspx", list, new Dictionary<string, string> { { "__EVENTTARGET", "bdflag" }, { "bdflag", "1" } });
            Assert.Contains("<td>ulist1</td>", locked);
            Assert.DoesNotContain("<td>ulist2</td>", locked);
            // actionFlag=1 unlocks, and the same sign-in then succeeds.
            admin.Get("admin/User/User_Manage.aspx?uid=" + UserId("ulist1") + "&actionFlag=1");
            MemberTests.SignIn(member, "ulist1", "pw123");
            Assert.Equal("1", member.Get("User/loginShow.ashx"));
        }

        [Fact]
        public void MembersAreDeletedOneOrSeveralWithTheirOrders()
        {
            // The member has an order, so the test can check that deleting the member deletes the
            // order as well.
            Browser buyer = MemberTests.Member("udel1");
            int cart = Order(buyer, Product("UdelInk", "3.00"), 1);
            Register("udel2");
            Register("udel3");
            Browser admin = Browser.Admin();
            // Loads the list first, as FromList does for orders, before the query-string delete.
            admin.Get("admin/User/User_Manage.aspx");
            admin.Get("admin/User/User_Manage.aspx?uid=" + UserId("udel1") + "&action=del");
            // A sum of 0 proves the user, the cart and the order items are all gone.
            Assert.Equal(0, Scalar("select count(*) from MT_User where u_Name='udel1'") + Scalar("select count(*) from MT_Cart where cart_ID=" + cart) + Scalar("select count(*) from MT_Order where o_CartID=" + cart));
            string list = admin.Get("admin/User/User_Manage.aspx");
            // Two ids, each followed by a comma, for the bulk delete.
            list = admin.PostBack("admin/User/User_Manage.aspx", list, new Dictionary<string, string> { { "valuelist", UserId("udel2") + "," + UserId("udel3") + "," }, { "delBtn", "删除选中" } });
            Assert.DoesNotContain("udel", list);
            Assert.Equal(0, Scalar("select count(*) from MT_User where u_Name like 'udel%'"));
        }

        [Fact]
        public void AddedGradeGivenToAMemberDiscountsTheMembersCart()
        {
            Browser admin = Browser.Admin();
            // Counts grades first, so that the refused add can be shown to have changed nothing.
            int grades = Scalar("select count(*) from MT_grade");
            // An empty name must not save; only the absence of the success text is asserted, not a
            // particular error.
            string refused = AddGrade(admin, "", "80");
            Assert.DoesNotContain("添加等级成功", refused);
            Assert.Equal(grades, Scalar("select count(*) from MT_grade"));
            Assert.Equal("添加等级成功！", Message(AddGrade(admin, "金卡会员", "80")));
            Assert.Equal("抱歉！等级名称已经存在！", Message(AddGrade(admin, "金卡会员", "80")));
            // A second default grade is refused because one default already exists, even though
            // the name and rate are new.
            Assert.Equal("抱歉！默认等级已经存在！", Message(AddGrade(admin, "钻石会员", "70", true)));
            Browser member = MemberTests.Member("ugrade1");
            // Posting with an empty email must not save, so the member keeps grade 1.
            Assert.DoesNotContain("成功", EditMember(admin, "ugrade1", new Dictionary<string, string> { { "email", "" }, { "bdlever", GradeId("金卡会员").ToString() } }));
            Assert.Equal(1, Scalar("select u_grade from MT_User where u_Name='ugrade1'"));
            // Sets the new grade and a score of 150 together; the page answers with an alert and a
            // redirect script back to the member list.
            string saved = EditMember(admin, "ugrade1", new Dictionary<string, string> { { "bdlever", GradeId("金卡会员").ToString() }, { "score", "150" } });
            Assert.Contains("alert('温馨提示：更新基本资料成功！');location.href='User_Manage.aspx'", saved);
            Assert.Equal(150, Scalar("select score from MT_User where u_Name='ugrade1'"));
            // The edit page must show the new grade as the selected option.
            Assert.Contains("<option selected=\"selected\" value=\"" + GradeId("金卡会员") + "\">金卡会员</option>", admin.Get("admin/User/User_Modi.aspx?uid=" + UserId("ugrade1")));
            // Buy returns the cart page, which shows the grade's discount: rate 80 is shown as 8.0
            // off and 80%.
            string cart = MemberTests.Buy(member, Product("GradeInk", "25.00"), 1);
            Assert.Contains("您是金卡会员，您现在享有8.0折优惠", cart);
            // 25.00 at 80% gives 20.00 in the line.
            Assert.Contains("25.00 X 80% <font style='color:red'>￥20.00</font>", cart);
            // The checkout total is the discounted amount, 20.00, not 25.00.
            Assert.Contains("本次购物金额：<font color='red'>20.00</font>", MemberTests.CheckOut(member, new Dictionary<string, string>(), 3));
        }

        [Fact]
        public void GradeListEditsAGradeAndDeletingItMovesItsMembersToTheDefault()
        {
            Browser admin = Browser.Admin();
            // Grade at 95%, assigned below to a member so that deletion can be seen to move that
            // member.
            AddGrade(admin, "银卡会员", "95");
            int grade = GradeId("银卡会员");
            Register("ugrade2");
            EditMember(admin, "ugrade2", new Dictionary<string, string> { { "bdlever", grade.ToString() } });
            string list = admin.Get("admin/User/Userleverlist.aspx");
            // The grade link opens the member list filtered by gid, and the rate is shown with a
            // percent sign.
            Assert.Contains("User_Manage.aspx?gid=" + grade + "\">银卡会员</a></td><td>95%</td>", list);
            // Cuts the page at this grade's link, so the regex below finds this row's button and
            // not one from an earlier row.
            string row = list.Substring(list.IndexOf("gid=" + grade + "\""));
            // Fires the row's edit button by its generated control name, and this redirects to the
            // edit page for the same gid.
            string edit = admin.PostEvent("admin/User/Userleverlist.aspx", list, Regex.Match(row, "msglist\\$ctl\\d+\\$editbtn").Value);
            Assert.EndsWith("/admin/User/userlever_modi.aspx?gid=" + grade, admin.Url);
            string path = "admin/User/userlever_modi.aspx?gid=" + grade;
            Assert.DoesNotContain("成功", admin.PostBack(path, edit, new Dictionary<string, string> { { "ad_name", "" }, { "AdAddBtn", "修 改" } }));
            // Renaming to an existing grade name (普通会员) is refused.
            Assert.Equal("抱歉！等级名称已经存在！", Message(admin.PostBack(path, edit, new Dictionary<string, string> { { "ad_name", "普通会员" }, { "AdAddBtn", "修 改" } })));
            // Name and rate change together; the list then shows 银卡VIP at 85%.
            Assert.Contains("修改等级成功！", admin.PostBack(path, edit, new Dictionary<string, string> { { "ad_name", "银卡VIP" }, { "ad_content", "85" }, { "AdAddBtn", "修 改" } }));
            list = admin.Get("admin/User/Userleverlist.aspx");
            Assert.Contains("\">银卡VIP</a></td><td>85%</td>", list);
            row = list.Substring(list.IndexOf("gid=" + grade + "\""));
            // The delete button is found the same way as the edit button, from the cut-off row.
            list = admin.PostEvent("admin/User/Userleverlist.aspx", list, Regex.Match(row, "msglist\\$ctl\\d+\\$delbtn").Value);
            Assert.DoesNotContain("银卡VIP", list);
            // The member of the deleted grade must now carry the id of the grade whose
            // gradedefault is 1.
            Assert.Equal(Scalar("select id from MT_grade where gradedefault=1"), Scalar("select u_grade from MT_User where u_Name='ugrade2'"));
        }

        // --- visits

        [Fact]
        public void VisitsAreCountedPerAddressTotalledListedAndDeleted()
        {
            Browser visitor = new Browser();
            // The first visit makes sure the local address has a row, so before is read from an
            // existing row.
            visitor.Get("Counters/Counter.ashx");
            int before = Scalar("select counts from MT_Counter where ip='127.0.0.1'");
            visitor.Get("Counters/Counter.ashx");
            // A second visit from the same address adds exactly 1 to that address's count.
            Assert.Equal(before + 1, Scalar("select counts from MT_Counter where ip='127.0.0.1'"));
            // visits from other addresses (this machine has only its own)
            SqlHelper.ExecuteNonQuery("insert into MT_Counter(ip, counts, fromlink) values('10.0.0.1', 3, '')");
            SqlHelper.ExecuteNonQuery("insert into MT_Counter(ip, counts, fromlink) values('10.0.0.2', 2, '')");
            SqlHelper.ExecuteNonQuery("insert into MT_Counter(ip, counts, fromlink) values('10.0.0.3', 1, '')");
            Browser admin = Browser.Admin();
            string totals = admin.Get("admin/Counter/CouterIPOrTimes.aspx");
            // The totals page counts rows as distinct IPs and sums counts as visits; both are
            // compared against the table itself.
            Assert.Contains("一共有<font color='red'>" + Scalar("select count(*) from MT_Counter") + "</font>个访问IP", totals);
            Assert.Contains("一共有<font color='red'>" + Scalar("select sum(counts) from MT_Counter") + "</font>次访问", totals);
            string list = admin.Get("admin/Counter/Counters.aspx");
            Assert.Contains("<td>10.0.0.1</td><td>3</td>", list);
            // A single delete through delid takes effect on the same response.
            Assert.DoesNotContain("<td>10.0.0.1</td>", admin.Get("admin/Counter/Counters.aspx?delid=" + Scalar("select id from MT_Counter where ip='10.0.0.1'") + "&action=del"));
            list = admin.Get("admin/Counter/Counters.aspx");
            // Two ids joined by one comma with none at the end, which the page accepts as well.
            string chosen = Scalar("select id from MT_Counter where ip='10.0.0.2'") + "," + Scalar("select id from MT_Counter where ip='10.0.0.3'");
            list = admin.PostBack("admin/Counter/Counters.aspx", list, new Dictionary<string, string> { { "valuelist", chosen }, { "delBtn", "删除选中" } });
            // All three inserted 10.0.0.x rows are gone, and the local row is still there.
            Assert.DoesNotContain("<td>10.0.0.", list);
            Assert.Contains("<td>127.0.0.1</td>", list);
        }

        // --- statistics

        private static string Cell(string page, string id)
        {
            // Gives the text of the first element with this id, up to its first tag; an empty
            // string if there is none.
            return Regex.Match(page, "id=\"" + id + "\">([^<]*)<").Groups[1].Value;
        }

        [Fact]
        public void SalesOverviewCountsTheOrdersOfTheDateRange()
        {
            // Makes sure there is at least one order today before the range is counted.
            Order(Buyer.Value, Product("SumInk", "4.00"), 1);
            Browser admin = Browser.Admin();
            string page = admin.Get("admin/Counter/statiall.aspx");
            string today = System.DateTime.Now.ToString("yyyy-MM-dd");
            // Both date fields are set to today; the post redirects to a GET with dataUp and
            // datadow in the query string.
            string range = admin.PostBack("admin/Counter/statiall.aspx", page, new Dictionary<string, string> { { "createDate", today }, { "createDate_text", today }, { "addArtBtn", "统计" } });
            Assert.Contains("statiall.aspx?&dataUp=" + today + "&datadow=" + today, admin.Url);
            // Compared against every cart, which holds only while every order in the fresh
            // database was placed today.
            Assert.Equal(Scalar("select count(*) from MT_Cart").ToString(), Cell(range, "numberall"));
            Assert.Equal(Scalar("select count(*) from MT_User").ToString(), Cell(range, "userall"));
            string empty = admin.PostBack("admin/Counter/statiall.aspx", page, new Dictionary<string, string> { { "createDate", "2000-01-01" }, { "createDate_text", "2000-01-31" }, { "addArtBtn", "统计" } });
            // A range with no orders shows count 0, amount 0 and 0.00%.
            Assert.Equal("0 0 0.00%", Cell(empty, "numberall") + " " + Cell(empty, "priceall") + " " + Cell(empty, "doub"));
        }

        [Fact]
        public void ClassAndBrandRankingsAddUpTheirProductsSales()
        {
            // A class and a brand of their own keep other tests' products out of these rankings.
            SqlHelper.ExecuteNonQuery("insert into Class(Class_Name, Class_Depth, Channel_ID) values('统计墨盒', 1, 5)");
            int cls = Scalar("select max(Class_ID) from Class");
            SqlHelper.ExecuteNonQuery("insert into MT_band(bandName) values('统计品牌')");
            int brand = Scalar("select max(ID) from MT_band");
            Browser member = Buyer.Value;
            // Only added to the cart, so the order placed next also holds these 3 items.
            MemberTests.Buy(member, Product("RankInk", "6.00", cls, brand), 3);
            // The order then holds 3 × 6.00 and 2 × 10.00, so the class and the brand each rank
            // first with quantity 5 and 38.00.
            Order(member, Product("RankToner", "10.00", cls, brand), 2);
            Browser admin = Browser.Admin();
            string page = admin.Get("admin/Counter/statiproclass.aspx");
            // Choosing the class redirects to a GET with classid in the query string.
            string ranked = admin.PostBack("admin/Counter/statiproclass.aspx", page, new Dictionary<string, string> { { "kind", cls.ToString() }, { "addArtBtn", "统计" } });
            Assert.EndsWith("statiproclass.aspx?&classid=" + cls, admin.Url);
            Assert.Contains("<td>1</td><td>统计墨盒</td><td>5</td><td>38.00</td>", ranked);
            // The brand ranking shows the brand's id in the name column.
            Assert.Contains("<td>1</td><td>" + brand + "</td><td>5</td><td>38.00</td>", admin.Get("admin/Counter/statiproband.aspx?kinid=" + brand));
            // With a date range that has no orders, the class and the brand still show up, with 0
            // and 0.00.
            Assert.Contains("<td>统计墨盒</td><td>0</td><td>0.00</td>", admin.Get("admin/Counter/statiproclass.aspx?classid=" + cls + "&dataUp=2000-01-01&datadow=2000-01-31"));
            Assert.Contains("<td>" + brand + "</td><td>0</td><td>0.00</td>", admin.Get("admin/Counter/statiproband.aspx?kinid=" + brand + "&dataUp=2000-01-01&datadow=2000-01-31"));
        }

        [Fact]
        public void MemberRankingAndGradeTotalsCountAGradesMembersAndOrders()
        {
            Browser admin = Browser.Admin();
            AddGrade(admin, "统计等级", "90");
            int grade = GradeId("统计等级");
            Browser member = MemberTests.Member("ostat1");
            // The member is moved into the new 90% grade before buying, so the totals can be read
            // per grade.
            EditMember(admin, "ostat1", new Dictionary<string, string> { { "bdlever", grade.ToString() } });
            MemberTests.Buy(member, Product("StatInk", "8.00"), 2);
            // The order holds 2 × 8.00 plus 1 × 5.00, which is 21.00 before the discount.
            int done = Order(member, Product("StatPaper", "5.00"), 1);
            // The order is marked paid and then shipped (fa=2) before the statistics are read.
            FromList(admin, "pay=1&oid=" + done + "&action=pay");
            FromList(admin, "fa=2&oid=" + done + "&action=fa");
            string page = admin.Get("admin/Counter/statiUserorder.aspx");
            string ranked = admin.PostBack("admin/Counter/statiUserorder.aspx", page, new Dictionary<string, string> { { "kind", grade.ToString() }, { "addArtBtn", "统计" } });
            // The member ranking lists the member's u_ID, the grade, 1 order and 21.00.
            Assert.Contains("<td>1</td><td>" + UserId("ostat1") + "</td><td>统计等级</td><td>1</td><td>21.00</td>", ranked);
            // The grade totals show 1 member, 1 order and 18.90, which is 21.00 at 90%.
            Assert.Contains("<td>统计等级</td><td>1</td><td>1</td><td>18.90</td>", admin.Get("admin/Counter/Counterspro.aspx"));
            page = admin.Get("admin/Counter/Counterspro.aspx");
            string empty = admin.PostBack("admin/Counter/Counterspro.aspx", page, new Dictionary<string, string> { { "createDate", "2000-01-01" }, { "createDate_text", "2000-01-31" }, { "addArtBtn", "统计" } });
            // A range with no orders still lists the grade, with all totals at zero.
            Assert.Contains("<td>统计等级</td><td>0</td><td>0</td><td>0.00</td>", empty);
        }

        [Fact]
        public void OrderChartDrawsTheYearsMonthsAndListsTheChosenMonthsOrders()
        {
            int cart = Order(Buyer.Value, Product("ChartInk", "2.00"), 1);
            Browser admin = Browser.Admin();
            string page = admin.Get("admin/Order/ordercart.aspx");
            // The image src carries a number after ? and alt text with a four-digit year; only the
            // path before ? is captured.
            string image = Regex.Match(page, "<img src=\"(/temp/userreginfo.png)\\?\\d+\" alt=\"\\d{4}年各月订单量\"").Groups[1].Value;
            byte[] png = admin.GetBytes(image.TrimStart('/'));
            Assert.Equal("image/png", admin.ContentType);
            // The first four bytes of the response must equal the expected header bytes.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, new[] { png[0], png[1], png[2], png[3] });
            // With no month chosen, numberall counts every cart.
            Assert.Equal(Scalar("select count(*) from MT_Cart").ToString(), Cell(page, "numberall"));
            int month = System.DateTime.Now.Month;
            string chosen = admin.PostBack("admin/Order/ordercart.aspx", page, new Dictionary<string, string> { { "dbordermath", month.ToString() }, { "addArtBtn", "查询" } });
            // Choosing a month redirects to a URL ending with the current year and the month.
            Assert.EndsWith("&yer=" + System.DateTime.Now.Year + "&mch=" + month, admin.Url);
            Assert.Contains("<td><a href=\"OrderDetail.aspx?cartid=" + cart + "\">" + OrderNo(cart) + "</a></td>", chosen);
            // month % 12 + 1 is the month after the current one, so 12 gives 1 and 3 gives 4; it
            // is never the current month.
            string other = admin.PostBack("admin/Order/ordercart.aspx", page, new Dictionary<string, string> { { "dbordermath", (month % 12 + 1).ToString() }, { "addArtBtn", "查询" } });
            // The other month is expected to have no orders, which holds for a fresh database.
            Assert.Equal("0", Cell(other, "numberall"));
            Assert.Contains("暂时没有订单信息", other);
        }
    }
}
