/*
 * Drives the site's administration content pages through a logged-in Browser and checks the HTML
 * that comes back, the rows left in the database and the files written to or removed from the site
 * folder. Most tests follow one path: load a page, post its form through Post or a grid button
 * through PostEvent with a target found by Target, then look up the new row's id with Id and feed
 * it into the next URL. The database and site folder are shared by all tests, so each test picks
 * titles and folder names of its own. Some tests restore what they change in a finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // The administration's channel, class, article, about-us, notice, message, link and ad pages,
    // used from the admin frame as a browser would, on the site that test.sh starts with a fresh database.
    public class AdminContentTests
    {
        // Controls of the channel pages, which sit in the admin master page's placeholder.
        private const string C = "ctl00$ContentPlaceHolder1$";
        /// <summary>
        /// Bytes uploaded as the file body in the article and ad upload tests, sent with an
        /// image/png content type; the tests only check that they are stored and later deleted.
        /// </summary>
        private static readonly byte[] Picture = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        /// <summary>
        /// Runs a scalar query and unboxes the result straight to int, so the query must return
        /// exactly one int value. A missing row fails the test at the cast rather than at a later
        /// assertion.
        /// </summary>
        private static int Id(string sql)
        {
            return (int)SqlHelper.ExecuteScalar(sql);
        }

        // The __doPostBack target of the named link button that follows marker in the page.
        private static string Target(string page, string marker, string button)
        {
            // Singleline lets the lazy .*? run across line breaks from the marker to the first
            // __doPostBack call whose quoted argument ends in $button, and [^&]* keeps the capture
            // inside that single &#39;-quoted argument. For marker "<td>7</td>" and button
            // "delBtn", the result is the full control name of the first delBtn after that cell,
            // which is the button of row 7. If nothing matches, Groups[1].Value is the empty
            // string.
            return Regex.Match(page, Regex.Escape(marker) + ".*?__doPostBack\\(&#39;([^&]*\\$" + button + ")&#39;", RegexOptions.Singleline).Groups[1].Value;
        }

        /// <summary>
        /// Fetches the form first and hands that page to PostBack, so each post is made against a
        /// freshly loaded copy of the form.
        /// </summary>
        private static string Post(Browser browser, string path, Dictionary<string, string> fields)
        {
            return browser.PostBack(path, browser.Get(path), fields);
        }

        /// <summary>
        /// Field names are prefixed with C, so "txtName" is posted as
        /// "ctl00$ContentPlaceHolder1$txtName". The same call both succeeds and fails in the tests
        /// depending on whether the folder already exists.
        /// </summary>
        private static string AddChannel(Browser browser, string name, string folder)
        {
            return Post(browser, "admin/InforChannel/ChannelAnd.aspx", new Dictionary<string, string> {
                { C + "txtName", name }, { C + "txtFolder", folder }, { C + "bz", "测试" }, { C + "submit", "保存" } });
        }

        /// <summary>
        /// Adds a class to channel 3. A parent of 0 makes a top-level class, and any other value
        /// makes a subclass of that Class_ID. These forms post bare field names, without the C
        /// prefix.
        /// </summary>
        private static string AddClass(Browser browser, string name, int parent)
        {
            return Post(browser, "admin/Class/Channel_Class_Add.aspx?channelID=3", new Dictionary<string, string> {
                { "ClassName_Text", name }, { "ParentID_List", parent.ToString() }, { "ClassDes_Text", "" }, { "ClassAddBtn", "添加类别" } });
        }

        /// <summary>
        /// Adds an article to channel 4 with no class (classId 0) and no picture. An empty content
        /// string lets a test reach the missing-content message.
        /// </summary>
        private static string AddArticle(Browser browser, string title, string content)
        {
            return Post(browser, "admin/Article/Add_Article.aspx?channelID=4", new Dictionary<string, string> {
                { "classId_droplistVal", "0" }, { "title_text", title }, { "artDes_text", "摘要" }, { "artKeyword_text", "关键词" },
                { "FCKeditor1", content }, { "picPath", "" }, { "addArtBtn", "添加" } });
        }

        /// <summary>
        /// A channel's folder and Index.aspx exist only while the channel does, and the folder name
        /// must be unique.
        /// </summary>
        [Fact]
        public void ChannelIsAddedWithItsFolderEditedAndDeleted()
        {
            Browser browser = Browser.Admin();
            Assert.Contains("InforChannel/ChannelManage.aspx", browser.Get("admin/ManageCenter.aspx"));
            Assert.Contains("<span id=\"ctl00_lblName\">频道添加</span>", browser.Get("admin/InforChannel/ChannelAnd.aspx"));
            Assert.Contains("添加频道成功", AddChannel(browser, "测试频道", "testch1"));
            Assert.True(File.Exists(Browser.SiteFile("Channel/testch1/Index.aspx")));
            // The second add reuses folder testch1 under a new name, and the folder-exists message
            // comes back.
            Assert.Contains("文件夹名称已经存在", AddChannel(browser, "重名频道", "testch1"));
            // The lookup by folder finds a single row because the duplicate add above was refused.
            int id = Id("select MT_ID from MT_InforChannel where MT_DirName='testch1'");
            // The edit posts only the name. The next list check shows the folder still reads
            // testch1, so an edit leaves the folder alone.
            Assert.Contains("修改频道成功", Post(browser, "admin/InforChannel/ChannelAnd.aspx?id=" + id, new Dictionary<string, string> { { C + "txtName", "测试频道二" }, { C + "submit", "保存" } }));
            string list = browser.Get("admin/InforChannel/ChannelManage.aspx");
            Assert.Contains("<td>测试频道二</td><td>testch1</td>", list);
            // The marker is the row's id cell, so Target picks the delete button of this channel's
            // row and no other.
            Assert.Contains("删除成功", browser.PostEvent("admin/InforChannel/ChannelManage.aspx", list, Target(list, "<td>" + id + "</td>", "delBtn")));
            Assert.False(Directory.Exists(Browser.SiteFile("Channel/testch1")));
            Assert.DoesNotContain("testch1", browser.Get("admin/InforChannel/ChannelManage.aspx"));
        }

        /// <summary>
        /// Toggles one channel's IsUse with the row button, turns it back on through the batch
        /// button, then deletes both channels together.
        /// </summary>
        [Fact]
        public void ChannelListSwitchesAChannelAndDeletesChannelsInABatch()
        {
            Browser browser = Browser.Admin();
            AddChannel(browser, "批量频道一", "testch2");
            AddChannel(browser, "批量频道二", "testch3");
            // second = first + 1 holds only while the two AddChannel calls above insert
            // consecutive identity values with no other insert between them.
            int first = Id("select MT_ID from MT_InforChannel where MT_DirName='testch2'"), second = first + 1;
            string list = browser.Get("admin/InforChannel/ChannelManage.aspx");
            // The row's useBtn turns IsUse from its value after adding to 0, as the next assertion
            // reads.
            Assert.Contains("设置成功", browser.PostEvent("admin/InforChannel/ChannelManage.aspx", list, Target(list, "<td>" + first + "</td>", "useBtn")));
            Assert.Equal(0, Id("select IsUse from MT_InforChannel where MT_ID=" + first));
            // valuelist carries the checked ids as a comma-separated string, and Button2 enables
            // them. The returned page becomes list, so the next post builds on the current state
            // of the page.
            list = browser.PostBack("admin/InforChannel/ChannelManage.aspx", list, new Dictionary<string, string> { { C + "valuelist", first.ToString() }, { C + "Button2", "启用所选" } });
            Assert.Equal(1, Id("select IsUse from MT_InforChannel where MT_ID=" + first));
            // Button1 with "first,second" deletes both rows in one post, and both channel folders
            // go away with them.
            list = browser.PostBack("admin/InforChannel/ChannelManage.aspx", list, new Dictionary<string, string> { { C + "valuelist", first + "," + second }, { C + "Button1", "删除所选" } });
            Assert.DoesNotContain("批量频道", list);
            Assert.False(Directory.Exists(Browser.SiteFile("Channel/testch2")) || Directory.Exists(Browser.SiteFile("Channel/testch3")));
        }

        /// <summary>
        /// Channel templates are written into the channel's folder only once they are enabled.
        /// Editing rewrites the file, and deleting a template empties it again.
        /// </summary>
        [Fact]
        public void NewChannelFolderShowsItsDefaultTemplates()
        {
            Browser browser = Browser.Admin();
            AddChannel(browser, "模板频道", "testch4");
            int id = Id("select MT_ID from MT_InforChannel where MT_DirName='testch4'");
            try
            {
                string add = "admin/InforChannel/CTAdd.aspx?channelID=" + id;
                // ddlType 1 is the index template and 2 is the list template, as the file checks
                // below show: Index.aspx takes type 1 content and list.aspx takes type 2.
                Assert.Contains("添加频道模板成功", Post(browser, add, new Dictionary<string, string> { { C + "ddlType", "1" }, { C + "txtContent", "<p>首页模板</p>" }, { C + "submit", "保存" } }));
                Post(browser, add, new Dictionary<string, string> { { C + "ddlType", "2" }, { C + "txtContent", "<p>列表模板</p>" }, { C + "submit", "保存" } });
                int index = Id("select MT_ID from MT_ChannelTemplates where ChannelID=" + id + " and type=1");
                int listing = Id("select MT_ID from MT_ChannelTemplates where ChannelID=" + id + " and type=2");
                string path = "admin/InforChannel/ChannelTemplates.aspx?id=" + id;
                string list = browser.Get(path);
                Assert.Contains("<td>首页</td>", list);
                // Before any template is enabled, the folder's Index.aspx serves an empty body.
                Assert.Equal("", browser.Get("Channel/testch4/Index.aspx").Trim());
                Assert.Contains("设置成功", browser.PostEvent(path, list, Target(list, "<td>" + index + "</td>", "useBtn")));
                // Posts against the same list page as the previous line, not the page that line
                // returned. The target name is the same either way.
                browser.PostEvent(path, list, Target(list, "<td>" + listing + "</td>", "useBtn"));
                Assert.Equal("<p>首页模板</p>", browser.Get("Channel/testch4/Index.aspx").Trim());
                Assert.Equal("<p>列表模板</p>", browser.Get("Channel/testch4/list.aspx").Trim());
                // Editing the enabled index template rewrites Index.aspx at once, with no second
                // enable step.
                Assert.Contains("修改频道模板成功", Post(browser, "admin/InforChannel/CTAdd.aspx?id=" + index, new Dictionary<string, string> { { C + "txtContent", "<p>新首页</p>" }, { C + "submit", "保存" } }));
                Assert.Equal("<p>新首页</p>", browser.Get("Channel/testch4/Index.aspx").Trim());
                // The list is fetched again so the delete targets come from a page that reflects
                // the edit.
                list = browser.Get(path);
                Assert.Contains("删除成功", browser.PostEvent(path, list, Target(list, "<td>" + index + "</td>", "delBtn")));
                // Button2 on this page deletes the checked templates, and once the list template
                // is gone list.aspx is empty again.
                list = browser.PostBack(path, browser.Get(path), new Dictionary<string, string> { { C + "valuelist", listing.ToString() }, { C + "Button2", "删除所选" } });
                Assert.DoesNotContain("<td>列表页</td>", list);
                Assert.Equal("", browser.Get("Channel/testch4/list.aspx").Trim());
            }
            finally
            {
                // Deleting the channel here removes testch4 and its files even when an assertion
                // above has failed.
                string list = browser.Get("admin/InforChannel/ChannelManage.aspx");
                browser.PostEvent("admin/InforChannel/ChannelManage.aspx", list, Target(list, "<td>" + id + "</td>", "delBtn"));
            }
        }

        /// <summary>
        /// A class with a subclass cannot be deleted; once the subclass is gone, the parent can be
        /// deleted.
        /// </summary>
        [Fact]
        public void ClassesAreAddedAndDeletedOnlyWithoutSubClasses()
        {
            Browser browser = Browser.Admin();
            Assert.Contains("添加类别成功", AddClass(browser, "测试大类", 0));
            int root = Id("select Class_ID from Class where Class_Name='测试大类'");
            AddClass(browser, "测试小类", root);
            int child = Id("select Class_ID from Class where Class_Name='测试小类'");
            string manage = "admin/Class/Channel_Class_Manage.aspx?channelID=3&action=del&Class_ID=";
            // The manage page names each class "parent|child", so this string shows the child was
            // added under root.
            Assert.Contains("name='" + root + "|" + child + "'", browser.Get("admin/Class/Channel_Class_Manage.aspx?channelID=3"));
            // Deletion runs through a plain GET with action=del. Root is refused with the
            // cannot-delete message while its child exists.
            Assert.Contains("不能删除", browser.Get(manage + root));
            Assert.DoesNotContain("测试小类", browser.Get(manage + child));
            // The child was deleted on the line above, so root now has no subclasses and is
            // removed.
            Assert.DoesNotContain("测试大类", browser.Get(manage + root));
        }

        [Fact]
        public void ClassIsRenamed()
        {
            Browser browser = Browser.Admin();
            AddClass(browser, "改名前类", 0);
            string path = "admin/Class/Channel_Class_Modify.aspx?Class_ID=" + Id("select Class_ID from Class where Class_Name='改名前类'");
            // The modify page opens with the current name filled into the input.
            Assert.Contains("value=\"改名前类\"", browser.Get(path));
            Assert.Contains("修改成功", Post(browser, path, new Dictionary<string, string> { { "Class_Name", "改名后类" }, { "Class_Des", "新描述" }, { "modiBtn", "修改" } }));
            Assert.Contains("改名后类", browser.Get("admin/Class/Channel_Class_Manage.aspx?channelID=3"));
        }

        /// <summary>
        /// Class b is moved under a, and the move page for a then no longer offers b as a target.
        /// </summary>
        [Fact]
        public void ClassIsMovedButNotUnderItsOwnSubClass()
        {
            Browser browser = Browser.Admin();
            AddClass(browser, "移动甲", 0);
            AddClass(browser, "移动乙", 0);
            int a = Id("select Class_ID from Class where Class_Name='移动甲'"), b = Id("select Class_ID from Class where Class_Name='移动乙'");
            string path = "admin/Class/Channel_Class_Change.aspx?channelID=3&Class_ID=" + b;
            // ClassList is the new parent's id, so b becomes a child of a.
            Assert.Contains("转换成功", Post(browser, path, new Dictionary<string, string> { { "ClassList", a.ToString() }, { "changeBtn", "转移" } }));
            Assert.Contains("name='" + a + "|" + b + "'", browser.Get("admin/Class/Channel_Class_Manage.aspx?channelID=3"));
            // a's own move page leaves b out of its options, so a cannot be placed under its own
            // subclass.
            Assert.DoesNotContain("value=\"" + b + "\"", browser.Get("admin/Class/Channel_Class_Change.aspx?channelID=3&Class_ID=" + a));
        }

        /// <summary>
        /// The option handler returns "name|id" entries joined by commas, starting with the
        /// top-level entry whose id is 0. The drag handler answers with a code string.
        /// </summary>
        [Fact]
        public void ClassHandlersListOptionsAndMoveByDragging()
        {
            Browser browser = Browser.Admin();
            AddClass(browser, "拖动甲", 0);
            int a = Id("select Class_ID from Class where Class_Name='拖动甲'");
            AddClass(browser, "拖动乙", a);
            int b = Id("select Class_ID from Class where Class_Name='拖动乙'");
            string options = browser.Get("admin/Class_Active_Option.ashx?channelId=3");
            Assert.StartsWith("→顶级类别|0,", options);
            Assert.Contains(",┝拖动甲|" + a + ",\uE800┝拖动乙|" + b, options);
            string drag = "admin/dragClassUpdate.ashx?Channel_ID=3&Class_ID=";
            // Dragging a under its own child b answers "2", and nothing is moved.
            Assert.Equal("2", browser.Get(drag + a + "&Parent_ID=" + b));
            // Moving b to the top level (Parent_ID 0) answers "1". Class_Path is then just b's own
            // id, as the next line checks.
            Assert.Equal("1", browser.Get(drag + b + "&Parent_ID=0"));
            Assert.Equal(b.ToString(), SqlHelper.ExecuteScalar("select Class_Path from Class where Class_ID=" + b));
            // Without a Parent_ID parameter the handler answers "0".
            Assert.Equal("0", browser.Get(drag + b));
        }

        /// <summary>
        /// An upload is stored under ArtUploadPic with the path kept in picPath. An article with
        /// empty content is refused and no row is written.
        /// </summary>
        [Fact]
        public void ArticleIsAddedWithAPictureButNotWithoutContent()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Article/Add_Article.aspx?channelID=4");
            // isPic_text "on" sends the picture checkbox as checked, so the FileUpload1 part is
            // used.
            string added = browser.PostFile("admin/Article/Add_Article.aspx?channelID=4", page, new Dictionary<string, string> {
                { "classId_droplistVal", "0" }, { "title_text", "图片帮助" }, { "artDes_text", "摘要" }, { "artKeyword_text", "关键词" },
                { "FCKeditor1", "<p>正文</p>" }, { "isPic_text", "on" }, { "addArtBtn", "添加" } }, "FileUpload1", "a.png", Picture, "image/png");
            Assert.Contains("添加信息成功", added);
            string picture = (string)SqlHelper.ExecuteScalar("select picPath from MT_Article where title='图片帮助'");
            Assert.StartsWith("ArtUploadPic/help", picture);
            Assert.True(File.Exists(Browser.SiteFile(picture)));
            // Removes the uploaded file so that it does not appear in the later picture-list test.
            File.Delete(Browser.SiteFile(picture));
            Assert.Contains("请输入信息内容", AddArticle(browser, "无内容帮助", ""));
            // Counting rows shows the refusal stopped the insert, not just the success message.
            Assert.Equal(0, Id("select count(*) from MT_Article where title='无内容帮助'"));
        }

        /// <summary>
        /// The picture page lists ArtUploadPic files by the _pathFront filename prefix, and passing
        /// a listed path back as id deletes that file.
        /// </summary>
        [Fact]
        public void ArticlePicturesOfAChannelAreListedAndDeleted()
        {
            string file = Browser.SiteFile("ArtUploadPic/help_test.png");
            // The file is written straight into the site folder, so no article row refers to it.
            File.WriteAllBytes(file, Picture);
            Browser browser = Browser.Admin();
            string list = browser.Get("admin/Article/Article_Pic.aspx?_pathFront=help_");
            Assert.Contains("help_test.png", list);
            // With the "news" prefix, the help_ file is filtered out of the list.
            Assert.DoesNotContain("help_test.png", browser.Get("admin/Article/Article_Pic.aspx?_pathFront=news"));
            // The delete checkbox's value holds the full path the page uses for the file. That
            // path is read back from the page so it can be passed back exactly.
            string full = Regex.Match(list, "name=delname value=(\\S+help_test.png)>").Groups[1].Value;
            // The path is escaped because it is passed in a query string. After the request the
            // page no longer lists it and the file is gone from disk.
            Assert.DoesNotContain("value=" + full, browser.Get("admin/Article/Article_Pic.aspx?_pathFront=help_&id=" + System.Uri.EscapeDataString(full)));
            Assert.False(File.Exists(file));
        }

        /// <summary>
        /// Each flag link names the action that clicking it would take. After a toggle, the link
        /// for the same typeId shows the new state and the opposite action.
        /// </summary>
        [Fact]
        public void ArticlesAreListedSearchedAndFlagged()
        {
            Browser browser = Browser.Admin();
            AddArticle(browser, "列表帮助甲", "<p>甲</p>");
            AddArticle(browser, "列表帮助乙", "<p>乙</p>");
            int a = Id("select articleID from MT_Article where title='列表帮助甲'");
            string list = browser.Get("admin/Article/Article_Manage.aspx?channelID=4");
            Assert.Contains("列表帮助乙", list);
            // A new article shows as reviewed with an action=0 link, so action=0 on typeId=pass
            // marks it unreviewed.
            Assert.Contains("articleId=" + a + "&action=0&typeId=pass'>已审核", list);
            list = browser.Get("admin/Article/Article_Manage.aspx?channelID=4&articleId=" + a + "&action=0&typeId=pass");
            Assert.Contains("articleId=" + a + "&action=1&typeId=pass'>未审核", list);
            // action=1 on onTop pins the article, and the link then shows it pinned with action=0
            // to undo.
            list = browser.Get("admin/Article/Article_Manage.aspx?channelID=4&articleId=" + a + "&action=1&typeId=onTop");
            Assert.Contains("articleId=" + a + "&action=0&typeId=onTop'>已置顶", list);
            list = browser.Get("admin/Article/Article_Manage.aspx?channelID=4&articleId=" + a + "&action=1&typeId=TJ");
            Assert.Contains("articleId=" + a + "&action=0&typeId=TJ'>已推荐", list);
            Assert.DoesNotContain("列表帮助甲", browser.Get("admin/Article/Article_Manage.aspx?channelID=4&action=SH"));
            // The search posts back from the last list page, and only the title matching the
            // keyword comes back.
            string found = browser.PostBack("admin/Article/Article_Manage.aspx?channelID=4", list, new Dictionary<string, string> { { "keyword", "帮助乙" }, { "searchBtn", "搜索" } });
            Assert.Contains("列表帮助乙", found);
            Assert.DoesNotContain("列表帮助甲", found);
        }

        /// <summary>
        /// Deletes the first article through the GET link and the other two with the batch button.
        /// </summary>
        [Fact]
        public void ArticlesAreDeletedOneByOneAndInABatch()
        {
            Browser browser = Browser.Admin();
            foreach (string title in new[] { "删帮助甲", "删帮助乙", "删帮助丙" })
                AddArticle(browser, title, "<p>删</p>");
            int a = Id("select articleID from MT_Article where title='删帮助甲'");
            string list = browser.Get("admin/Article/Article_Manage.aspx?channelID=4&actionDel=del&articleId=" + a);
            Assert.DoesNotContain("删帮助甲", list);
            // a + 1 and a + 2 rely on the three articles getting consecutive ids. valuelist here
            // ends in a trailing comma.
            list = browser.PostBack("admin/Article/Article_Manage.aspx?channelID=4", list, new Dictionary<string, string> { { "valuelist", (a + 1) + "," + (a + 2) + "," }, { "delBtn", "删除所选" } });
            Assert.DoesNotContain("删帮助", list);
        }

        /// <summary>
        /// Renaming a channel's custom column changes the label on that channel's add-article page.
        /// A column name other than CusCol2, such as bz, gets the failure message.
        /// </summary>
        [Fact]
        public void CustomColumnIsRenamedForTheAddPage()
        {
            Browser browser = Browser.Admin();
            string path = "admin/Article/UpdateCusColName.aspx?channelID=4&colname=CusCol2";
            try
            {
                Assert.Contains("修改成功", Post(browser, path, new Dictionary<string, string> { { "cuscol_name", "责任编辑" }, { "AdAddBtn", "修改" } }));
                Assert.Contains("<span id=\"cus2msg\">责任编辑</span>", browser.Get("admin/Article/Add_Article.aspx?channelID=4"));
                Assert.Contains("修改失败", Post(browser, path.Replace("CusCol2", "bz"), new Dictionary<string, string> { { "cuscol_name", "x" }, { "AdAddBtn", "修改" } }));
            }
            finally
            {
                // Writes the label back directly in SQL, so later tests and reruns see channel 4's
                // usual CusCol2 name even if an assertion failed.
                SqlHelper.ExecuteNonQuery("update MT_InforChannel set CusCol2='自定义类型2' where MT_ID=4");
            }
        }

        /// <summary>
        /// With no channel rows, the add-article page sends the browser to the channel add page by
        /// script.
        /// </summary>
        [Fact]
        public void AddingAnArticleWithoutChannelsLeadsToTheChannelPage()
        {
            // The side table's columns are in the same order as the insert column list on restore,
            // which the select * there relies on.
            SqlHelper.ExecuteNonQuery("create table ChannelsAside (MT_ID int, MT_Name nvarchar(50), MT_DirName nvarchar(50), Type int, bz nvarchar(50), IsUse int)");
            SqlHelper.ExecuteNonQuery("insert into ChannelsAside select MT_ID, MT_Name, MT_DirName, Type, bz, IsUse from MT_InforChannel");
            try
            {
                SqlHelper.ExecuteNonQuery("delete from MT_InforChannel");
                Assert.Contains("location.href='../InforChannel/ChannelAnd.aspx'", Browser.Admin().Get("admin/Article/Add_Article.aspx?channelID=3"));
            }
            finally
            {
                // identity_insert is turned on so the rows come back with their old MT_ID values,
                // which other tests use as fixed channel ids 3, 4 and 6.
                SqlHelper.ExecuteNonQuery("set identity_insert MT_InforChannel on; insert into MT_InforChannel (MT_ID, MT_Name, MT_DirName, Type, bz, IsUse) select * from ChannelsAside; set identity_insert MT_InforChannel off");
                SqlHelper.ExecuteNonQuery("drop table ChannelsAside");
            }
        }

        /// <summary>
        /// About-us classes are Class rows with Channel_ID 6. They are deleted through the shared
        /// class manage page with channelID=6.
        /// </summary>
        [Fact]
        public void AboutClassIsAddedRenamedListedAndDeleted()
        {
            Browser browser = Browser.Admin();
            Assert.Contains("添加类别成功", Post(browser, "admin/about/aboutclass.aspx", new Dictionary<string, string> { { "ClassName_Text", "公司简介" }, { "ClassAddBtn", "保存" } }));
            int id = Id("select Class_ID from Class where Channel_ID=6 and Class_Name='公司简介'");
            Assert.Contains("修改类别成功", Post(browser, "admin/about/aboutclass.aspx?id=" + id, new Dictionary<string, string> { { "ClassName_Text", "公司介绍" }, { "ClassAddBtn", "保存" } }));
            string list = browser.Get("admin/about/aboutclasslist.aspx?channelID=6");
            Assert.Contains("公司介绍&nbsp;</td><td align='center'><a href='aboutclass.aspx?id=" + id + "'", list);
            string delete = "Class/Channel_Class_Manage.aspx?Class_ID=" + id + "&action=del&channelID=6";
            // The about class list links its delete action to that shared page, one folder up.
            Assert.Contains("'../" + delete + "'", list);
            browser.Get("admin/" + delete);
            Assert.DoesNotContain("公司介绍", browser.Get("admin/about/aboutclasslist.aspx?channelID=6"));
        }

        /// <summary>
        /// An about page's title must be unique. The edit form is reached by the row's edit button,
        /// and the edit post goes to whatever URL that button led to.
        /// </summary>
        [Fact]
        public void AboutPageIsAddedOnceUnderANameEditedAndDeleted()
        {
            Browser browser = Browser.Admin();
            Post(browser, "admin/about/aboutclass.aspx", new Dictionary<string, string> { { "ClassName_Text", "联系方式" }, { "ClassAddBtn", "保存" } });
            string cls = Id("select Class_ID from Class where Class_Name='联系方式'").ToString();
            Dictionary<string, string> fields = new Dictionary<string, string> { { "DBlist", cls }, { "title", "联系电话" }, { "content", "<p>电话</p>" }, { "actionbtn", "保存" } };
            Assert.Contains("添加成功", Post(browser, "admin/about/addabout.aspx", fields));
            // Posting the same fields again gets the name-exists message, so the title is the key.
            Assert.Contains("此文件名称已经存在了", Post(browser, "admin/about/addabout.aspx", fields));
            string list = browser.Get("admin/about/abouts.aspx?Class_ID=" + cls);
            Assert.Contains("<td>联系电话</td><td>联系方式</td>", list);
            string edit = browser.PostEvent("admin/about/abouts.aspx?Class_ID=" + cls, list, Target(list, "<td>联系电话</td>", "editbtn"));
            Assert.Contains("value=\"联系电话\"", edit);
            // browser.Url minus the Site prefix is the relative path of the edit page that the
            // edit button opened, which is needed as the postback path.
            Assert.Contains("修改成功", browser.PostBack(browser.Url.Substring(Browser.Site.Length), edit, new Dictionary<string, string> { { "title", "联系邮箱" }, { "content", "<p>邮箱</p>" }, { "actionbtn", "保存" } }));
            list = browser.Get("admin/about/abouts.aspx");
            // Deleting returns the list page, which no longer shows the renamed page.
            Assert.DoesNotContain("联系邮箱", browser.PostEvent("admin/about/abouts.aspx", list, Target(list, "<td>联系邮箱</td>", "delbtn")));
        }

        /// <summary>
        /// A notice without a title is refused. Two notices are added, one renamed, and both
        /// deleted by GET and by batch.
        /// </summary>
        [Fact]
        public void NoticeNeedsATitleAndIsEditedAndDeleted()
        {
            Browser browser = Browser.Admin();
            Assert.Contains("请输入标题", Post(browser, "admin/Notice/Notice_Add.aspx", new Dictionary<string, string> { { "title", "" }, { "FCKeditor1", "<p>无题</p>" }, { "addBtn", "添加" } }));
            foreach (string title in new[] { "放假通知", "上新通知" })
                Assert.Contains("添加成功", Post(browser, "admin/Notice/Notice_Add.aspx", new Dictionary<string, string> { { "title", title }, { "FCKeditor1", "<p>" + title + "</p>" }, { "addBtn", "添加" } }));
            int id = Id("select MT_ID from MT_Notice where MT_Title='放假通知'");
            Assert.Contains("修改成功", Post(browser, "admin/Notice/Notice_Modi.aspx?noticId=" + id, new Dictionary<string, string> { { "title", "春节放假" }, { "FCKeditor1", "<p>改</p>" }, { "addBtn", "修改" } }));
            // The manage list shows titles followed by "...".
            Assert.Contains("春节放假...", browser.Get("admin/Notice/Notice_Manage.aspx"));
            string list = browser.Get("admin/Notice/Notice_Manage.aspx?action=del&noticeId=" + id);
            Assert.DoesNotContain("春节放假", list);
            // id + 1 relies on the second notice getting the next id. valuelist ends in a comma.
            list = browser.PostBack("admin/Notice/Notice_Manage.aspx", list, new Dictionary<string, string> { { "valuelist", (id + 1) + "," }, { "delBtn", "删除所选" } });
            Assert.DoesNotContain("上新通知", list);
        }

        /// <summary>
        /// Messages are inserted directly in SQL. The manage list is split by flag into unanswered
        /// (0) and answered (1), and answering moves a message from one to the other.
        /// </summary>
        [Fact]
        public void MessagesAreListedByAnswerPublishedAnsweredAndDeleted()
        {
            foreach (string title in new[] { "问价格", "问发货" })
                SqlHelper.ExecuteNonQuery("insert into MT_Msg(msg_Title, msg_Name, msg_Content) values('" + title + "', '访客', '请回复')");
            int id = Id("select msg_ID from MT_Msg where msg_Title='问价格'");
            Browser browser = Browser.Admin();
            // Without a flag, the manage page redirects by script to flag=0.
            Assert.Contains("location.href='Msg_Manage.aspx?flag=0'", browser.Get("admin/Msg/Msg_Manage.aspx"));
            string list = browser.Get("admin/Msg/Msg_Manage.aspx?flag=0");
            Assert.Contains("action=1&id=" + id + "'>未发布", list);
            // action=1 publishes the message, and its link then shows published with action=0.
            Assert.Contains("action=0&id=" + id + "'>已发布", browser.Get("admin/Msg/Msg_Manage.aspx?flag=0&action=1&id=" + id));
            string answer = "admin/Msg/Msg_Answer.aspx?flag=0&id=" + id;
            Assert.Contains("问价格", browser.Get(answer));
            // After a reply is saved, the answer page sends the browser back to the flag=0 list.
            Assert.Contains("location.href='Msg_Manage.aspx?flag=0'", Post(browser, answer, new Dictionary<string, string> { { "content", "一百元" }, { "backBtn", "回复" } }));
            Assert.Contains("回复：一百元", browser.Get("admin/Msg/Msg_Manage.aspx?flag=1"));
            Assert.DoesNotContain("问价格", browser.Get("admin/Msg/Msg_Manage.aspx?flag=0"));
            // delid removes the second inserted message, which id + 1 assumes got the next id.
            Assert.DoesNotContain("问发货", browser.Get("admin/Msg/Msg_Manage.aspx?flag=0&action=del&delid=" + (id + 1)));
        }

        /// <summary>
        /// A non-numeric order is refused. The edit posts only the name and the link-type checkbox.
        /// </summary>
        [Fact]
        public void FriendLinkIsAddedAndEditedWithANumericOrder()
        {
            Browser browser = Browser.Admin();
            Dictionary<string, string> fields = new Dictionary<string, string> { { "webname_text", "示例网" }, { "url_text", "http://link.example/" }, { "logo_text", "" }, { "webman_text", "站长" }, { "order_text", "x1" }, { "add_btn", "添加" } };
            Assert.Contains("排序号只能是数字", Post(browser, "admin/FriendLink/Link_Add.aspx", fields));
            fields["order_text"] = "3";
            Assert.Contains("添加成功", Post(browser, "admin/FriendLink/Link_Add.aspx", fields));
            int id = Id("select MT_LinkID from MT_Link where MT_WebName='示例网'");
            string path = "admin/FriendLink/Link_Modify.aspx?id=" + id;
            Assert.Contains("value=\"http://link.example/\"", browser.Get(path));
            Assert.Contains("修改成功", Post(browser, path, new Dictionary<string, string> { { "webname_text", "示例网站" }, { "linktype_cb", "on" }, { "modi_btn", "修改" } }));
            // The row is found only if MT_Type became 1 from the checkbox and MT_Order is still 3,
            // though the edit did not post an order.
            Assert.Equal("示例网站", SqlHelper.ExecuteScalar("select MT_WebName from MT_Link where MT_Type=1 and MT_Order=3 and MT_LinkID=" + id));
        }

        /// <summary>
        /// An ad needs a name. A picture ad stores its upload path, lists its size as width×height,
        /// and its picture can be deleted from the picture page.
        /// </summary>
        [Fact]
        public void AdIsAddedWithAPictureListedAndDeleted()
        {
            Browser browser = Browser.Admin();
            Assert.Contains("请输入广告名称", Post(browser, "admin/Ad/Ad_Add.aspx", new Dictionary<string, string> { { "ad_name", "" }, { "ad_content", "x" }, { "ad_url", "http://ad.example/" }, { "AdAddBtn", "添加广告" } }));
            string page = browser.Get("admin/Ad/Ad_Add.aspx");
            Assert.Contains("添加广告成功", browser.PostFile("admin/Ad/Ad_Add.aspx", page, new Dictionary<string, string> {
                { "ad_name", "横幅广告" }, { "ad_content", "<b>横幅</b>" }, { "isPic", "on" }, { "ad_width", "468" }, { "ad_height", "60" }, { "ad_url", "http://ad.example/" }, { "AdAddBtn", "添加广告" } },
                "FileUpload1", "ad.png", Picture, "image/png"));
            int id = Id("select ad_ID from MT_Ad where ad_Name='横幅广告'");
            string picture = (string)SqlHelper.ExecuteScalar("select ad_PicPath from MT_Ad where ad_ID=" + id);
            // The manage row shows the stored picture path and the posted 468 and 60 as "468×60".
            Assert.Contains("<td>横幅广告</td><td>" + picture + "</td><td>468×60</td>", browser.Get("admin/Ad/ad_Manage.aspx"));
            string pictures = browser.Get("admin/Ad/Ad_Pic.aspx");
            string full = Regex.Match(pictures, "name=delname value=(\\S+" + Path.GetFileName(picture) + ")>").Groups[1].Value;
            // delname is sent with a leading comma before the escaped full path. The file is gone
            // afterwards, and the ad row itself is deleted next.
            Assert.DoesNotContain("value=" + full, browser.Get("admin/Ad/Ad_Pic.aspx?delname=," + System.Uri.EscapeDataString(full)));
            Assert.False(File.Exists(Browser.SiteFile(picture)));
            Assert.DoesNotContain("横幅广告", browser.Get("admin/Ad/ad_Manage.aspx?action=del&delid=" + id));
        }

        /// <summary>
        /// A scroll group needs a name. Renaming it without posting orderno keeps the order number
        /// of 2 given when it was added.
        /// </summary>
        [Fact]
        public void ScrollAdGroupIsAddedAndRenamed()
        {
            Browser browser = Browser.Admin();
            Assert.Contains("请输入名称", Post(browser, "admin/Ad/addads_scroll.aspx", new Dictionary<string, string> { { "scrollname", "" }, { "actionbtn", "添  加" } }));
            Assert.Contains("添加成功", Post(browser, "admin/Ad/addads_scroll.aspx", new Dictionary<string, string> { { "scrollname", "首页滚动" }, { "orderno", "2" }, { "actionbtn", "添  加" } }));
            int id = Id("select id from MT_webscrolladlist where scrollname='首页滚动'");
            Assert.Contains("编辑成功", Post(browser, "admin/Ad/addads_scroll.aspx?id=" + id, new Dictionary<string, string> { { "scrollname", "首页滚动图" }, { "actionbtn", "修  改" } }));
            Assert.Equal(2, Id("select souno from MT_webscrolladlist where scrollname='首页滚动图'"));
        }

        /// <summary>
        /// The group and three items are inserted in SQL. One item is deleted by its row button,
        /// and the rest through the batch button.
        /// </summary>
        [Fact]
        public void ScrollAdItemsAreDeletedOneByOneAndInABatch()
        {
            SqlHelper.ExecuteNonQuery("insert into MT_webscrolladlist(scrollname, souno) values('内页滚动', 1)");
            int group = Id("select id from MT_webscrolladlist where scrollname='内页滚动'");
            foreach (string name in new[] { "图一", "图二", "图三" })
                SqlHelper.ExecuteNonQuery("insert into MT_webadvscroll(adid, adpicpath, adurl, adname) values(" + group + ", 'AdPic/none.png', 'http://ad.example/', '" + name + "')");
            Browser browser = Browser.Admin();
            string path = "admin/Ad/ads_index_scroll.aspx?adid=" + group;
            string list = browser.Get(path);
            Assert.Contains("<span id=\"aditemname\">内页滚动</span>", list);
            // The marker is the item's name cell, so the button found is in that item's row.
            list = browser.PostEvent(path, list, Target(list, "<td>图三</td>", "deloptionbtn"));
            Assert.DoesNotContain("图三", list);
            // The lowest remaining id belongs to 图一, and first + 1 to 图二, provided the three
            // inserts got consecutive ids.
            int first = Id("select min(id) from MT_webadvscroll where adid=" + group);
            // After the batch delete, no item row of the group is left in the list.
            list = browser.PostBack(path, list, new Dictionary<string, string> { { "valuelist", first + "," + (first + 1) + "," }, { "delBtn", "删除所选" } });
            Assert.DoesNotContain("<td>图", list);
        }
    }
}
