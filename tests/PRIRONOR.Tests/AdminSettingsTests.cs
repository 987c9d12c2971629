/*
 * Drives the administration's account, site-settings, cache, database-backup, payment, delivery
 * and shipping-company pages through Browser sessions. Each test fetches a page, posts one form
 * action or opens an action URL, and checks the returned HTML, the next page or the matching
 * database row read with SqlHelper. New administrators are created through the add form and then
 * used on their own: they are signed in, edited, locked or deleted. Tests that change shared
 * settings or the home template put them back in finally blocks, because later tests read the same
 * rows.
 */
using System.Collections.Generic;
using System.IO;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // The administration's accounts, settings, database and payment/delivery pages, used from the
    // admin frame as a browser would, on the site that test.sh starts with a fresh database.
    public class AdminSettingsTests
    {
        /// <summary>
        /// The name serves as both login name and real name, and the password is typed twice, as
        /// the form asks.
        /// </summary>
        private static string AddAdministrator(Browser browser, string name, string password)
        {
            string page = browser.Get("admin/AdminUser/Admin_Add.aspx");
            return browser.PostBack("admin/AdminUser/Admin_Add.aspx", page, new Dictionary<string, string> {
                { "adminName", name }, { "adminRealName", name }, { "adminPassword", password },
                { "adminPasswordAgain", password }, { "adminAdd", "添加管理员" } });
        }

        /// <summary>
        /// A new Browser per call, so the sign-in starts with no session; the result is the URL the
        /// sign-in lands on.
        /// </summary>
        private static string PageAfterSignIn(string name, string password)
        {
            Browser browser = new Browser();
            // The tests below use this URL to tell the outcome apart: ManageCenter.aspx after a
            // successful sign-in, Index.aspx after a refused one.
            browser.SignIn(name, password);
            return browser.Url;
        }

        private static int AdministratorId(string name)
        {
            // Cast straight to int, so the name must exist.
            return (int)SqlHelper.ExecuteScalar("select ID from MT_admin where username='" + name + "'");
        }

        [Fact]
        public void AdministratorIsAddedOnceUnderAName()
        {
            Browser browser = Browser.Admin();
            Assert.Contains("管理员注册成功", AddAdministrator(browser, "editor1", "pw1"));
            // A second add under the same login name is refused.
            Assert.Contains("管理员登录名己经存在", AddAdministrator(browser, "editor1", "pw1"));
            Assert.Contains("<td>editor1</td>", browser.Get("admin/AdminUser/Admin_Add.aspx"));
        }

        [Fact]
        public void AdministratorListLocksAndDeletes()
        {
            Browser browser = Browser.Admin();
            AddAdministrator(browser, "editor2", "pw2");
            int id = AdministratorId("editor2");
            // Loads the list first, before the action URL.
            browser.Get("admin/AdminUser/Admin_Add.aspx");
            // action=1 locks the administrator, and the link then flips to action=0 with the
            // locked label.
            string list = browser.Get("admin/AdminUser/Admin_Add.aspx?statusid=" + id + "&action=1");
            Assert.Contains("statusid=" + id + "&action=0'>已锁定", list);
            // the newest administrator is the grid's first row
            list = browser.PostEvent("admin/AdminUser/Admin_Add.aspx", list, "GridView1", "Delete$0");
            Assert.DoesNotContain("editor2", list);
        }

        [Fact]
        public void AdministratorIsEditedButNotToAnotherAdministratorsName()
        {
            Browser browser = Browser.Admin();
            AddAdministrator(browser, "editor3", "pw3");
            string path = "admin/AdminUser/Admin_Modify.aspx?adminid=" + AdministratorId("editor3");
            string page = browser.Get(path);
            Assert.Contains("value=\"editor3\"", page);
            // Renaming to an existing administrator's name ("admin") is refused as a duplicate.
            Assert.Contains("管理员登录名重复", browser.PostBack(path, page, new Dictionary<string, string> { { "adminn", "admin" }, { "adminAdd", "修改" } }));
            // Fetched again so that the successful edit posts a fresh form, not the one from the
            // refused attempt.
            page = browser.Get(path);
            Assert.Contains("修改成功", browser.PostBack(path, page, new Dictionary<string, string> {
                { "adminn", "editor3b" }, { "adminRealName", "Ed" }, { "adminPassword", "pw3b" }, { "adminAdd", "修改" } }));
            // The renamed account signs in with its new name and password.
            Assert.EndsWith("/admin/ManageCenter.aspx", PageAfterSignIn("editor3b", "pw3b"));
        }

        [Fact]
        public void AdministratorChangesOwnPasswordAndSignsInWithIt()
        {
            AddAdministrator(Browser.Admin(), "editor4", "old4");
            Browser browser = new Browser();
            browser.SignIn("editor4", "old4");
            string page = browser.Get("admin/AdminUser/UpdatePwd.aspx");
            Assert.Contains("editor4", page);
            // One dictionary, sent once with the wrong old password and then sent again after
            // correcting it.
            Dictionary<string, string> wrong = new Dictionary<string, string> { { "OldPwd", "bad" }, { "NewPwd", "new@4" }, { "NewPwdValidate", "new@4" }, { "submit", "修改密码" } };
            Assert.Contains("原始密码错误", browser.PostBack("admin/AdminUser/UpdatePwd.aspx", page, wrong));
            wrong["OldPwd"] = "old4";
            Assert.Contains("密码修改成功", browser.PostBack("admin/AdminUser/UpdatePwd.aspx", page, wrong));
            // The old password now fails and lands on Index.aspx.
            Assert.EndsWith("/admin/Index.aspx", PageAfterSignIn("editor4", "old4"));
            Assert.EndsWith("/admin/ManageCenter.aspx", PageAfterSignIn("editor4", "new@4"));
        }

        [Fact]
        public void LoginLogDeletesOneEntryAndClears()
        {
            Browser browser = Browser.Admin();
            // The newest log entry's id, which the page's delete link uses.
            int newest = (int)SqlHelper.ExecuteScalar("select max(ID) from MT_loginLog");
            string log = browser.Get("admin/Loginlog/LoginLog.aspx");
            Assert.Contains("LoginLog.aspx?ID=" + newest + "\">删除", log);
            // Opening the link with ?ID= deletes that single entry.
            log = browser.Get("admin/Loginlog/LoginLog.aspx?ID=" + newest);
            Assert.DoesNotContain("LoginLog.aspx?ID=" + newest + "\">删除", log);
            // Clearing the log leaves no delete links at all.
            log = browser.PostBack("admin/Loginlog/LoginLog.aspx", log, new Dictionary<string, string> { { "clearnBtn", "清空日志" } });
            Assert.DoesNotContain("\">删除</a>", log);
        }

        [Fact]
        public void AdministratorListOfTheViewDeletesAnAdministrator()
        {
            Browser browser = Browser.Admin();
            AddAdministrator(browser, "editor5", "pw5");
            string list = browser.Get("admin/AdminUser/webconfiglist.aspx");
            Assert.Contains("<td>editor5</td>", list);
            // Delete$0 removes the grid's first row, which is the newest administrator.
            Assert.DoesNotContain("editor5", browser.PostEvent("admin/AdminUser/webconfiglist.aspx", list, "GridView1", "Delete$0"));
        }

        [Fact]
        public void SiteSettingsAreSavedShownAndReadByTheFrame()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Config/Config.aspx");
            // The form as it was before the change is kept in page, so that the finally block can
            // save the original values again.
            try
            {
                string saved = browser.PostBack("admin/Config/Config.aspx", page, new Dictionary<string, string> { { "companyName", "测试公司" }, { "saveBtn", "保存设置" } });
                Assert.Contains("网站配置信息更新成功", saved);
                Assert.Contains("value=\"测试公司\"", browser.Get("admin/Config/Config.aspx"));
                Assert.Contains("<span id=\"copyname\">测试公司</span>", browser.Get("admin/ManageCenter.aspx"));
                // An empty site name is refused, and the page shows the prompt to enter one.
                string refused = browser.PostBack("admin/Config/Config.aspx", page, new Dictionary<string, string> { { "webName", "" }, { "saveBtn", "保存设置" } });
                Assert.DoesNotContain("更新成功", refused);
                Assert.Contains("请输入网站名称", refused);
            }
            finally
            {
                // Posting the original page with only the save button sends back the values it was
                // loaded with.
                browser.PostBack("admin/Config/Config.aspx", page, new Dictionary<string, string> { { "saveBtn", "保存设置" } });
            }
        }

        [Fact]
        public void ExtraSiteSettingsAreListedAndDeleted()
        {
            SqlHelper.ExecuteNonQuery("insert into MT_Config(webName, webUrl, companyName) values('第二站点', 'http://second/', 'Second')");
            // The inserted row's id, which is needed for the delete link.
            int id = (int)SqlHelper.ExecuteScalar("select max(id) from MT_Config");
            Browser browser = Browser.Admin();
            Assert.Contains("第二站点", browser.Get("admin/Config/condfiglist.aspx"));
            Assert.DoesNotContain("第二站点", browser.Get("admin/Config/condfiglist.aspx?cid=" + id + "&action=del"));
        }

        [Fact]
        public void ClearingTheHomeCacheShowsAChangedTemplate()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/CacheAction/CacheAction.aspx");
            // Mono drops the cached page a moment after the cache file changes: wait, then cache the page again
            Assert.Contains("清除首页缓存成功", browser.PostEvent("admin/CacheAction/CacheAction.aspx", page, "cacheIndexBtn"));
            System.Threading.Thread.Sleep(1500);
            new Browser().Get("");
            string change = "update MT_Templates set Mo_Content=replace(Mo_Content, '{0}', '{1}') where Mo_Channel=1 and Mo_Type=1";
            // Marks the home template's body so a new rendering can be told apart from the cached
            // one.
            SqlHelper.ExecuteNonQuery(string.Format(change, "<body>", "<body>新首页"));
            try
            {
                // Right after the template changes, the home page is still the cached one without
                // the mark.
                Assert.DoesNotContain("新首页", new Browser().Get(""));
                Assert.Contains("新首页", AdminTemplateTests.HomeAfterClear(browser, home => home.Contains("新首页")));
                Assert.Contains("清除在线留言缓存成功", browser.PostEvent("admin/CacheAction/CacheAction.aspx", page, "cacheMsgBtn"));
            }
            finally
            {
                // Puts the template back and then waits until the home page no longer shows the
                // mark.
                SqlHelper.ExecuteNonQuery(string.Format(change, "<body>新首页", "<body>"));
                AdminTemplateTests.HomeAfterClear(browser, home => !home.Contains("新首页"));
            }
        }

        [Fact]
        public void PointsRulesAndRegistrationTermsAreSaved()
        {
            Browser browser = Browser.Admin();
            // Each entry gives the page, its submit button and the MT_Config column that stores
            // the text.
            foreach (string[] form in new[] { new[] { "admin/Score/UserScore.aspx", "Button1", "score" }, new[] { "admin/User/User_RegRead.aspx", "modiBtn", "userReg" } })
            {
                string page = browser.Get(form[0]);
                string saved = browser.PostBack(form[0], page, new Dictionary<string, string> { { "FCKeditor1", "<p>规则 " + form[2] + "</p>" }, { form[1], "保存" } });
                Assert.Contains("成功", saved);
                // The saved HTML is stored unchanged in the config row with id 1.
                Assert.Equal("<p>规则 " + form[2] + "</p>", SqlHelper.ExecuteScalar("select " + form[2] + " from MT_Config where id=1"));
                // When the page is loaded again, the editor field shows the stored text
                // HTML-encoded.
                Assert.Contains("&lt;p&gt;规则 " + form[2], browser.Get(form[0]));
            }
        }

        [Fact]
        public void DatabaseIsBackedUpToAppDataListedAndDeleted()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Database/BackUpDB.aspx");
            string list = browser.PostBack("admin/Database/BackUpDB.aspx", page, new Dictionary<string, string> { { "txtBackFileName", "testbackup" }, { "Button2", "备份数据库" } });
            Assert.Contains("testbackup.bak", list);
            // The backup file goes into the site's App_Data folder and must not be empty.
            string file = Browser.SiteFile("App_Data/testbackup.bak");
            Assert.True(new FileInfo(file).Length > 0);
            // Backing up again under the same file name is refused.
            Assert.Contains("该备份文件已经存在", browser.PostBack("admin/Database/BackUpDB.aspx", page, new Dictionary<string, string> { { "txtBackFileName", "testbackup" }, { "Button2", "备份数据库" } }));
            // Deleting the grid's first row removes the file from disk as well.
            Assert.Contains("删除成功", browser.PostEvent("admin/Database/BackUpDB.aspx", list, "GridView1", "Delete$0"));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void PaymentMethodsAreListedSwitchedAndDescribed()
        {
            Browser browser = Browser.Admin();
            // Payment method 1 starts out switched on, so its link offers actionFlag=0.
            Assert.Contains("payid=1&actionFlag=0'>已开启", browser.Get("admin/PayType/PayType.aspx"));
            // actionFlag=0 switches it off, and actionFlag=1 switches it back on, ending in the
            // starting state.
            Assert.Contains("payid=1&actionFlag=1'>已关闭", browser.Get("admin/PayType/PayType.aspx?payid=1&actionFlag=0"));
            Assert.Contains("payid=1&actionFlag=0'>已开启", browser.Get("admin/PayType/PayType.aspx?payid=1&actionFlag=1"));
            string page = browser.Get("admin/PayType/payAD.aspx");
            Assert.Contains("修改成功", browser.PostBack("admin/PayType/payAD.aspx", page, new Dictionary<string, string> { { "FCKeditor1", "<b>银行汇款</b>" }, { "Button1", "保存" } }));
            // The saved description comes back HTML-encoded inside the editor field.
            Assert.Contains("&lt;b&gt;银行汇款&lt;/b&gt;", browser.Get("admin/PayType/payAD.aspx"));
        }

        [Fact]
        public void DeliveryMethodIsAddedEditedAndDeleted()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/PayType/Delivery.aspx");
            Assert.Contains("添加成功", browser.PostBack("admin/PayType/Delivery.aspx", page, new Dictionary<string, string> { { "dname", "平邮" }, { "ddes", "邮局寄送" }, { "Button1", "保存" } }));
            // An empty name is refused with a prompt to enter one.
            Assert.Contains("请输入名称", browser.PostBack("admin/PayType/Delivery.aspx", page, new Dictionary<string, string> { { "dname", "" }, { "Button1", "保存" } }));
            // The newest delivery row is the one just added.
            int id = (int)SqlHelper.ExecuteScalar("select max(id) from MT_Delivery");
            // A new method shows 否 in its flag column until the flag is set.
            Assert.Contains("<td>平邮</td><td>邮局寄送</td><td>否</td>", browser.Get("admin/PayType/Delivery_Manage.aspx"));
            string path = "admin/PayType/Delivery_Modi.aspx?id=" + id;
            page = browser.Get(path);
            // The edit renames it and ticks the flag, which the list then shows as 是.
            Assert.Contains("修改成功", browser.PostBack(path, page, new Dictionary<string, string> { { "dname", "EMS" }, { "flag", "on" }, { "Button1", "保存" } }));
            // A browser that is not signed in is asked to sign in again, and the row stays.
            Assert.Contains("请重新登录", new Browser().Get("admin/PayType/Delivery_Manage.aspx?delid=" + id + "&action=del"));
            string list = browser.Get("admin/PayType/Delivery_Manage.aspx");
            Assert.Contains("<td>EMS</td><td>邮局寄送</td><td>是</td>", list);
            // Only the administrator's request removes the row.
            Assert.DoesNotContain("<td>EMS</td>", browser.Get("admin/PayType/Delivery_Manage.aspx?delid=" + id + "&action=del"));
        }

        [Fact]
        public void ShippingCompanyIsAddedEditedAndDeleted()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Phybution/phyadd.aspx");
            Assert.Contains("添加成功", browser.PostBack("admin/Phybution/phyadd.aspx", page, new Dictionary<string, string> {
                { "dname", "顺风" }, { "txturl", "http://sf.example/" }, { "ddes", "快" }, { "txtphon", "95338" }, { "Button1", "添 加" } }));
            // The newest company row is the one just added.
            int id = (int)SqlHelper.ExecuteScalar("select max(id) from MT_phydion");
            Assert.Contains("phyadd.aspx?id=" + id, browser.Get("admin/Phybution/phylist.aspx"));
            // The same page edits a company when given an id, and it shows the stored name.
            page = browser.Get("admin/Phybution/phyadd.aspx?id=" + id);
            Assert.Contains("value=\"顺风\"", page);
            Assert.Contains("修改成功", browser.PostBack("admin/Phybution/phyadd.aspx?id=" + id, page, new Dictionary<string, string> { { "dname", "顺丰" }, { "Button1", "修 改" } }));
            // Loads the list first, as the other list actions do.
            browser.Get("admin/Phybution/phylist.aspx");
            // This page's delete action is spelled Del with a capital D.
            Assert.DoesNotContain("顺丰", browser.Get("admin/Phybution/phylist.aspx?delid=" + id + "&action=Del"));
        }
    }
}
