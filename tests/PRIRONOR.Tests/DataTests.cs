/*
 * Exercises the business-layer classes directly against the shared database: site settings are
 * read, changed and restored, administrator sign-in is checked, and articles, two-level channel
 * classes and trade classes go through add, change and delete. A paging query is also checked for
 * its total and link text. Parallel runs are turned off for the whole assembly, because every test
 * uses the same live database. New row ids are read back with select max(...) or looked up by
 * name, which only works while no other insert runs at the same time. Each test deletes or
 * restores what it adds, mostly in finally blocks.
 */
using System;
using System.Data;
using System.Linq;
using PRIRONOR.BLL;
using PRIRONOR.DBUtility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRIRONOR.Tests
{
    // The data jobs of the libraries, through PRIRONOR.BLL as the site calls it (DataAccess creates
    // the DAL named by WebDAL), against the SQL Server stand-in that test.sh starts on a fresh database.
    public class DataTests
    {
        /// <summary>
        /// UpdateConfig must report at least one affected row, and a fresh GetConfig must return
        /// the new name. The finally block writes the saved name back so later tests and pages
        /// still see the default.
        /// </summary>
        [Fact]
        public void SiteConfigurationIsReadAndSaved()
        {
            Config config = new Config();
            PRIRONOR.Model.Config model = config.GetConfig();
            Assert.Equal("PRIRONOR", model.WebName);
            // The same model object is reused for the restore, so the original name has to be
            // copied out before it is overwritten.
            string name = model.WebName;
            try
            {
                model.WebName = "测试商城";
                Assert.True(config.UpdateConfig(model) > 0);
                Assert.Equal("测试商城", config.GetConfig().WebName);
            }
            finally
            {
                model.WebName = name;
                config.UpdateConfig(model);
            }
        }

        /// <summary>
        /// Login returns false for a wrong password and also for an unknown user name.
        /// </summary>
        [Fact]
        public void AdministratorSignsInOnlyWithTheRightPassword()
        {
            AdminManager admins = new AdminManager();
            Assert.True(admins.Login("admin", "admin888"));
            Assert.False(admins.Login("admin", "admin999"));
            Assert.False(admins.Login("nobody", "admin888"));
        }

        /// <summary>
        /// Adds an article through the long positional parameter list of AddArticle, which must
        /// report a positive result. The id is then taken as the largest articleID, which is only
        /// right while no other insert runs concurrently.
        /// </summary>
        private static string AddArticle(MT_Article articles, string title)
        {
            string now = DateTime.Now.ToString();
            Assert.True(articles.AddArticle("3", "0", title, "", "作者", "本站", "", "admin", "", "", "0", "简述",
                now, now, "0", "0", "<p>内容</p>", "0", "", "", "0", "") > 0);
            return SqlHelper.ExecuteScalar("select max(articleID) from MT_Article").ToString();
        }

        /// <summary>
        /// Takes one article through its whole lifecycle. A new article has stateNow 0, and
        /// Action_Article with "pass" sets it to 1, after which GetInfos returns it.
        /// </summary>
        [Fact]
        public void ArticleIsAddedChangedApprovedAndDeleted()
        {
            MT_Article articles = new MT_Article();
            string id = AddArticle(articles, "新闻标题");
            PRIRONOR.Model.MT_Article added = articles.GetSingleArticleInfo(id);
            Assert.Equal("新闻标题", added.title);
            Assert.Equal(0, added.stateNow);

            string now = DateTime.Now.ToString();
            Assert.True(articles.UpdateArticle(id, "3", "0", "改后的标题", "", "作者", "本站", "", "admin", "admin", "", "0", "简述",
                now, now, "0", "0", "<p>内容</p>", "0", "", "", "0", "") > 0);
            Assert.Equal("改后的标题", articles.GetSingleArticleInfo(id).title);

            articles.Action_Article(id, "1", "pass");
            Assert.Equal(1, articles.GetSingleArticleInfo(id).stateNow);
            Assert.Contains(articles.GetInfos(10, 0, 20, 3), a => a.articleID.ToString() == id);

            // Del_Article reports exactly one affected row. After that, GetSingleArticleInfo
            // returns an empty model whose articleID is 0, not null.
            Assert.Equal(1, articles.Del_Article(id));
            Assert.Equal(0, articles.GetSingleArticleInfo(id).articleID);
        }

        /// <summary>
        /// A top-level class gets depth 1, and a class added under it records that parent and gets
        /// depth 2. DeleteChannelClass returns 0 on success and a non-zero value while sub-classes
        /// exist, so the child must be removed before the parent.
        /// </summary>
        [Fact]
        public void ClassIsAddedListedAndDeleted()
        {
            MT_ChannelClass classes = new MT_ChannelClass();
            classes.AddChannelClass("国内新闻", 0, "描述", 3);
            // Single also fails if the name appears more than once in channel 3, for example when
            // a row with this name is left over from an earlier run.
            PRIRONOR.Model.TBClass added = classes.GetClassList(3).Single(c => c.Class_Name == "国内新闻");
            Assert.Equal(1, classes.GetSingleClassInfo(added.Class_ID.ToString()).Class_Depth);

            classes.AddChannelClass("北京", added.Class_ID, "", 3);
            int childId = classes.GetClassList(3).Single(c => c.Class_Name == "北京").Class_ID;
            PRIRONOR.Model.TBClass child = classes.GetSingleClassInfo(childId.ToString());
            Assert.Equal(added.Class_ID, child.Parent_ID);
            Assert.Equal(2, child.Class_Depth);
            // A class with sub-classes stays
            Assert.NotEqual(0, classes.DeleteChannelClass(added.Class_ID.ToString()));

            Assert.Equal(0, classes.DeleteChannelClass(child.Class_ID.ToString()));
            Assert.Equal(0, classes.DeleteChannelClass(added.Class_ID.ToString()));
            Assert.DoesNotContain(classes.GetClassList(3), c => c.Class_Name == "国内新闻");
        }

        /// <summary>
        /// Trade classes come back as a DataSet, and the new row is found by name with
        /// DataTable.Select. After Class_Update, ShowTradeClassName with the id and "0" must return
        /// the new name. After Class_Delete, a Select on the id finds no rows.
        /// </summary>
        [Fact]
        public void TradeClassIsAddedRenamedAndDeleted()
        {
            Trade_Class trade = new Trade_Class();
            trade.Class_Add("墨盒");
            DataRow row = trade.Class_Select().Tables[0].Select("Class_Name = '墨盒'").Single();
            string id = row["Class_ID"].ToString();

            trade.Class_Update(id, "硒鼓");
            Assert.Equal("硒鼓", trade.ShowTradeClassName(id, "0"));

            trade.Class_Delete(id);
            Assert.Empty(trade.Class_Select().Tables[0].Select("Class_ID = " + id));
        }

        /// <summary>
        /// Three articles are added and the where clause articleID&gt;= the first id limits the
        /// count to them, so RecordCount is 3. With two rows per page, page 2 holds the single
        /// remaining row. PageText builds the pager links from the list path it is given, including
        /// a previous-page link to page 1.
        /// </summary>
        [Fact]
        public void PagerReadsOnePageAndTheTotal()
        {
            MT_Article articles = new MT_Article();
            string[] ids = { AddArticle(articles, "第一篇"), AddArticle(articles, "第二篇"), AddArticle(articles, "第三篇") };
            try
            {
                Pager pager = new Pager();
                DataSet page = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Article", "articleID,title", "articleID", 2, 2, 1,
                    "articleID>=" + ids[0]);
                Assert.Equal(3, pager.RecordCount);
                // order type 1 = newest first, so the second page of two holds the oldest
                Assert.Equal("第一篇", page.Tables[0].Rows.Cast<DataRow>().Single()["title"]);
                Assert.Contains("<a href=\"list.aspx?page=1\">上一页</a>", pager.PageText("list.aspx"));
            }
            finally
            {
                // The three articles are deleted even if an assertion fails, so the max(articleID)
                // lookups of other tests are not thrown off by leftover rows.
                foreach (string id in ids)
                    articles.Del_Article(id);
            }
        }
    }
}
