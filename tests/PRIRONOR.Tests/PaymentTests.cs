/*
 * Drives the running site through three online payment gateways and a bank transfer, checking both
 * the requests the site builds and how it treats replies. Each test places a real order with
 * PlaceOrder. It then either follows the order page's payment link (a redirect read with Location,
 * or a posted form) or plays the gateway's reply with fields signed by Signed and Md5. Replies the
 * site must confirm with the gateway are sent inside a Gateway, which answers every outbound call;
 * outside it, those confirmations fail. Results are read back from the database, the mail folder
 * and the pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // The payment gateways' requests and replies of an order placed on the site that test.sh starts with
    // a fresh database, reached from the payment links of Shopping/BuyOrder.aspx, and the buyer's receipt
    // mail. The merchant keys (MT_PayOnLine, no admin page) are set for each test and emptied again.
    public class PaymentTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these keys are set before every test and
        /// cleared by Dispose after it; rows 3, 1 and 6 are the payids the Alipay, ChinaBank and
        /// Tenpay tests pass.
        /// </summary>
        public PaymentTests()
        {
            SqlHelper.ExecuteNonQuery("update MT_PayOnLine set pay_ZhangHao='alikey', pay_PrentID='2088013', pay_Email='seller@test.org' where pay_ID=3");
            SqlHelper.ExecuteNonQuery("update MT_PayOnLine set pay_ZhangHao='cbkey', pay_MiYao='cbmerchant' where pay_ID=1");
            SqlHelper.ExecuteNonQuery("update MT_PayOnLine set pay_ZhangHao='1200000013', pay_MiYao='tenkey' where pay_ID=6");
        }

        public void Dispose()
        {
            // There is no where clause, so every payment row loses these four columns, including
            // rows the constructor did not touch.
            SqlHelper.ExecuteNonQuery("update MT_PayOnLine set pay_ZhangHao='', pay_PrentID='', pay_Email='', pay_MiYao=''");
        }

        // Plays the gateway at the address where web.config's defaultProxy sends the site's outbound HTTP:
        // answers "true" to each request and keeps its request line.
        private sealed class Gateway : IDisposable
        {
            /// <summary>
            /// The port is fixed, so a second Gateway cannot start while one is listening; tests
            /// hold it in a using block.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 8088);
            public readonly List<string> Requests = new List<string>();

            public Gateway()
            {
                // Lets a new listener bind right after the previous test's listener stopped, while
                // old connections on the port may linger.
                listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                listener.Start();
                // Background, so a thread still blocked in AcceptTcpClient cannot keep the test
                // process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                            // Only the request line is kept; a request sent through a proxy
                            // carries the full target URL there, which the notify test compares.
                            lock (Requests) Requests.Add(reader.ReadLine());
                            // Reads up to the blank line that ends the headers; any request body
                            // is left unread.
                            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                            byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\nConnection: close\r\n\r\ntrue");
                            stream.Write(reply, 0, reply.Length);
                        }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }

        // A member (registered with the mail address name@test.org and signed in) buys a product through
        // its page and checks out with the payment method; returns BuyOrder.aspx's page.
        private static string PlaceOrder(Browser browser, string name, int payid)
        {
            // The product type is the buyer name, so the id can be found again below; price 41.00
            // is the amount every gateway assertion expects.
            SqlHelper.ExecuteNonQuery("insert into MT_Pro(pro_type, pro_brandName, pro_vipprice, pro_price, Stock, status, protypeid, score, proLiit) values('" + name + "', 'Brand', 41.00, 41.00, 100, 1, 1, 0, 5)");
            MemberTests.Register(browser, name, "pw123");
            MemberTests.SignIn(browser, name, "pw123");
            MemberTests.Buy(browser, Convert.ToInt32(SqlHelper.ExecuteScalar("select max(pro_id) from MT_Pro where pro_type='" + name + "'")), 1);
            return MemberTests.CheckOut(browser, new Dictionary<string, string> { { "rname", "R" + name } }, payid);
        }

        private static bool Paid(string orderNo)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar("select cart_IsPay from MT_Cart where cart_OrderNo='" + orderNo + "'")) == 1;
        }

        // The address a page redirects to, not followed.
        private static string Location(Browser browser, string path)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Browser.Site + path);
            request.CookieContainer = browser.Cookies;
            // With auto-redirect off, the redirect to the external gateway is not followed and
            // only its Location header is read; the shared cookies carry the buyer's session.
            request.AllowAutoRedirect = false;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                return response.Headers["Location"];
        }

        private static Dictionary<string, string> Query(string url)
        {
            // Splits on '&' and then '=', unescaping the value. A repeated key makes ToDictionary
            // throw, and a value holding its own '=' keeps only the part before it. With no '?',
            // IndexOf gives -1 and the whole text is parsed.
            return url.Substring(url.IndexOf('?') + 1).Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        // The gateways' signed text: the fields other than the signature with a value, sorted by name, k=v joined by '&'.
        private static string Signed(IDictionary<string, string> fields)
        {
            // Example: out_trade_no=A, total_fee=41.00, sign_type=MD5, sign=x gives
            // out_trade_no=A&total_fee=41.00. Alipay appends the key straight after this text;
            // Tenpay appends &key= and the key.
            return string.Join("&", fields.Where(f => f.Value != "" && f.Key != "sign" && f.Key != "sign_type").OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + "=" + f.Value));
        }

        private static string Encode(IDictionary<string, string> fields)
        {
            // Escapes values but not keys and keeps insertion order; builds the GET query that
            // plays a gateway's reply.
            return string.Join("&", fields.Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value)));
        }

        // The mails that the mail server (start.sh's aiosmtpd, Maildir run/mail) took for the address, their bodies decoded.
        private static string Mails(string to)
        {
            StringBuilder bodies = new StringBuilder();
            // Climbs five levels from the test output folder to run/mail; only messages still in
            // the Maildir new folder are read.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../run/mail/new")))
            {
                // Headers and body split at the first blank line; the To header must be a whole
                // line that is not the first, to match.
                string[] parts = File.ReadAllText(file).Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
                if (parts[0].Contains("\nTo: " + to + "\n"))
                    bodies.Append(Encoding.UTF8.GetString(Convert.FromBase64String(parts[1])));
            }
            return bodies.ToString();
        }

        // --- Alipay

        [Fact]
        public void AlipayLinkSendsTheBuyerToTheGatewaySignedWithTheSecurityCode()
        {
            Browser browser = new Browser();
            string page = PlaceOrder(browser, "alibuyer1", 3);
            // The href is unquoted and relative to Shopping; HtmlDecode turns &amp; back into &
            // before the link is requested.
            string link = WebUtility.HtmlDecode(Regex.Match(page, "<a href=\\.\\./(Alipays/StandardPay\\.aspx\\?[^>]*)>").Groups[1].Value);
            Assert.DoesNotContain("alikey", link);
            string url = Location(browser, link);
            Assert.StartsWith("https://www.alipay.com/cooperate/gateway.do?", url);
            Dictionary<string, string> query = Query(url);
            Assert.Equal(MemberTests.OrderNo(page), query["out_trade_no"]);
            Assert.Equal("41.00", query["total_fee"]);
            Assert.Equal("2088013", query["partner"]);
            Assert.False(query.ContainsKey("key"));
            // The gateway URL carries a signature of its sorted fields plus the code, never the
            // code itself.
            Assert.Equal(Md5(Signed(query) + "alikey"), query["sign"]);
        }

        [Fact]
        public void AlipayNotifyConfirmedByTheGatewayAnswersSuccessAndMailsTheBuyer()
        {
            string no = MemberTests.OrderNo(PlaceOrder(new Browser(), "alibuyer2", 3));
            Dictionary<string, string> notify = new Dictionary<string, string> {
                { "notify_id", "nid2" }, { "out_trade_no", no }, { "total_fee", "41.00" }, { "trade_status", "TRADE_FINISHED" }, { "sign_type", "MD5" } };
            notify["sign"] = Md5(Signed(notify) + "alikey");
            // Without a Gateway, the site's confirmation call fails, so even a correctly signed
            // notify answers fail and sends no mail.
            Assert.Equal("fail", new Browser().PostBack("Alipays/Alipay_Notify.aspx", "", notify));
            Assert.DoesNotContain(no, Mails("alibuyer2@test.org"));
            using (Gateway gateway = new Gateway())
            {
                Assert.Equal("success", new Browser().PostBack("Alipays/Alipay_Notify.aspx", "", notify));
                // Exactly one outbound call, to the notify query with the partner id and the
                // notify_id from the post.
                Assert.Equal("GET http://notify.alipay.com/trade/notify_query.do?&partner=2088013&notify_id=nid2 HTTP/1.1", gateway.Requests.Single());
                // Changing a signed field without signing again must fail.
                notify["total_fee"] = "0.01";
                Assert.Equal("fail", new Browser().PostBack("Alipays/Alipay_Notify.aspx", "", notify));
            }
            Assert.Contains("的购物订单：<font color='red'>" + no + "</font>在线支付成功", Mails("alibuyer2@test.org"));
            Assert.False(Paid(no));
        }

        [Fact]
        public void AlipayReturnShowsSuccessOnlyForASignedConfirmedReply()
        {
            string no = MemberTests.OrderNo(PlaceOrder(new Browser(), "alibuyer3", 3));
            Dictionary<string, string> reply = new Dictionary<string, string> {
                { "notify_id", "nid3" }, { "out_trade_no", no }, { "total_fee", "41.00" }, { "trade_status", "TRADE_FINISHED" } };
            reply["sign"] = Md5(Signed(reply) + "alikey");
            // The return page also needs the gateway's confirmation, so the same signed reply
            // fails without it.
            Assert.Contains("支付宝在线支付失败", new Browser().Get("Alipays/Alipay_Return.aspx?" + Encode(reply)));
            using (new Gateway())
            {
                Assert.Contains("支付宝在线支付成功", new Browser().Get("Alipays/Alipay_Return.aspx?" + Encode(reply)));
                // A signature made with another code is refused even when the gateway confirms.
                reply["sign"] = Md5(Signed(reply) + "otherkey");
                Assert.Contains("支付宝在线支付失败", new Browser().Get("Alipays/Alipay_Return.aspx?" + Encode(reply)));
            }
        }

        // --- ChinaBank

        [Fact]
        public void ChinaBankFormAndItsReplyMarkTheOrderPaid()
        {
            Browser browser = new Browser();
            string page = PlaceOrder(browser, "cbbuyer1", 1), no = MemberTests.OrderNo(page);
            // Send.aspx answers with an HTML form posted to the gateway instead of a redirect, so
            // its fields are scraped by name and value.
            string form = browser.Get(WebUtility.HtmlDecode(Regex.Match(page, "<a href=\\.\\./(chinabank/Send\\.aspx\\?[^>]*)>").Groups[1].Value));
            Assert.Contains("action=\"https://pay3.chinabank.com.cn/PayGate\"", form);
            Dictionary<string, string> fields = Regex.Matches(form, "name=\"([^\"]*)\" value=\"([^\"]*)\"").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            Assert.Equal(no, fields["v_oid"]);
            Assert.Equal("41.00", fields["v_amount"]);
            Assert.Equal("cbmerchant", fields["v_mid"]);
            Assert.Equal("cbbuyer1@test.org", fields["v_rcvemail"]);
            // The signed text is amount, currency, order number, merchant id and return URL in
            // that order, then the key, as upper-case MD5.
            Assert.Equal(Md5("41.00CNY" + no + "cbmerchant" + fields["v_url"] + "cbkey").ToUpper(), fields["v_md5info"]);

            Dictionary<string, string> reply = new Dictionary<string, string> { { "v_oid", no }, { "v_pstatus", "20" }, { "v_amount", "41.00" }, { "v_moneytype", "CNY" } };
            // Signed with the merchant id in place of the key, so the site must refuse it and
            // leave the order unpaid.
            reply["v_md5str"] = Md5(no + "2041.00CNYcbmerchant").ToUpper();
            // The receive page is the return URL's path, made relative by dropping its leading
            // slash.
            string receive = new Uri(fields["v_url"]).AbsolutePath.Substring(1);
            Assert.DoesNotContain("success", new Browser().PostBack(receive, "", reply));
            Assert.False(Paid(no));
            reply["v_md5str"] = Md5(no + "2041.00CNYcbkey").ToUpper();
            Assert.StartsWith("success", new Browser().PostBack(receive, "", reply));
            Assert.True(Paid(no));
        }

        // --- Tenpay

        [Fact]
        public void TenpayPageSendsTheBuyerToTheGatewaySignedWithTheKey()
        {
            Browser browser = new Browser();
            string page = PlaceOrder(browser, "tenbuyer1", 6);
            Assert.Contains("财付通", page);
            Assert.DoesNotContain("银行汇款", page);
            // Here the href is followed by a space or '>', so the match stops at either.
            string url = Location(browser, WebUtility.HtmlDecode(Regex.Match(page, "<a href=\\.\\./(tenpay/md5_pay\\.aspx\\?[^ >]*)").Groups[1].Value));
            Assert.StartsWith("https://www.tenpay.com/cgi-bin/med/show_opentrans.cgi?", url);
            Dictionary<string, string> query = Query(url);
            Assert.Equal(MemberTests.OrderNo(page), query["mch_vno"]);
            // mch_price is the 41.00 order in hundredths.
            Assert.Equal("4100", query["mch_price"]);
            Assert.Equal("1200000013", query["chnid"]);
            Assert.Equal(Browser.Site + "tenpay/payshow.aspx", query["mch_returl"]);
            Assert.Equal(Md5(Signed(query) + "&key=tenkey").ToUpper(), query["sign"]);
        }

        [Fact]
        public void TenpayReturnSignedWithTheKeyMarksTheOrderPaidAndAddsPoints()
        {
            Browser buyer = new Browser();
            string no = MemberTests.OrderNo(PlaceOrder(buyer, "tenbuyer2", 6));
            Dictionary<string, string> reply = new Dictionary<string, string> { { "cmdno", "12" }, { "retcode", "0" }, { "status", "3" }, { "mch_vno", no }, { "chnid", "1200000013" }, { "attach", "CreateIdeal" } };
            // Signed first with another key: the page must report a signature failure and change
            // neither the order nor the buyer's score.
            reply["sign"] = Md5(Signed(reply) + "&key=otherkey").ToUpper();
            Func<int> score = () => Convert.ToInt32(SqlHelper.ExecuteScalar("select score from MT_User where u_Name='tenbuyer2'"));
            Assert.Contains("认证签名失败", new Browser().Get("tenpay/payshow.aspx?" + Encode(reply)));
            Assert.False(Paid(no));
            Assert.Equal(0, score());
            reply["sign"] = Md5(Signed(reply) + "&key=tenkey").ToUpper();
            Assert.Contains("支付成功", new Browser().Get("tenpay/payshow.aspx?" + Encode(reply)));
            Assert.True(Paid(no));
            Assert.Equal(4, score());
            // Replaying the same valid reply must not add points again.
            new Browser().Get("tenpay/payshow.aspx?" + Encode(reply));
            Assert.Equal(4, score());
            Assert.Contains("等待发货", buyer.Get("User/index.aspx"));
        }

        // --- offline payment

        [Fact]
        public void BankTransferOrderShowsTheAdministratorsOfflinePaymentText()
        {
            Browser admin = Browser.Admin();
            // The admin saves the offline payment text through the editor page's postback, passing
            // the page just fetched.
            admin.PostBack("admin/PayType/payAD.aspx", admin.Get("admin/PayType/payAD.aspx"), new Dictionary<string, string> { { "FCKeditor1", "<p>汇款账号 6222-0001</p>" }, { "Button1", "保存" } });
            // Payment method 4 is the bank transfer; its order page shows the saved HTML as is.
            string page = PlaceOrder(new Browser(), "bankbuyer1", 4);
            Assert.Contains("<u>银行汇款</u>", page);
            Assert.Contains("<p>汇款账号 6222-0001</p>", page);
        }
    }
}
