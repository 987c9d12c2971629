/*
 * Drives the running site over HTTP as a visitor would, mostly through the Browser helper, and
 * checks the returned HTML, script fragments, redirects and cookies. Raw HttpWebRequest is used
 * where a cookie value holds commas. Fixture rows are inserted with plain SQL through SqlHelper,
 * which reads back each new identity. Links and handler URLs are pulled out of the pages
 * themselves, so later requests follow what the pages actually emit. Tests that change MT_Config
 * restore it in finally blocks. Settings read at application start need the site restarted through
 * start.sh, after which this process's pooled SQL connections are cleared.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // The front pages, site-wide controls and handlers, used as a visitor would on the site that
    // test.sh starts with a fresh database. Rows that only admin pages of other areas (or no page)
    // add are inserted with SQL.
    public class FrontTests
    {
        private static int Insert(string sql)
        {
            return System.Convert.ToInt32(SqlHelper.ExecuteScalar(sql + "; select @@IDENTITY"));
        }

        /// <summary>
        /// Creates a top-level class (depth 1) in the given channel. Setting Class_Path to the
        /// class's own id needs that id first, so it is done as a second statement.
        /// </summary>
        private static int NewClass(string name, int channel)
        {
            int id = Insert("insert into Class(Class_Name, Class_Depth, Channel_ID) values('" + name + "', 1, " + channel + ")");
            SqlHelper.ExecuteNonQuery("update Class set Class_Path='" + id + "' where Class_ID=" + id);
            return id;
        }

        // A request with the given Cookie header; Browser's cookie container would split a cookie
        // value at its commas (the recently-viewed list "1,2"), which a browser keeps whole.
        private static string WithCookie(string path, string cookie, out string setCookie)
        {
            // Browser.Site ends with a slash (the counter test compares Browser.Site +
            // "Product/Product.aspx"), so paths are passed without a leading slash.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Browser.Site + path);
            // Setting the raw header sends the value exactly as given, with no cookie container to
            // split it.
            request.Headers["Cookie"] = cookie;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                // Only the Set-Cookie header is handed back. The product test checks that it
                // carries the extended viewed list.
                setCookie = response.Headers["Set-Cookie"];
                return reader.ReadToEnd();
            }
        }

        // The path of the link with the given text.
        internal static string Href(string page, string text)
        {
            // Takes the first link whose text sits exactly between its opening tag's > and the
            // next <. The href may be in single or double quotes, and a leading slash is dropped
            // so the result can go straight to Browser.Get. HtmlDecode turns &amp; back into &.
            // For example, href="/Product/Pro.aspx">产品中心< gives Product/Pro.aspx. With no match,
            // Groups[1] is empty and the caller ends up requesting the site root.
            return WebUtility.HtmlDecode(Regex.Match(page, "href=['\"]/?([^'\"]*)['\"][^>]*>" + Regex.Escape(text) + "<").Groups[1].Value);
        }

        // The path of the handler that a page's script asks.
        internal static string Asked(string page, string handler)
        {
            // Returns the first double-quoted absolute path that starts with the handler name,
            // without its leading slash and with whatever follows it up to the closing quote.
            return Regex.Match(page, "\"/(" + Regex.Escape(handler) + "[^\"]*)\"").Groups[1].Value;
        }

        // Application_Start reads the settings once: the site is started again the README's way
        // (bash start.sh keeps the database), and the pooled connections to the old database server go.
        private static void Restart()
        {
            ProcessStartInfo start = new ProcessStartInfo("bash", "start.sh") { UseShellExecute = false, RedirectStandardOutput = true,
                WorkingDirectory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../..") };
            using (Process process = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit so the child cannot block
                // on a full pipe buffer. A non-zero exit code fails the test.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
            System.Data.SqlClient.SqlConnection.ClearAllPools();
        }

        // --- application ---

        [Fact]
        public void SiteSettingsAreReadAtStartSoAChangedNameAndClosingShowAfterARestart()
        {
            // The name and the open state are read only at start. After the direct update the page
            // still shows the old name until Restart. With webOpen=2 the site is closed:
            // webOpenClose.ashx returns a script holding the maintenance message, and
            // webCloseNote.ashx returns a notice page titled with the new name.
            Assert.Contains("<a href=\"/\">PRIRONOR</a>", new Browser().Get("Msg/index.aspx"));
            SqlHelper.ExecuteNonQuery("update MT_Config set webName='新站名', webOpen=2 where id=1");
            try
            {
                Assert.Contains("<a href=\"/\">PRIRONOR</a>", new Browser().Get("Msg/index.aspx"));
                Restart();
                Assert.Contains("<a href=\"/\">新站名</a>", new Browser().Get("Msg/index.aspx"));
                Assert.Contains("网站维护中，请稍后访问。</td></tr></table>')", new Browser().Get("webOpenClose.ashx"));
                Assert.Contains("<title>新站名网站信息提示!</title>", new Browser().Get("webCloseNote.ashx"));
            }
            finally
            {
                // Restores the defaults and restarts again, so every later test sees an open site
                // named PRIRONOR.
                SqlHelper.ExecuteNonQuery("update MT_Config set webName='PRIRONOR', webOpen=1 where id=1");
                Restart();
            }
            // This runs only after the finally block has restored the settings and restarted the
            // site. An open site gets an empty script body.
            Assert.Equal("", new Browser().Get("webOpenClose.ashx"));
        }

        /// <summary>
        /// A query string or form field holding an SQL keyword sends front pages, including the
        /// SNews postback, to index.aspx. The keyword-free word discount passes through, and admin
        /// pages keep their URL even with one. The guestbook handler is the exception on the front
        /// end: it stores a message even when the content is a select statement.
        /// </summary>
        [Fact]
        public void SqlWordsInAFrontPagesQueryOrFormGoToTheHomePage()
        {
            Browser browser = new Browser();
            browser.Get("Product/Pro.aspx?keywords=select");
            Assert.EndsWith("/index.aspx", browser.Url);
            browser.Get("Product/Pro.aspx?keywords=discount");
            Assert.EndsWith("/Product/Pro.aspx?keywords=discount", browser.Url);
            string page = browser.Get("Channel/news/SNews.aspx");
            // ImageButton1.x and .y are what a browser posts for an image-button click, and
            // WebForms needs them to raise the button's click event.
            browser.PostBack("Channel/news/SNews.aspx", page, new Dictionary<string, string> { { "keywords", "1;delete" }, { "ImageButton1.x", "1" }, { "ImageButton1.y", "1" } });
            Assert.EndsWith("/index.aspx", browser.Url);
            browser.Get("admin/Index.aspx?x=select");
            Assert.EndsWith("/admin/Index.aspx?x=select", browser.Url);
            page = browser.Get("Msg/index.aspx");
            browser.PostBack("Msg/MsgAction.ashx", page, new Dictionary<string, string> { { "Name", "筛选" }, { "Email", "f@example.com" }, { "Title", "过滤测试" }, { "content", "select * from MT_Msg" } });
            Assert.Equal(1, SqlHelper.ExecuteScalar("select count(*) from MT_Msg where msg_Title='过滤测试'"));
        }

        // --- message board ---

        [Fact]
        public void GuestbookMessagesShowOnTheBoardOnceTheAdministratorPublishesThem()
        {
            // Messages posted to MsgAction.ashx are stored but not shown until msg_Flag is set to
            // 1. A post with an empty Email gets an empty response and stores nothing. Once
            // published, messages show newest first with the reply under the content, and Msg.aspx
            // pages them ten at a time.
            Browser browser = new Browser();
            string board = browser.Get("Msg/index.aspx");
            Assert.Contains("<form action=\"/Msg/MsgAction.ashx\" method=\"post\">", board);
            foreach (string n in new[] { "甲", "乙" })
                Assert.Contains("发表留言成功", browser.PostBack("Msg/MsgAction.ashx", board, new Dictionary<string, string> {
                    { "Name", "访客" + n }, { "Email", "g@example.com" }, { "Title", "留言" + n }, { "content", "内容" + n } }));
            Assert.Equal("", browser.PostBack("Msg/MsgAction.ashx", board, new Dictionary<string, string> {
                { "Name", "访客丙" }, { "Email", "" }, { "Title", "留言丙" }, { "content", "内容丙" } }));
            Assert.Equal(0, SqlHelper.ExecuteScalar("select count(*) from MT_Msg where msg_Name='访客丙'"));
            Assert.DoesNotContain("留言甲", browser.Get("Msg/index.aspx"));

            SqlHelper.ExecuteNonQuery("update MT_Msg set msg_Flag=1, msg_BackDes='谢谢' where msg_Name in ('访客甲', '访客乙')");
            Assert.Matches("<dl><dt>留言乙 - 访客乙 .*</dt><dd>内容乙</dd><dd>回复：谢谢</dd></dl><dl><dt>留言甲 - 访客甲", browser.Get("Msg/index.aspx"));
            string list = browser.Get("Msg/Msg.aspx");
            Assert.Contains("<dd>内容甲</dd>", list);
            Assert.Contains("每页显示<font color='red'>10</font>条", list);
        }

        // --- products ---

        [Fact]
        public void ProductsAreListedByClassAndKeywordAndViewedOnesAreRemembered()
        {
            // The child class is first inserted with Parent_ID 0 and patched afterwards, because
            // its Class_Path joins the root id and its own id with a pipe, for example "12|13".
            int root = NewClass("办公纸", 5), child = Insert("insert into Class(Class_Name, Parent_ID, Class_Depth, Channel_ID) values('复印纸', 0, 2, 5)");
            SqlHelper.ExecuteNonQuery("update Class set Parent_ID=" + root + ", Class_Path='" + root + "|" + child + "' where Class_ID=" + child);
            // Product a is filed under the child kind and product b directly under the root. The
            // root's list must therefore show both products, while the child's list shows only a.
            int a = Insert("insert into MT_Pro(classID, pro_kind, pro_brandName, pro_type, pro_vipprice, pro_price, pro_des) values(" + root + ", " + child + ", '得力', '复印纸甲', 30, 25, '白色复印纸')");
            int b = Insert("insert into MT_Pro(classID, pro_kind, pro_brandName, pro_type, pro_vipprice, pro_price, pro_des) values(" + root + ", " + root + ", '晨光', '相纸乙', 50, 45, '照片纸')");
            Browser browser = new Browser();
            string list = browser.Get("Product/Pro.aspx");
            Assert.Contains("<a href=\"/Product/Pro.aspx?classid=" + child + "&kindname=复印纸\">复印纸</a>", list);
            list = browser.Get("Product/Pro.aspx?classid=" + root);
            Assert.Contains("ProInfo.aspx?id=" + a + "\">复印纸甲</a>", list);
            Assert.Contains("ProInfo.aspx?id=" + b + "\">相纸乙</a>", list);
            Assert.DoesNotContain("相纸乙", browser.Get("Product/Pro.aspx?classid=" + child));
            // A fresh browser searches by keyword, and the num span reports the single match.
            Assert.Contains("<span id=\"num\">1</span>", new Browser().Get("Product/Pro.aspx?keywords=相纸"));

            Assert.Contains("<div>白色复印纸</div>", browser.Get("Product/ProInfo.aspx?id=" + a));
            // Viewing a product stores its id in the showpro cookie. A non-numeric id renders a
            // page with an empty heading rather than an error.
            Assert.Equal(a.ToString(), browser.Cookie("showpro"));
            Assert.Contains("<h1></h1>", browser.Get("Product/ProInfo.aspx?id=abc"));
            Assert.Contains("title='复印纸甲'>", browser.Get("httphandler/ShowPro.ashx"));
            string cookie;
            // Viewing b while the cookie holds a appends b after a comma. ShowPro.ashx lists every
            // product in that list and returns an empty body to a browser with no cookie.
            Assert.Contains("<h1>相纸乙</h1>", WithCookie("Product/ProInfo.aspx?id=" + b, "showpro=" + a, out cookie));
            Assert.Contains("showpro=" + a + "," + b + ";", cookie);
            string recent = WithCookie("httphandler/ShowPro.ashx", "showpro=" + a + "," + b, out cookie);
            Assert.Contains("title='复印纸甲'>", recent);
            Assert.Contains("title='相纸乙'>", recent);
            Assert.Equal("", new Browser().Get("httphandler/ShowPro.ashx"));
        }

        // Follows the list's link named text, then its pager's 下一页 links; returns every page read.
        private static string ListPages(Browser browser, string list, string text)
        {
            // The first link is found by its exact text and resolved under Product/. Each loop
            // step reads a page and then takes that page's single-quoted 下一页 link, because list is
            // reassigned to the page just read. On the last page there is no such link, so the
            // match is empty, the path becomes just Product/, and the loop stops. The result is
            // the concatenated HTML of every page read.
            string pages = "", path = "Product/" + WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(list, "<a href=\"([^\"]*)\">" + text + "</a>").Groups[1].Value);
            for (; path != "Product/"; path = "Product/" + System.Text.RegularExpressions.Regex.Match(list, "<a href='([^']*)'>下一页</a>").Groups[1].Value)
                pages += list = browser.Get(path);
            return pages;
        }

        [Fact]
        public void ProductListFiltersByPriceBandAndBrandAcrossItsPages()
        {
            // Seven pens are priced 30/25 and one at 120/110, and only the first cheap pen and the
            // dear one get bandID 1. The 0-49 band must run past one page and reach the seventh
            // pen without the dear one. The 默认品牌 link must list just the two bandID 1 rows.
            for (int i = 0; i < 7; i++)
                Insert("insert into MT_Pro(pro_brandName, pro_type, pro_vipprice, pro_price, bandID) values('晨光', '价位笔" + i + "', 30, 25, " + (i == 0 ? 1 : 0) + ")");
            Insert("insert into MT_Pro(pro_brandName, pro_type, pro_vipprice, pro_price, bandID) values('晨光', '价位笔贵', 120, 110, 1)");
            Browser browser = new Browser();
            // The product list is reached through the home page's 产品中心 link rather than a fixed
            // path.
            string list = browser.Get(System.Text.RegularExpressions.Regex.Match(browser.Get(""), "<a href=\"/([^\"]*)\">产品中心</a>").Groups[1].Value);
            string band = ListPages(browser, list, "0-49");
            Assert.Contains("下一页", band);
            Assert.Contains(">价位笔6</a>", band);
            Assert.DoesNotContain("价位笔贵", band);
            string brand = ListPages(browser, list, "默认品牌");
            Assert.Contains(">价位笔0</a>", brand);
            Assert.Contains(">价位笔贵</a>", brand);
            Assert.DoesNotContain(">价位笔1</a>", brand);
        }

        [Fact]
        public void ProductPicturesAreListed()
        {
            // A product's pictures are the MT_Propic rows carrying its id. SProduct.aspx?pid lists
            // them in insertion order as 74-pixel thumbnails, each linking the full image. A
            // non-numeric pid lists none.
            int id = Insert("insert into MT_Pro(pro_type) values('图册商品')");
            SqlHelper.ExecuteNonQuery("insert into MT_Propic(proid, propicUrl) values(" + id + ", 'UpFile/propic/1.jpg')");
            SqlHelper.ExecuteNonQuery("insert into MT_Propic(proid, propicUrl) values(" + id + ", 'UpFile/propic/2.jpg')");
            Browser browser = new Browser();
            string product = browser.Get("Product/ProInfo.aspx?id=" + id);
            Assert.Contains("SProduct.aspx?pid=" + id + "\">商品图片</a>", product);
            string pictures = browser.Get("Product/SProduct.aspx?pid=" + id);
            Assert.Contains("<li><a href='/UpFile/propic/1.jpg'><img height='74' width='74' src='/UpFile/propic/1.jpg'></a></li><li><a href='/UpFile/propic/2.jpg'>", pictures);
            Assert.DoesNotContain("UpFile/propic", browser.Get("Product/SProduct.aspx?pid=x"));
        }

        [Fact]
        public void ColourRibbonPageListsTheProductsOfItsTwoKinds()
        {
            // The ribbon page lists products of kind 26 in one list and kind 41 in a following
            // one. The kind-41 row with flag 0 must be left out.
            Insert("insert into MT_Pro(pro_kind, pro_type, pro_brandName) values(26, '色带甲', '爱普生')");
            Insert("insert into MT_Pro(pro_kind, pro_type, pro_brandName) values(41, '新色带乙', '得实')");
            Insert("insert into MT_Pro(pro_kind, pro_type, pro_brandName, flag) values(41, '下架色带', '得实', 0)");
            string page = new Browser().Get("Product/ColorPro.aspx?kindname=色带");
            Assert.Contains("<span id=\"getkey\">--色带</span>", page);
            Assert.Matches("色带甲</a> 爱普生</li>[\\s\\S]*</ul>[\\s\\S]*新色带乙</a> 得实", page);
            Assert.DoesNotContain("下架色带", page);
        }

        // --- consumables and printers ---

        private static int[] Consumables()
        {
            // Builds a shared fixture: a consumables kind in channel 1, a printer kind in channel
            // 2, one brand of each, and two consumables. It also adds two printers whose
            // p_applytohc lists consumable ids separated by commas: HL-2140 takes both
            // consumables, HL-1110 only the black one. The ids come back in the order kind, brand,
            // printer brand, black, drum and HL-2140, so callers use indexes 0 to 5.
            int kind = NewClass("硒鼓", 1), printerKind = NewClass("激光打印机", 2);
            int brand = Insert("insert into MT_TradeClass(Class_Name) values('兄弟耗材')");
            int printerBrand = Insert("insert into MT_TradeClass_Sec(Class_Name) values('兄弟')");
            int black = Insert("insert into MT_Hc(hc_kind, hc_type, hc_type1, hc_brand, hc_marketprice, hc_vipprice, hc_des) values(" + kind + ", 'TN-黑色粉盒', 'TN1', " + brand + ", 120, 99, '原装粉盒')");
            int drum = Insert("insert into MT_Hc(hc_kind, hc_type, hc_brand, hc_marketprice, hc_vipprice, hc_des, hc_stockstatus) values(" + kind + ", 'DR-硒鼓', " + brand + ", 300, 260, '长寿命', '有')");
            int printer = Insert("insert into MT_Print(p_type, p_kind, pbrand, p_applytohc) values('HL-2140', " + printerKind + ", " + printerBrand + ", '" + black + "," + drum + "')");
            Insert("insert into MT_Print(p_type, p_kind, pbrand, p_applytohc) values('HL-1110', " + printerKind + ", " + printerBrand + ", '" + black + "')");
            return new[] { kind, brand, printerBrand, black, drum, printer };
        }

        [Fact]
        public void ConsumablesAreListedSearchedAndShownWithTheirPrinters()
        {
            // ids[3] is the black cartridge, ids[4] the drum and ids[5] printer HL-2140. The plain
            // list shows kind and brand names, and a keyword search matches the type, so TN-黑色
            // finds only the cartridge. No match shows the advanced-search hint.
            int[] ids = Consumables();
            Browser browser = new Browser();
            string list = browser.Get("Product/Product.aspx");
            Assert.Contains("ProductInfo.aspx?id=" + ids[4] + "\">DR-硒鼓</a></td><td>硒鼓</td><td>兄弟耗材</td>", list);
            Assert.Contains("长寿命</td><td><input type='image' src='../Skins/image/s19.gif'", list);
            string found = new Browser().Get("Product/Product.aspx?keywords=TN-黑色");
            Assert.Contains("ProductInfo.aspx?id=" + ids[3] + "\"", found);
            Assert.DoesNotContain("DR-硒鼓", found);
            Assert.Contains("暂无任何信息！【<a href='SProduct.aspx?come=yes'>高级搜索</a>】", new Browser().Get("Product/Product.aspx?keywords=没有这种"));

            Browser searcher = new Browser();
            string search = searcher.Get("Product/SProduct.aspx?come=yes");
            Assert.Contains("<option value=\"" + ids[5] + "\">HL-2140</option>", search);
            // The advanced search posts kind, brand and keyword, then redirects to a SProduct.aspx
            // URL carrying printid=0 because no printer was chosen. Only the drum's description
            // contains 长寿命.
            found = searcher.PostBack("Product/SProduct.aspx?come=yes", search, new Dictionary<string, string> {
                { "hcKind", ids[0].ToString() }, { "hcBrand", ids[1].ToString() }, { "keywords", "长寿命" }, { "ImageButton1.x", "1" }, { "ImageButton1.y", "1" } });
            Assert.Contains("SProduct.aspx?printid=0&keywords=", searcher.Url);
            Assert.Contains("ProductInfo.aspx?id=" + ids[4] + "\"", found);
            Assert.DoesNotContain("ProductInfo.aspx?id=" + ids[3] + "\"", found);

            // A consumable's page lists each printer whose p_applytohc contains its id, so the
            // cartridge shows both printers and the drum only HL-2140. Following a printer link
            // lists the two consumables HL-2140 takes.
            string info = browser.Get("Product/ProductInfo.aspx?id=" + ids[3]);
            Assert.Contains("<h1>TN-黑色粉盒</h1>", info);
            Assert.Contains("<a href='SProduct.aspx?printid=" + ids[5] + "&printname=HL-2140&brandpname=兄弟' class='aself'>HL-2140</a>", info);
            Assert.Contains("HL-1110", info);
            Assert.DoesNotContain("HL-1110", browser.Get("Product/ProductInfo.aspx?id=" + ids[4]));
            found = new Browser().Get("Product/SProduct.aspx?printid=" + ids[5] + "&printname=HL-2140&brandpname=兄弟");
            Assert.Contains("适用于<font color='#FF5A00'><b>兄弟->HL-2140</b>", found);
            Assert.Contains("<span id=\"num\">2</span>", found);
        }

        [Fact]
        public void PrinterBrandsLeadToTheirPrintersAndConsumables()
        {
            // The printer-brand page links Print.aspx with empty kind parameters. Choosing a
            // consumable there and posting Button1 redirects to its info page with the brand name.
            // A brand with no printers renders no option elements.
            int[] ids = Consumables();
            Browser browser = new Browser();
            Assert.Contains("<a href=\"Print.aspx?pbrandid=" + ids[2] + "&amp;kindid=&amp;kindname=\">兄弟</a>", browser.Get("Product/PrintBrand.aspx"));
            string printers = browser.Get("Product/Print.aspx?pbrandid=" + ids[2]);
            Assert.Contains("<span id=\"pbrand\">兄弟</span>", printers);
            Assert.Contains("<a href='SProduct.aspx?pbrandid=" + ids[2] + "&printid=" + ids[5] + "&brandpname=兄弟&printname=HL-2140&classid=' class='classstyle1'>HL-2140</a>", printers);
            string info = browser.PostBack("Product/Print.aspx?pbrandid=" + ids[2], printers, new Dictionary<string, string> { { "hcs", ids[4].ToString() }, { "Button1", "查看" } });
            Assert.Contains("ProductInfo.aspx?id=" + ids[4] + "&brandpname=", browser.Url);
            Assert.Contains("<h1>DR-硒鼓</h1>", info);
            Assert.Contains("<font color='red'>兄弟</font>品牌打印机的耗材", info);
            Assert.DoesNotContain("<option", new Browser().Get("Product/Print.aspx?pbrandid=" + Insert("insert into MT_TradeClass_Sec(Class_Name) values('无机型')")));
        }

        // --- news, about, help, notices ---

        [Fact]
        public void NewsIsListedSearchedReadAndCounted()
        {
            // The news pages list only articles with stateNow 1, so the third article stays
            // hidden. A keyword search finds by the article's summary text, and SNews.aspx filters
            // by kind and keyword together.
            int kind = NewClass("行业动态", 3);
            if (kind == 6) kind = NewClass("行业动态", 3); // the news pages leave class 6 out (ClassID<>6)
            // isPic 1 with a picture path makes this article appear in SlideAd.ashx as its title,
            // picture path and info link joined by dashes.
            int a = Insert("insert into MT_Article(channelID, classID, title, keyWord, articleInstr, content, stateNow, isPic, picPath) values(3, " + kind + ", '新品发布会', '发布', '新品简介', '<p>正文一</p>', 1, 1, 'ArtUploadPic/a.jpg')");
            int b = Insert("insert into MT_Article(channelID, classID, title, articleInstr, content, stateNow) values(3, " + kind + ", '价格调整', '调价说明', '<p>正文二</p>', 1)");
            Insert("insert into MT_Article(channelID, classID, title, content, stateNow) values(3, " + kind + ", '未审核新闻', 'x', 0)");
            Browser browser = new Browser();
            string list = browser.Get("Channel/news/news.aspx");
            Assert.Contains("<a href=\"Info.aspx?artid=" + b + "\">价格调整</a>", list);
            Assert.DoesNotContain("未审核新闻", list);
            Assert.Contains("<span id=\"num\">1</span>", new Browser().Get("Channel/news/news.aspx?keywords=调价"));

            Browser searcher = new Browser();
            string search = searcher.Get("Channel/news/SNews.aspx");
            Assert.Contains("<option value=\"" + kind + "\">┝行业动态</option>", search);
            string found = searcher.PostBack("Channel/news/SNews.aspx", search, new Dictionary<string, string> { { "newsKind", kind.ToString() }, { "keywords", "发布" }, { "ImageButton1.x", "1" }, { "ImageButton1.y", "1" } });
            Assert.Contains("artid=" + a + "\">新品发布会</a>", found);
            Assert.DoesNotContain("价格调整", found);

            Assert.Contains("<div><p>正文一</p></div>", browser.Get("Channel/news/Info.aspx?artid=" + a));
            browser.Get("Channel/news/news1.ashx?id=" + a);
            // After the info-page read and this call to news1.ashx, hits stands at 2.
            Assert.Equal(2, SqlHelper.ExecuteScalar("select hits from MT_Article where articleID=" + a));
            // A non-numeric artid gets an alert script that sends the browser to the home page.
            Assert.Contains("alert('此信息已不存在！');location.href='/';", browser.Get("Channel/news/Info.aspx?artid=abc"));

            // getnewslist.ashx renders the class heading and its titles as an HTML fragment. An
            // unmatched keyword yields the not-found text instead.
            string fragment = browser.Get("httphandler/getnewslist.ashx?classid=" + kind);
            Assert.Contains("<h3>行业动态</h3>", fragment);
            Assert.Contains("title='价格调整'", fragment);
            Assert.Contains("未找到相关记录", new Browser().Get("httphandler/getnewslist.ashx?keywords=没有这条"));
            Assert.Contains("新品发布会-ArtUploadPic/a.jpg-/Channel/news/info.aspx?artid=" + a, browser.Get("Ad/SlideAd.ashx"));
            Assert.Contains("<h1>新品发布会</h1>", browser.Get("Channel/news/info.aspx?artid=" + a));
        }

        [Fact]
        public void AboutPagesAreShownByPageOrClass()
        {
            // About pages of channel 6 are reached two ways. By class, the page shows the class's
            // first page and lists its pages as ?adutid links. By page id, it shows a breadcrumb
            // and the content. With neither parameter the browser ends at the site root. The class
            // is also linked from the news page.
            int kind = NewClass("公司信息", 6);
            Insert("insert into MT_about(aboutname, aboutdes, classID) values('公司简介', '<p>我们是</p>', " + kind + ")");
            int contact = Insert("insert into MT_about(aboutname, aboutdes, classID) values('联系我们', '<p>电话</p>', " + kind + ")");
            Browser browser = new Browser();
            Assert.Contains("<a href=\"/Channel/about/info.aspx?adclassid=" + kind + "\">公司信息</a>", browser.Get("Channel/news/news.aspx"));
            string page = browser.Get("Channel/about/info.aspx?adclassid=" + kind);
            Assert.Contains("<h1>公司简介</h1>", page);
            Assert.Contains("<li><a href='?adutid=" + contact + "'>联系我们</a></li>", page);
            page = browser.Get("Channel/about/info.aspx?adutid=" + contact);
            Assert.Contains("&nbsp;&gt;&nbsp;公司信息&nbsp;&gt;&nbsp;联系我们</p>", page);
            Assert.Contains("<div><p>电话</p></div>", page);
            browser.Get("Channel/about/info.aspx");
            Assert.Equal(Browser.Site, browser.Url);
        }

        [Fact]
        public void HelpCentreListsItsClassesAndTitles()
        {
            // The help centre's main page shows each channel-4 class as a heading, with its
            // published titles linking info.aspx by helpid.
            int kind = NewClass("配送说明", 4);
            int a = Insert("insert into MT_Article(channelID, classID, title, content, stateNow) values(4, " + kind + ", '配送范围', 'x', 1)");
            string page = new Browser().Get("Channel/help/main.aspx");
            Assert.Contains("<h2>配送说明</h2>", page);
            Assert.Contains("<li><a target='_blank' href='info.aspx?helpid=" + a + "'>配送范围</a></li>", page);
        }

        [Fact]
        public void NoticeIsReadFromTheLeftColumn()
        {
            // A notice linked from the product page opens by its id. A non-numeric id gets an
            // alert whose redirect target is the notice page viewed just before.
            int id = Insert("insert into MT_Notice(MT_Title, MT_Content) values('五一放假', '<p>放假三天</p>')");
            Browser browser = new Browser();
            Assert.Contains("<a href=\"/Channel/service/info.aspx?notice=" + id + "\">五一放假</a>", browser.Get("Product/Product.aspx"));
            Assert.Contains("<div><p>放假三天</p></div>", browser.Get("Channel/service/info.aspx?notice=" + id));
            Assert.Contains("alert('此信息不存在！');location.href='http://127.0.0.1:8080/Channel/service/info.aspx?notice=" + id + "';", browser.Get("Channel/service/info.aspx?notice=x"));
        }

        // --- site-wide controls ---

        [Fact]
        public void HeaderFooterAndLeftColumnShowTheirTemplates()
        {
            // The header, left-column and footer spans carry their template HTML. The left column
            // links each channel-1 class to SProduct.aspx, and the page loads webOpenClose.ashx
            // and Counter.ashx as scripts.
            int kind = NewClass("墨粉", 1);
            string page = new Browser().Get("Channel/news/SNews.aspx");
            Assert.Contains("<span id=\"allHead1_topStr\"><div class=\"head\"><a href=\"/\">PRIRONOR</a> <a href=\"/Product/Pro.aspx\">产品中心</a>", page);
            Assert.Contains("</script><script src=\"/webOpenClose.ashx\"", page);
            Assert.Contains("<span id=\"Left1_leftStr\"><div class=\"left\">", page);
            Assert.Contains("<a href=\"/Product/SProduct.aspx?classid=" + kind + "&kindname=墨粉\">墨粉</a>", page);
            Assert.Contains("Copyright PRIRONOR</div><script src=\"/Counters/Counter.ashx\"", page);
            Assert.Contains("<a href=\"/Channel/news/news.aspx\">新闻中心</a>", new Browser().Get(""));
        }

        [Fact]
        public void HeaderLeadsToSignInRegistrationMemberCentreAndCartAndShowsLoginBarAndCartCount()
        {
            // Parts of the header are filled by handlers that the page's scripts call. Before
            // sign-in they give the login prompt, an empty name, login state 0 and cart count 0.
            // toshttp.ashx has the current page path appended to its URL. After registering and
            // signing in through Login.ashx, the same handlers give the user name with a trailing
            // space, state 1 and the member-centre link.
            Browser browser = new Browser();
            string products = Href(browser.Get(""), "产品中心");
            string page = browser.Get(products);
            Assert.Contains("[登录]</a>，新用户？", browser.Get(Asked(page, "httphandler/toshttp.ashx") + "/Product/Pro.aspx"));
            Assert.Equal("", browser.Get(Asked(page, "httphandler/topName.ashx")));
            Assert.Equal("0", browser.Get(Asked(page, "User/loginShow.ashx")));
            Assert.Equal("0", browser.Get(Asked(page, "httphandler/ordernum.ashx")));
            browser.Get(Href(page, "注册"));
            Assert.EndsWith("/User/RegRead.aspx", browser.Url);
            MemberTests.Register(browser, "hdr1", "pw1");
            string login = browser.Get(Href(page, "登录"));
            browser.PostBack("User/Login.ashx", login, new Dictionary<string, string> { { "txtUserName", "hdr1" }, { "txtPwd", "pw1" } });
            page = browser.Get(products);
            Assert.Equal("hdr1 ", browser.Get(Asked(page, "httphandler/topName.ashx")));
            Assert.Contains("进入<a  href=\"/User/Index.aspx\" style='color:red'>会员中心</a>", browser.Get(Asked(page, "httphandler/toshttp.ashx")));
            Assert.Equal("1", browser.Get(Asked(page, "User/loginShow.ashx")));
            Assert.Contains("用户名：hdr1", browser.Get(Href(page, "会员中心")));
            browser.Get(Href(page, "购物车("));
            Assert.EndsWith("/Shopping/Cart.aspx", browser.Url);
        }

        // --- handlers ---

        // An ad added on the admin frame's add page (启用 checked, as it opens, unless "ad_isuse" is posted empty).
        private static int AddAd(Browser admin, string name, Dictionary<string, string> fields)
        {
            // Adds the name and the submit button value to the caller's dictionary, then posts the
            // add form fetched fresh for this post. The id is looked up by ad name, so names must
            // be unique in MT_Ad.
            fields["ad_name"] = name;
            fields["AdAddBtn"] = "添加广告";
            admin.PostBack("admin/Ad/Ad_Add.aspx", admin.Get("admin/Ad/Ad_Add.aspx"), fields);
            return (int)SqlHelper.ExecuteScalar("select ad_ID from MT_Ad where ad_Name='" + name + "'");
        }

        [Fact]
        public void AdIsWrittenAsScript()
        {
            // Ad_Show.ashx answers with a document.write script. A text ad links its content, and
            // a picture ad emits an img with a site-root path and its size. Line breaks in the
            // content are written as \r\n escapes inside the script string. A disabled ad or a
            // non-numeric id yields an empty body.
            Browser admin = Browser.Admin();
            Assert.Contains("<a href=\"Ad/Ad_Add.aspx\" target=\"rightframe\">添加广告</a>", admin.Get("admin/ManageCenter.aspx"));
            int text = AddAd(admin, "文字广告", new Dictionary<string, string> { { "ad_content", "优惠活动" }, { "ad_url", "http://ad.example/" } });
            int picture = AddAd(admin, "图片广告", new Dictionary<string, string> { { "ad_content", "横幅" }, { "isPic", "on" }, { "picPath", "AdPic/a.gif" }, { "ad_width", "468" }, { "ad_height", "60" }, { "ad_url", "http://ad.example/2" } });
            int lines = AddAd(admin, "两行广告", new Dictionary<string, string> { { "ad_content", "新品\r\n特价" }, { "ad_url", "http://ad.example/4" } });
            int off = AddAd(admin, "停用广告", new Dictionary<string, string> { { "ad_content", "已停" }, { "ad_url", "http://ad.example/3" }, { "ad_isuse", "" } });
            Browser browser = new Browser();
            Assert.Contains("document.write('<table border=0 cellpadding=0 cellspacing=0 width=\"100%\"><tr><td align=center><a href=\"http://ad.example/\"   target=\"_blank\">优惠活动</a>", browser.Get("Ad_Show.ashx?Ad=" + text));
            Assert.Contains("<img src=\"/AdPic/a.gif\" width=468 height=60", browser.Get("Ad_Show.ashx?Ad=" + picture));
            Assert.Contains(">新品\\r\\n特价</a>", browser.Get("Ad_Show.ashx?Ad=" + lines));
            Assert.Equal("", browser.Get("Ad_Show.ashx?Ad=" + off));
            Assert.Equal("", browser.Get("Ad_Show.ashx?Ad=abc"));
        }

        [Fact]
        public void VisitsAreCountedPerAddressWithTheReferringPage()
        {
            // Counter rows are keyed by client address, and a missing row counts as 0 beforehand.
            // counts comes back as a long, so the expected value is built as a long to compare
            // equal. fromlink records the page the request came from.
            Browser browser = new Browser();
            browser.Get("Product/Product.aspx");
            object before = SqlHelper.ExecuteScalar("select counts from MT_Counter where ip='127.0.0.1'");
            browser.Get("Counters/Counter.ashx");
            Assert.Equal((before == null ? 0L : (long)before) + 1, SqlHelper.ExecuteScalar("select counts from MT_Counter where ip='127.0.0.1'"));
            Assert.Equal(Browser.Site + "Product/Product.aspx", SqlHelper.ExecuteScalar("select fromlink from MT_Counter where ip='127.0.0.1'"));
        }

        [Fact]
        public void SiteOpenStateIsReadFromTheSettings()
        {
            // open_User.ashx reports webOpen on each request with no restart needed: 1 while open,
            // the maintenance text while it is 2.
            Assert.Equal("1", new Browser().Get("httphandler/open_User.ashx"));
            SqlHelper.ExecuteNonQuery("update MT_Config set webOpen=2 where id=1");
            try
            {
                Assert.Equal("网站维护中，请稍后访问。", new Browser().Get("httphandler/open_User.ashx"));
            }
            finally
            {
                SqlHelper.ExecuteNonQuery("update MT_Config set webOpen=1 where id=1");
            }
        }

        [Fact]
        public void PublishedCommentsOfAProductAreListedOnItsPage()
        {
            // Three comments are stored, one with flag 0, and the handler lists only the flag 1
            // ones. The product page carries its pid for the handler. A fresh browser posting to
            // the handler directly is redirected to the site root.
            int id = Insert("insert into MT_Pro(pro_type) values('评论商品')");
            foreach (string[] c in new[] { new[] { "好用", "1" }, new[] { "一般", "1" }, new[] { "待审核", "0" } })
                SqlHelper.ExecuteNonQuery("insert into MT_ProCommen(proid, Commendes, flag) values(" + id + ", '" + c[0] + "', " + c[1] + ")");
            Browser browser = new Browser();
            string page = browser.Get("Product/ProInfo.aspx?id=" + id);
            Assert.Contains("\"pid=" + id + "\"", page);
            string comments = browser.PostBack(Asked(page, "httphandler/Commentary.ashx"), "", new Dictionary<string, string> { { "pid", id.ToString() } });
            Assert.Contains("lt5_d2'>&nbsp; &nbsp; 好用</dd>", comments);
            Assert.Contains("lt5_d2'>&nbsp; &nbsp; 一般</dd>", comments);
            Assert.DoesNotContain("待审核", comments);
            Browser stranger = new Browser();
            stranger.PostBack("httphandler/Commentary.ashx", "", new Dictionary<string, string> { { "pid", id.ToString() } });
            Assert.Equal(Browser.Site, stranger.Url);
        }

        // The administrator generates the points shop (integral.html) that the header links.
        [Fact]
        public void PointsShopFromTheHeaderListsThePointsProducts()
        {
            // A non-zero score puts the product in the points shop, and the list and detail pages
            // show 500 points.
            int id = Insert("insert into MT_Pro(pro_type, score) values('积分台灯', 500)");
            Browser admin = Browser.Admin();
            string generate = Href(admin.Get("admin/ManageCenter.aspx"), "生成静态页");
            string form = admin.Get("admin/" + generate);
            // box is the form's field name for the integral entry, posted with the value integral
            // to generate that page.
            string box = AdminTemplateTests.Check(form, "indexpagelist", "integral");
            try
            {
                Assert.Contains("更新完成", admin.PostBack("admin/" + generate, form, new Dictionary<string, string> { { box, "integral" }, { "actionbtn", "生成" } }));
                Browser browser = new Browser();
                string shop = browser.Get(Href(browser.Get(Href(browser.Get(""), "产品中心")), "积分商城"));
                Assert.Contains("<title>积分商城</title>", shop);
                string list = browser.Get(Asked(shop, "httphandler/prosounr.ashx"));
                Assert.Contains("href='/Product/ProInfo.aspx?id=" + id + "&classid=0'>积分台灯</a></p><p>现需<strong class='red'>500</strong>积分", list);
                Assert.Contains("积分兑换：500 分/件", browser.Get(Href(list, "积分台灯")));
                Browser stranger = new Browser();
                // A fresh browser asking the handler directly is redirected to the site root.
                stranger.Get("httphandler/prosounr.ashx");
                Assert.Equal(Browser.Site, stranger.Url);
            }
            finally
            {
                // The generated page is deleted even if an assertion fails, so it does not stay on
                // the site for other tests.
                File.Delete(Browser.SiteFile("integral.html"));
            }
        }
    }
}
