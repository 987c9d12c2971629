/*
 * Checks the running site over HTTP as a visitor and an administrator would, each test with its
 * own Browser. The admin test signs in, reads pages, posts back and signs out in that order, and
 * compares one count with the database.
 */
using System.Collections.Generic;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // The first jobs of the running site (test.sh starts it with bash start.sh fresh), used as a
    // browser would: the home page, the admin captcha, sign-in, the admin frame and sign-out.
    public class SiteTests
    {
        [Fact]
        public void HomePageShowsTheDefaultTemplateWithTheSiteName()
        {
            string page = new Browser().Get("");
            Assert.Contains("<title>PRIRONOR</title>", page);
            Assert.Contains("Copyright PRIRONOR", page);
        }

        [Fact]
        public void CaptchaIsAnImageWhoseCodeIsInACookie()
        {
            Browser browser = new Browser();
            byte[] image = browser.GetBytes("admin/tools/CheckCode.aspx");
            // A GIF file begins with the ASCII bytes GIF; the code is five digits or capital
            // letters kept in the CheckCode cookie.
            Assert.Equal("GIF", System.Text.Encoding.ASCII.GetString(image, 0, 3));
            Assert.Matches("^[0-9A-Z]{5}$", browser.Cookie("CheckCode"));
        }

        [Fact]
        public void AdministratorSignsInSeesTheFrameAndSignsOut()
        {
            Browser browser = new Browser();
            string frame = browser.SignIn("admin", "admin888");
            Assert.EndsWith("/admin/ManageCenter.aspx", browser.Url);
            Assert.Contains("PRIRONOR管理系统", frame);
            Assert.Contains("Article/Add_Article.aspx?channelID=3", frame);
            Assert.DoesNotContain("channelID=5'", frame);

            string welcome = browser.Get("admin/welcome.aspx");
            Assert.Contains("网站信息</b>：PRIRONOR,网址：http://localhost/", welcome);
            Assert.Contains("<span id=\"vipuser\">" + SqlHelper.ExecuteScalar("select count(u_ID) from MT_User") + "</span>", welcome);

            // Sign-out is an ASP.NET postback: __EVENTTARGET names the goOutBtn control, and the
            // frame page is passed as the page being posted back.
            browser.PostBack("admin/ManageCenter.aspx", frame, new Dictionary<string, string> { { "__EVENTTARGET", "goOutBtn" }, { "__EVENTARGUMENT", "" } });
            Assert.EndsWith("/admin/Index.aspx", browser.Url);
            // After sign-out the frame asks for a new sign-in instead of showing.
            Assert.Contains("请重新登录", browser.Get("admin/ManageCenter.aspx"));
        }

        [Fact]
        public void WrongPasswordOrCaptchaIsRefused()
        {
            Browser browser = new Browser();
            Assert.Contains("对不起！登录失败", browser.SignIn("admin", "admin999"));
            Assert.EndsWith("/admin/Index.aspx", browser.Url);
            // A new browser passing false to SignIn is expected to get the captcha error even with
            // the right password.
            Assert.Contains("验证码错误", new Browser().SignIn("admin", "admin888", false));
        }
    }
}
