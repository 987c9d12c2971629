/*
 * Exercises the site's template administration end to end through a signed-in Browser, checking
 * results in the rendered lists, in rows read back with SqlHelper, in files under the site folder
 * and on the public pages. Form builds field overrides that Browser.PostBack merges over the
 * fields already on the page. Newest reads a table's highest key to learn the id a post just
 * created. After pulls a __doPostBack target out of a list row so a test can click that row's
 * button. Tests that change shared state (the default scheme, the home template, generated files)
 * put it back in finally blocks.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // The administration's template schemes, templates, styles, custom labels, dynamic pages and
    // static page generation (admin/Templates), used from the admin frame as a browser would.
    public class AdminTemplateTests
    {
        /// <summary>
        /// Pairs alternate name then value, so Form("a", "1", "b", "2") gives {a=1, b=2}. An odd
        /// count throws on the last name, and a repeated name keeps its last value.
        /// </summary>
        private static Dictionary<string, string> Form(params string[] pairs)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2)
                fields[pairs[i]] = pairs[i + 1];
            return fields;
        }

        private static int Newest(string key, string table)
        {
            // This identifies the row just inserted only while nothing else inserts into the same
            // table between the post and this read, because the new row is taken to hold the
            // largest key.
            return (int)SqlHelper.ExecuteScalar("select max(" + key + ") from " + table);
        }

        // The __doPostBack target or argument (group 1 of pattern) first found after a row's text.
        private static string After(string page, string row, string pattern)
        {
            // Searching from the row's first occurrence ties the match to that row rather than an
            // earlier one. If the row text is absent, IndexOf gives -1 and Substring throws. If
            // the pattern misses, the result is an empty string.
            return Regex.Match(page.Substring(page.IndexOf(row)), pattern).Groups[1].Value;
        }

        private static int AddScheme(Browser browser, string name)
        {
            // The add form is read first so that its view state and other fields go out with the
            // post. The success text is asserted before the new TP_ID is read.
            string page = browser.Get("admin/Templates/Mo_Add.aspx");
            Assert.Contains("添加模板方案成功", browser.PostBack("admin/Templates/Mo_Add.aspx", page, Form("ProgrammeName", name, "ProgrammeDes", "测试", "addBtn", "添加方案")));
            return Newest("TP_ID", "MT_TemplateProgramme");
        }

        // Clears the home page's cache and reads the home page until it is ready: under Mono the
        // cache sees its file dependency change within a second or two, not at once.
        internal static string HomeAfterClear(Browser browser, System.Func<string, bool> ready)
        {
            // The clear is posted as the signed-in admin.
            string page = browser.Get("admin/CacheAction/CacheAction.aspx");
            browser.PostEvent("admin/CacheAction/CacheAction.aspx", page, "cacheIndexBtn");
            // The home page is read by a fresh cookieless Browser each time, as an anonymous
            // visitor would see it.
            string home = new Browser().Get("");
            // Polls at most 20 more times, 250 ms apart, so it gives up after about five seconds.
            // It returns the last page whether or not ready accepted it, and callers assert on
            // that result.
            for (int i = 0; i < 20 && !ready(home); i++)
            {
                System.Threading.Thread.Sleep(250);
                home = new Browser().Get("");
            }
            return home;
        }

        // A default template of the default scheme as the preview page shows it.
        private static string Shown(Browser browser, int channel, int type)
        {
            // Reads the stored content of scheme 1's default template for the channel and type.
            string content = (string)SqlHelper.ExecuteScalar("select Mo_Content from MT_Templates where Mo_Tp=1 and Mo_Channel=" + channel + " and Mo_Type=" + type + " and Mo_IsDefault=1");
            // Posts the content with an empty page, so only ProgrammeContent is sent and labels
            // are filled by the preview. TrimEnd drops trailing whitespace so the result can be
            // compared with a written file.
            return browser.PostBack("admin/Templates/Mo_ViewTemplateContent.aspx", "", Form("ProgrammeContent", content)).TrimEnd();
        }

        [Fact]
        public void SchemeIsAddedRenamedCopiedMadeDefaultAndDeleted()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Templates/Mo_Add.aspx");
            // A post with an empty name must not create a scheme; the list check below confirms
            // its description never appears.
            browser.PostBack("admin/Templates/Mo_Add.aspx", page, Form("ProgrammeName", "", "ProgrammeDes", "无名方案", "addBtn", "添加方案"));
            int id = AddScheme(browser, "方案十");
            string list = browser.Get("admin/Templates/Mo_Manage.aspx");
            Assert.Contains("<td>" + id + "</td><td>方案十</td><td>测试</td>", list);
            Assert.DoesNotContain("无名方案", list);

            string path = "admin/Templates/Mo_ModiNameDes.aspx?TPID=" + id;
            page = browser.Get(path);
            Assert.Contains("修改成功", browser.PostBack(path, page, Form("ProgrammeName", "方案十改", "ModiBtn", "修改")));
            // Clicks the copy button in the new scheme's row. The copy is expected to take the
            // next TP_ID, id + 1, with the copy suffix appended to the renamed name.
            list = browser.PostEvent("admin/Templates/Mo_Manage.aspx", list, After(list, "<td>" + id + "</td>", "__doPostBack\\(&#39;([^&]*copyBTN)&#39;"));
            Assert.Contains("<td>" + (id + 1) + "</td><td>方案十改副本</td>", list);
            try
            {
                // action=on makes this scheme the default, so the list then offers to cancel it
                // and offers scheme 1 to be made default.
                list = browser.Get("admin/Templates/Mo_Manage.aspx?TPID=" + id + "&action=on");
                Assert.Contains("TPID=" + id + "&amp;action=off'>取消", list);
                Assert.Contains("TPID=1&amp;action=on'>设为默认", list);
            }
            finally
            {
                // Scheme 1 is made default again even when an assertion fails, since other tests
                // compare generated pages with scheme 1's templates.
                browser.Get("admin/Templates/Mo_Manage.aspx?TPID=1&action=on");
            }
            // The copy is deleted first and then the original. The list returned by the second
            // delete must hold neither, and both names contain the renamed text.
            browser.Get("admin/Templates/Mo_Manage.aspx?TPID=" + (id + 1) + "&delaction=del");
            Assert.DoesNotContain("方案十改", browser.Get("admin/Templates/Mo_Manage.aspx?TPID=" + id + "&delaction=del"));
        }

        [Fact]
        public void TemplateIsAddedToASchemeListedCopiedEditedAndDeleted()
        {
            Browser browser = Browser.Admin();
            int tp = AddScheme(browser, "模板测试方案");
            string page = browser.Get("admin/Templates/Mo_TemplateContent_Add.aspx");
            // Channel 7 and type 3 form the same pair that Shown uses for User/Login.html in the
            // static page test.
            Dictionary<string, string> add = Form("MO_Name", "", "TP_List", tp.ToString(), "channel", "7", "type", "3", "templateContent", "<p>登录页</p>", "AddBtn", "添加模板");
            // The first post leaves MO_Name empty and must not succeed. The same dictionary is
            // then reposted with a name filled in.
            Assert.DoesNotContain("成功", browser.PostBack("admin/Templates/Mo_TemplateContent_Add.aspx", page, add));
            add["MO_Name"] = "测试登录";
            Assert.Contains("添加模板<font color='blue'>测试登录</font>成功", browser.PostBack("admin/Templates/Mo_TemplateContent_Add.aspx", page, add));
            int id = Newest("Mo_ID", "MT_Templates");

            string path = "admin/Templates/Mo_TemplateContent_Manage.aspx?TP_ID=" + tp;
            string list = browser.Get(path);
            // The row lists id, name, scheme, channel and type in that order.
            Assert.Contains("<td>" + id + "</td><td>测试登录</td><td>" + tp + "</td><td>7</td><td>3</td>", list);
            list = browser.PostEvent(path, list, After(list, "<td>" + id + "</td>", "__doPostBack\\(&#39;([^&]*copyBTN)&#39;"));
            Assert.Contains("<td>测试登录副本</td>", list);

            string modi = "admin/Templates/Mo_TemplateContent_Modi.aspx?Mo_ID=" + id + "&channel=7&type=3";
            // Substring(16) drops "admin/Templates/", which is 16 characters, leaving the
            // page-relative link the list renders. That link writes & as &amp; in the HTML.
            Assert.Contains(modi.Substring(16).Replace("&", "&amp;"), list);
            page = browser.Get(modi);
            // The edit page shows the stored markup HTML-encoded inside its textarea.
            Assert.Contains("&lt;p&gt;登录页&lt;/p&gt;", page);
            Assert.Contains("修改模板<font color='blue'>登录改</font>成功", browser.PostBack(modi, page, Form("MO_Name", "登录改", "templateContent", "<p>新登录页</p>", "ModiBtn", "修改模板")));
            list = browser.Get(path);
            Assert.Contains("<td>" + id + "</td><td>登录改</td>", list);
            // Clicks the row's delete button and checks that the row is gone from the returned
            // list.
            Assert.DoesNotContain("<td>" + id + "</td>", browser.PostEvent(path, list, After(list, "<td>" + id + "</td>", "__doPostBack\\(&#39;([^&]*delBtn)&#39;")));
            // Removes the scheme created for this test.
            browser.Get("admin/Templates/Mo_Manage.aspx?TPID=" + tp + "&delaction=del");
        }

        [Fact]
        public void TemplatePreviewFillsTheLabelsOfThePostedContent()
        {
            Browser browser = Browser.Admin();
            // The add page must carry a ProgrammeContent field, the name the preview page reads.
            Assert.Contains("name=\"ProgrammeContent\"", browser.Get("admin/Templates/Mo_TemplateContent_Add.aspx"));
            // With no page to scrape, only ProgrammeContent is posted. The [$WebName$] label is
            // expected to be filled with the site name.
            string preview = browser.PostBack("admin/Templates/Mo_ViewTemplateContent.aspx", "", Form("ProgrammeContent", "<h1>[$WebName$]</h1>"));
            Assert.Contains("<h1>PRIRONOR</h1>", preview);
        }

        [Fact]
        public void StyleIsWrittenToItsFileChangedAndDeletedWithItsRow()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Templates/Mo_Style_Add.aspx");
            // cssFileName becomes the file Skins/Css/test10blue.css. The second post reuses that
            // file name under another style name and must be refused because the file exists.
            Dictionary<string, string> add = Form("cssName", "测试蓝", "cssFileName", "test10blue", "TP_List", "1", "cssContent", "body{color:blue}", "addBtn", "添加样式");
            Assert.Contains("添加css样式成功", browser.PostBack("admin/Templates/Mo_Style_Add.aspx", page, add));
            add["cssName"] = "又一个蓝";
            Assert.Contains("test10blue的文件已经存在", browser.PostBack("admin/Templates/Mo_Style_Add.aspx", page, add));
            // TrimStart drops a leading U+FEFF, so a byte order mark before the text does not fail
            // the comparison.
            Assert.Equal("body{color:blue}", browser.Get("Skins/Css/test10blue.css").TrimStart('\uFEFF'));
            int id = Newest("Css_ID", "MT_Css");
            Assert.Contains("<td>" + id + "</td><td>测试蓝</td>", browser.Get("admin/Templates/Mo_Style_Manage.aspx"));

            string path = "admin/Templates/Mo_Style_Modi.aspx?Css_ID=" + id;
            page = browser.Get(path);
            Assert.Contains("修改css样式成功", browser.PostBack(path, page, Form("cssContent", "body{color:navy}", "modiBtn", "修改样式")));
            Assert.Equal("body{color:navy}", browser.Get("Skins/Css/test10blue.css").TrimStart('\uFEFF'));
            // The delete link carries both the id and the file name; the next line checks that the
            // .css file is removed along with the row.
            Assert.DoesNotContain("测试蓝", browser.Get("admin/Templates/Mo_Style_Manage.aspx?Css_ID=" + id + "&cssName=test10blue&action=del"));
            Assert.False(File.Exists(Browser.SiteFile("Skins/Css/test10blue.css")));
        }

        [Fact]
        public void LabelKindIsAddedOnceRenamedAndDeleted()
        {
            Browser browser = Browser.Admin();
            string path = "admin/Templates/CusLabelKind_Add.aspx";
            string page = browser.Get(path);
            Assert.Contains("标签类型成功", browser.PostBack(path, page, Form("CusLabelKindName", "类型十", "addBtn", "添加类型")));
            // Posting the same kind name a second time must be refused as a duplicate.
            page = browser.PostBack(path, page, Form("CusLabelKindName", "类型十", "addBtn", "添加类型"));
            Assert.Contains("标签类型名称已经存在", page);
            // Clicks the Edit command of the kind's GridView row. The match picks Edit$n, where n
            // is that row's index.
            page = browser.PostEvent(path, page, "GridView_LabelKind", After(page, "<td>类型十</td>", "&#39;GridView_LabelKind&#39;,&#39;(Edit\\$\\d+)&#39;"));
            // In edit mode the name is an input whose generated name is found by its current
            // value.
            string box = Regex.Match(page, "value=\"类型十\" name=\"([^\"]*)\"").Groups[1].Value;
            // Saves by posting the row's save link target, with the new text in the edit box and
            // no event argument.
            page = browser.PostBack(path, page, Form(box, "类型十改", "__EVENTTARGET", Regex.Match(page, "&#39;([^&]*)&#39;,&#39;&#39;\\)\">保存").Groups[1].Value, "__EVENTARGUMENT", ""));
            Assert.Contains("<td>类型十改</td>", page);
            // Deletes the row by its Delete$n command.
            page = browser.PostEvent(path, page, "GridView_LabelKind", After(page, "<td>类型十改</td>", "&#39;GridView_LabelKind&#39;,&#39;(Delete\\$\\d+)&#39;"));
            Assert.DoesNotContain("类型十改", page);
        }

        [Fact]
        public void LabelIsAddedOnceEditedPreviewedShownOnTheHomePageAndDeleted()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Templates/CusLabelKind_Add.aspx");
            browser.PostBack("admin/Templates/CusLabelKind_Add.aspx", page, Form("CusLabelKindName", "标签测试类", "addBtn", "添加类型"));
            // The label kind just added supplies the CusLabelKind value of the label below.
            string kind = Newest("CusLabelKind_ID", "MT_CusLabelKind").ToString();
            page = browser.Get("admin/Templates/Mo_CustomLabel_Add.aspx");
            Dictionary<string, string> add = Form("CusLabelName", "greet10", "CusLabelKind", kind, "CusLabelDes", "问候", "CusLabelContent", "<b>你好 [$WebName$]</b>", "addBtn", "添加标签");
            // The stored label name wraps the typed name as {@MT_greet10}, the form in which
            // templates refer to it.
            Assert.Contains("{@MT_greet10}</font><font color='red'>用户自定义标签成功", browser.PostBack("admin/Templates/Mo_CustomLabel_Add.aspx", page, add));
            Assert.Contains("用户自定义标签名称已经存在", browser.PostBack("admin/Templates/Mo_CustomLabel_Add.aspx", page, add));
            int id = Newest("CusLabel_ID", "MT_CusLabels");
            Assert.Contains("<td>" + id + "</td><td>{@MT_greet10}</td><td>问候</td>", browser.Get("admin/Templates/Mo_CusLabelManage.aspx?LabelKindID=" + kind));
            // the name is stored as typed, so a template's {@MT_a&b} finds it
            Assert.Contains("用户自定义标签成功", browser.PostBack("admin/Templates/Mo_CustomLabel_Add.aspx", page, Form("CusLabelName", "a&b", "CusLabelKind", kind, "CusLabelContent", "x", "addBtn", "添加标签")));
            // Newest here returns the a&b label just added, not greet10's id kept in id.
            Assert.Equal("{@MT_a&b}", SqlHelper.ExecuteScalar("select CusLabel_Name from MT_CusLabels where CusLabel_ID=" + Newest("CusLabel_ID", "MT_CusLabels")));

            string modi = "admin/Templates/Mo_ModiCusLabel.aspx?LabelID=" + id;
            page = browser.Get(modi);
            // modiBtn saves the content. viewBtn on the same page only previews the posted
            // content, so Mo_ViewCusLabel still shows the content saved here.
            Assert.Contains("修改</font><font color='blue'>{@MT_greet10}</font><font color='red'>用户自定义标签成功", browser.PostBack(modi, page, Form("CusLabelContent", "<b>您好 [$WebName$]</b>", "modiBtn", "修改标签")));
            Assert.Contains("<i>预览 PRIRONOR</i>", browser.PostBack(modi, page, Form("CusLabelContent", "<i>预览 [$WebName$]</i>", "viewBtn", "预览")));
            Assert.Contains("<b>您好 PRIRONOR</b>", browser.Get("admin/Templates/Mo_ViewCusLabel.aspx?LabelID=" + id + "&LabelName=greet10"));

            // The home page is built from scheme 1's default template for channel 1, type 1.
            int home = (int)SqlHelper.ExecuteScalar("select Mo_ID from MT_Templates where Mo_Tp=1 and Mo_Channel=1 and Mo_Type=1 and Mo_IsDefault=1");
            string original = (string)SqlHelper.ExecuteScalar("select Mo_Content from MT_Templates where Mo_ID=" + home);
            string path = "admin/Templates/Mo_TemplateContent_Modi.aspx?Mo_ID=" + home + "&channel=1&type=1";
            try
            {
                page = browser.Get(path);
                // Inserts the label right after <body> so the home page should render its content
                // there.
                Assert.Contains("成功", browser.PostBack(path, page, Form("templateContent", original.Replace("<body>", "<body>{@MT_greet10}"), "ModiBtn", "修改模板")));
                Assert.Contains("<body><b>您好 PRIRONOR</b>", HomeAfterClear(browser, h => h.Contains("您好")));
            }
            finally
            {
                // Restores the original content directly in the database with a parameter, so the
                // home template is put back even if the admin form failed above. It then waits
                // until the label text is gone from the home page.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Templates set Mo_Content=@content where Mo_ID=" + home, new SqlParameter("@content", original));
                HomeAfterClear(browser, h => !h.Contains("您好"));
            }
            // Deletes greet10 through the manage page's delete link.
            Assert.DoesNotContain("greet10", browser.Get("admin/Templates/Mo_CusLabelManage.aspx?LabelID=" + id + "&action=del"));
        }

        private static int AddDynamicPage(Browser browser, string name, string content)
        {
            string page = browser.Get("admin/Templates/Mo_Dynamic.aspx");
            // Every dynamic page added here gets the short name dy10, which the manage list shows
            // in its third column.
            Dictionary<string, string> add = Form("DynamicPageName", name, "txtDyname", "dy10", "txtkey", "关于", "DynamicPageText", "说明", "TemplateContent", content, "addBtn", "添加动态页");
            Assert.Contains("添加频道页面成功", browser.PostBack("admin/Templates/Mo_Dynamic.aspx", page, add));
            return Newest("DynamicPage_ID", "MT_DynamicPage");
        }

        [Fact]
        public void DynamicPageIsAddedShownEditedAndDeleted()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Templates/Mo_Dynamic.aspx");
            // An empty page name must not produce a success message.
            Assert.DoesNotContain("成功", browser.PostBack("admin/Templates/Mo_Dynamic.aspx", page, Form("DynamicPageName", "", "TemplateContent", "<p>无名</p>", "addBtn", "添加动态页")));
            int id = AddDynamicPage(browser, "关于十", "<html><body>关于 [$WebName$]</body></html>");
            Assert.Contains("<td>" + id + "</td><td>关于十</td><td>dy10</td>", browser.Get("admin/Templates/Mo_Dynamic_Manage.aspx"));
            // Dynamic.aspx takes the page id as the whole query string and renders the template
            // with its labels filled. StartsWith allows for anything the response adds after the
            // template.
            Assert.StartsWith("<html><body>关于 PRIRONOR</body></html>", new Browser().Get("Dynamic.aspx?" + id));

            string modi = "admin/Templates/Mo_Dynamic_Modi.aspx?dyID=" + id;
            page = browser.Get(modi);
            Assert.Contains("修改成功", browser.PostBack(modi, page, Form("DynamicPageName", "关于十改", "TemplateContent", "<html><body>改 [$WebName$]</body></html>", "addBtn", "修改动态页")));
            Assert.StartsWith("<html><body>改 PRIRONOR</body></html>", new Browser().Get("Dynamic.aspx?" + id));
            Assert.DoesNotContain("关于十改", browser.Get("admin/Templates/Mo_Dynamic_Manage.aspx?dyID=" + id + "&delaction=del"));
            // Once the page is deleted, the same id yields an empty response.
            Assert.Equal("", new Browser().Get("Dynamic.aspx?" + id));
        }

        internal static string Check(string page, string list, string value)
        {
            // Finds the generated name of a checkbox in the list whose names start with list, such
            // as pagelist$3, by the value it carries. Posting that name checks the box. An empty
            // string comes back when no box matches.
            return Regex.Match(page, "name=\"(" + list + "\\$\\d+)\" value=\"" + value + "\"").Groups[1].Value;
        }

        [Fact]
        public void StaticPagesAreWrittenFromTheTemplatesTheirPagesShow()
        {
            Browser browser = Browser.Admin();
            int id = AddDynamicPage(browser, "静态十", "<html><body>静态 [$WebName$]</body></html>");
            string path = "admin/Templates/mainpage.aspx";
            string page = browser.Get(path);
            // Posting with nothing ticked is answered with an alert script and generates nothing.
            Assert.Contains("alert('请选择生成项！')", browser.PostBack(path, page, Form("actionbtn", "生成")));
            try
            {
                // a dynamic page chosen alone is written too
                browser.PostBack(path, page, Form(Check(page, "pagelist", id.ToString()), id.ToString(), "actionbtn", "生成"));
                // The single file there must be the one just written, so the Dynamic folder is
                // expected to hold no other files.
                string[] files = Directory.GetFiles(Browser.SiteFile("Dynamic"));
                Assert.Single(files);
                Assert.Equal("<html><body>静态 PRIRONOR</body></html>", File.ReadAllText(files[0]));

                // Deleting the two files first makes sure that the content compared below comes
                // from this generation.
                File.Delete(Browser.SiteFile("index.html"));
                File.Delete(Browser.SiteFile("User/Login.html"));
                page = browser.Get(path);
                // Ticks the index and Login entries of the second checkbox list together in one
                // post.
                string done = browser.PostBack(path, page, Form(Check(page, "indexpagelist", "index"), "index", Check(page, "indexpagelist", "Login"), "Login", "actionbtn", "生成"));
                Assert.Contains("网站页面信息更新完成", done);
                // Each written file must equal what the preview page renders for the same
                // template.
                Assert.Equal(Shown(browser, 1, 1), File.ReadAllText(Browser.SiteFile("index.html")));
                Assert.Equal(Shown(browser, 7, 3), File.ReadAllText(Browser.SiteFile("User/Login.html")));
                // a key without a template in this version writes nothing
                Assert.Contains("更新完成", browser.Get(path + "?action=news,"));
                Assert.False(File.Exists(Browser.SiteFile("Channel/news/news.html")));
            }
            finally
            {
                // Removes the generated files and the dynamic page whether or not the assertions
                // passed.
                foreach (string file in new[] { "index.html", "User/Login.html" })
                    File.Delete(Browser.SiteFile(file));
                browser.Get("admin/Templates/Mo_Dynamic_Manage.aspx?dyID=" + id + "&delaction=del");
            }
        }
    }
}
