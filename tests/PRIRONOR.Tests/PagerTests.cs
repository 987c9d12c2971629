/*
 * Checks Pager's link HTML and row slicing on known inputs. Links builds a Pager with 20 rows a
 * page and the raw page text a request would carry, then asks it for the link bar of a fixed list
 * address. Each test can then read both the returned HTML and the PageCount left on the pager. The
 * last test slices a 45-row table directly with GetPagedTable.
 */
using System.Data;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // The page links that Pager writes for a list of known size, as the statistics pages use it.
    public class PagerTests
    {
        /// <summary>
        /// The out parameter hands the pager back, so a test can read PageCount after
        /// PageHrefByDataTable has counted the records.
        /// </summary>
        private static string Links(string pageText, int records, out Pager pager)
        {
            pager = new Pager("", 20, pageText);
            return pager.PageHrefByDataTable("list.aspx?a=1", records);
        }

        [Fact]
        public void MiddlePageLinksToEveryNeighbour()
        {
            Pager pager;
            // 45 records at 20 a page make 3 pages (20, 20, 5), so page 2 has a previous link to 1
            // and next and last links to 3.
            string html = Links("2", 45, out pager);
            Assert.Equal(3, pager.PageCount);
            Assert.Contains("共<font color='red'>3</font>页", html);
            Assert.Contains("<a href=\"list.aspx?a=1&page=1\">上一页</a>", html);
            Assert.Contains("<a href=\"list.aspx?a=1&page=3\">下一页</a>", html);
            Assert.Contains("<a href=\"list.aspx?a=1&page=3\">尾页</a>", html);
            Assert.Contains("<option   selected value=2>第2页</option>", html);
        }

        [Fact]
        public void PageTextThatIsNoNumberStartsAtTheFirstPage()
        {
            Pager pager;
            string html = Links("abc", 45, out pager);
            Assert.Contains("<font color='#999999'>上一页</font>", html);
            Assert.Contains("<a href=\"list.aspx?a=1&page=2\">下一页</a>", html);
        }

        [Fact]
        public void PageBeyondTheLastFallsBackToTheLast()
        {
            Pager pager;
            // 9 is past the 3 pages, so the pager falls back to page 3 and greys out the next and
            // last entries.
            string html = Links("9", 45, out pager);
            Assert.Contains("当前第<font color='red'>3/3</font>页", html);
            Assert.Contains("<a href=\"list.aspx?a=1&page=2\">上一页</a>", html);
            Assert.Contains("<font color='#999999'>下一页&nbsp;&nbsp;尾页</font>", html);
        }

        [Fact]
        public void OnePageOrNoRecordsGivesNoLinks()
        {
            Pager pager;
            string html = Links("1", 15, out pager);
            Assert.Equal(1, pager.PageCount);
            Assert.DoesNotContain("href", html);
            Assert.Contains("<font color='#999999'>首页&nbsp;&nbsp;上一页&nbsp;&nbsp;下一页&nbsp;&nbsp;尾页</font>", html);
            // With no records the result is empty text, not a greyed bar.
            Assert.Equal("", Links("1", 0, out pager));
        }

        [Fact]
        public void PagedTableHoldsTheRowsOfOnePage()
        {
            DataTable table = new DataTable();
            table.Columns.Add("id", typeof(int));
            for (int i = 1; i <= 45; i++)
                table.Rows.Add(i);
            Pager pager = new Pager();

            // Page 3 of 20-row pages starts at row 41 and holds the last 5 of 45 rows; page 0 is
            // expected to give the first 20 rows, as page 1 would.
            DataTable last = pager.GetPagedTable(table, 3, 20);
            Assert.Equal(5, last.Rows.Count);
            Assert.Equal(41, last.Rows[0]["id"]);

            DataTable first = pager.GetPagedTable(table, 0, 20);
            Assert.Equal(20, first.Rows.Count);
            Assert.Equal(1, first.Rows[0]["id"]);
        }
    }
}
