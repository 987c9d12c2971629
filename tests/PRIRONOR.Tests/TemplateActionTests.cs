/*
 * Calls the template engine's static helpers directly, without the site, and checks alias lookup,
 * where-text rewriting, list cleanup, and URL and HTML text handling.
 */
using PRIRONOR.TemplateAction;
using Xunit;

namespace PRIRONOR.Tests
{
    // Label and string handling of the template engine; App.config holds the site's alias lists (web.config).
    public class TemplateActionTests
    {
        [Fact]
        public void TableAndColumnAliasesMapToRealNames()
        {
            Assert.Equal("MT_Article", tblNameList.GetTBLName("article"));
            Assert.Equal("", tblNameList.GetTBLName("nothing"));
            // Aliases map to real columns with repeats dropped: title,id,title gives
            // articleID,title.
            Assert.Equal("articleID,title", tblNameList.GetColName("title,id,title", "MT_Article"));
            Assert.Equal("id", tblNameList.GetKeyName("MT_Link"));
        }

        [Fact]
        public void WhereTextGetsRealColumnsAndLosesSqlKeywords()
        {
            Assert.Equal("createTime>'2020-1-1' and title like '%a%'",
                tblNameList.GetWhere("|time|>'2020-1-1' and |title| like '%a%'", "MT_Article"));
            // Only the semicolon and the keyword are removed, which leaves two spaces.
            Assert.Equal("1  from MT_Article", tblNameList.replaceStr("1; delete from MT_Article"));
        }

        [Fact]
        public void NoRepeatStringIsSortedAndDistinct()
        {
            Assert.Equal("a,b,c", tblNameList.GetNoRepeatStr("b,a,c,b"));
        }

        [Fact]
        public void ChannelFolderIsReadFromTheUrl()
        {
            // The folder is the segment after Channel/, with or without a path after it; with no
            // Channel segment the result is empty text.
            Assert.Equal("news", TemplateDo.GetUrlChannel("/site/Channel/news/index.aspx"));
            Assert.Equal("news", TemplateDo.GetUrlChannel("Channel/news"));
            Assert.Equal("", TemplateDo.GetUrlChannel("/index.aspx"));
        }

        [Fact]
        public void HtmlToStringUndoesOnlyItsFiveForms()
        {
            // &lt;, &gt;, <br /> and &#39; are turned back, while &amp; is left as it is.
            Assert.Equal("<b>\r\n'x'&amp;", TemplateDo.HtmlToString("&lt;b&gt;<br />&#39;x&#39;&amp;"));
        }
    }
}
