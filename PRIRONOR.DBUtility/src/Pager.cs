/*
 * Pages database rows and renders HTML pager links for list pages. PageSelect or pageSelect runs
 * the stored procedure sp_Data_Page with the table, fields, key, page size, page index, order and
 * filter. Each stores the arguments in fields and leaves a two-table DataSet in _dsTemp, whose
 * second table holds the total row count in its first cell. PageHrefByDataTable builds the same
 * DataSet shape from a count the caller supplies. PageText and PageTextNumber then read that total
 * together with pageSize and pageIndex to work out the page count, clamp the current page and
 * build HTML, so one of the filling methods must run first on the same instance. GetPagedTable
 * instead slices a DataTable already in memory.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using System.Text;
using System.Collections.Generic;
using PRIRONOR.Model;

namespace PRIRONOR.DBUtility
{
    /// <summary>
    /// 数据分页类
    /// </summary>
    public class Pager
    {
        #region 基本属性
        /// <summary>
        /// The current page, counted from 1. The constructor, GetPagedTable and both select methods
        /// set it, and PageText and PageTextNumber may clamp it to the page count.
        /// </summary>
        private int pageIndex = 1;
        private int pageSize = 10;
        private string tblName = "";
        private string strGetFields = "";
        private string fldName = "";
        private int orderType = 0;
        private string strWhere = "";
        /// <summary>
        /// Both renderers read the total from Tables[1].Rows[0][0]. Table 0 holds the page rows, or
        /// an empty placeholder that keeps the total at index 1.
        /// </summary>
        private DataSet _dsTemp = null;//只读
        /// <summary>
        /// Recomputed from the total and pageSize each time PageText or PageTextNumber runs.
        /// </summary>
        private int pageCount = 1;//页码数,默认1
        /// <summary>
        /// Set by the select methods and PageHrefByDataTable. PageText itself reads the total from
        /// _dsTemp, not from this field.
        /// </summary>
        private long recordCount;//记录数据

        /// <summary>
        /// 返回记录数
        /// </summary>
        public long RecordCount
        {
            get { return this.recordCount; }
        }
        /// <summary>
        /// 返回记录集
        /// </summary>
        public DataSet dsTemp
        {
            get { return this._dsTemp; }
        }
        /// <summary>
        /// 返回页码数(PageText 之后有效)
        /// </summary>
        public int PageCount
        {
            get { return this.pageCount; }
        }
        #endregion

        public Pager() { }

        /// <summary>
        /// 主键、每页记录数、当前页(文本，无效或小于1时为1)
        /// </summary>
        public Pager(string keyColName, int pageSize, string pageIndexText)
        {
            this.fldName = keyColName;
            this.pageSize = pageSize;
            // Text that is not a number, or a number below 1, falls back to page 1. For example
            // "abc" or "0" gives 1, and "3" gives 3.
            if (!int.TryParse(pageIndexText, out this.pageIndex) || this.pageIndex < 1)
                this.pageIndex = 1;
        }

        /// <summary>
        /// 从 DataTable 中取出指定页的记录
        /// </summary>
        public DataTable GetPagedTable(DataTable dt, int pageIndex, int pageSize)
        {
            // Only the page index is clamped to at least 1; the page size is stored exactly as
            // given.
            this.pageIndex = pageIndex < 1 ? 1 : pageIndex;
            this.pageSize = pageSize;
            // Clone copies the columns but no rows, so the result has the same schema as the
            // source and starts empty.
            DataTable page = dt.Clone();
            // Copies rows (page-1)*size up to, but not including, page*size, and stops at the end
            // of the table. For page 3, size 10 and 25 rows this copies rows 20 to 24, which is
            // five rows. A page past the end gives an empty table.
            for (int i = (this.pageIndex - 1) * pageSize; i < dt.Rows.Count && i < this.pageIndex * pageSize; i++)
                page.ImportRow(dt.Rows[i]);
            return page;
        }

        /// <summary>
        /// 按总记录数输出与 PageText 相同的翻页样式
        /// </summary>
        public string PageHrefByDataTable(string _hrefStr, int recordCount)
        {
            // Builds a one-cell table that holds the total, in the same layout sp_Data_Page
            // returns, so PageText can render without a database call. It uses whatever pageSize
            // and pageIndex the instance already holds, for example from the constructor.
            DataTable count = new DataTable();
            count.Columns.Add("total", typeof(int));
            count.Rows.Add(recordCount);
            this._dsTemp = new DataSet();
            // An empty first table keeps the count table at index 1, which is where PageText looks
            // for it.
            this._dsTemp.Tables.Add(new DataTable());
            this._dsTemp.Tables.Add(count);
            this.recordCount = recordCount;
            return PageText(_hrefStr);
        }
        //返回语句
        /// <summary>
        /// 根据连接字符串、表名、显示的字段名、主健、每页记录数、当前页、排序类型、筛选条件查询数据集
        /// </summary>
        /// <param name="_connStr">连接字符串</param>
        /// <param name="tblName">表名</param>
        /// <param name="strGetFields">显示的字段名</param>
        /// <param name="fldName">主健</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="orderType">排序类型=1的时候按照升序，!=0全部为降序</param>
        /// <param name="strWhere">筛选条件</param>
        /// <returns></returns>
        public DataSet PageSelect(string _connStr, string _tblName, string _strGetFields, string _fldName, int _pageSize, int _pageIndex, int _orderType, string _strWhere)
        {
            // 初始化记录
            #region "改动"
            int checknum = 0;
            // A page index of zero or less becomes page 1 before it is stored and sent to the
            // procedure.
            if (_pageIndex <= 0)
                _pageIndex = 1;
            if (!int.TryParse(_pageIndex.ToString(), out checknum))
                _pageIndex = 1;
            #endregion
            // Kept in fields so that a later PageText or PageTextNumber call renders with the same
            // size and page that were queried.
            tblName = _tblName;
            strGetFields = _strGetFields;
            fldName = _fldName;
            pageSize = _pageSize;
            pageIndex = _pageIndex;
            orderType = _orderType;
            strWhere = _strWhere;

            // The order of this array matters, because the values below are assigned by position.
            SqlParameter[] _pt ={ 
                                new SqlParameter("@tblName", SqlDbType.VarChar),
                                new SqlParameter("@strGetFields", SqlDbType.VarChar),
                                new SqlParameter("@fldName", SqlDbType.VarChar),
                                new SqlParameter("@PageSize", SqlDbType.Int),
                                new SqlParameter("@PageIndex", SqlDbType.Int),
                                new SqlParameter("@OrderType", SqlDbType.Bit),
                                new SqlParameter("@strWhere", SqlDbType.VarChar)};
            _pt[0].Value = tblName;
            _pt[1].Value = strGetFields;
            _pt[2].Value = fldName;
            _pt[3].Value = pageSize;
            _pt[4].Value = pageIndex;
            _pt[5].Value = orderType;
            _pt[6].Value = strWhere;
            // The code expects table 0 to hold the requested page of rows and table 1 to hold the
            // total row count in its first cell.
            _dsTemp = SqlHelper.ExecuteDataSet(_connStr, CommandType.StoredProcedure, "sp_Data_Page", _pt);
            // If that cell does not parse as a number, TryParse leaves recordCount at 0.
            Int64.TryParse(_dsTemp.Tables[1].Rows[0][0].ToString(), out this.recordCount);
            return dsTemp;
        }

        /// <summary>
        /// 根据连接字符串、表名、显示的字段名、主健、每页记录数、当前页、排序类型、筛选条件查询数据集
        /// </summary>
        /// <param name="_connStr">连接字符串</param>
        /// <param name="tblName">表名</param>
        /// <param name="strGetFields">显示的字段名</param>
        /// <param name="fldName">主健</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="orderType">排序类型=1的时候按照升序，!=0全部为降序</param>
        /// <param name="strWhere">筛选条件</param>
        /// <returns></returns>
        public IList<PRIRONOR.Model.MT_Article> pageSelect(string _connStr, string _tblName, string _strGetFields, string _fldName, int _pageSize, int _pageIndex, int _orderType, string _strWhere)
        {
            // Same query as PageSelect, but it streams the rows and maps each one to an MT_Article
            // with only articleID, title and createTime filled. Those columns must be non-null,
            // because the typed getters cannot read DBNull.
            IList<PRIRONOR.Model.MT_Article> lstRtn = new List<PRIRONOR.Model.MT_Article>();
            #region "改动"
            int checknum = 0;
            if (_pageIndex <= 0)
                _pageIndex = 1;
            if (!int.TryParse(_pageIndex.ToString(), out checknum))
                _pageIndex = 1;
            #endregion
            tblName = _tblName;
            strGetFields = _strGetFields;
            fldName = _fldName;
            pageSize = _pageSize;
            pageIndex = _pageIndex;
            orderType = _orderType;
            strWhere = _strWhere;

            SqlParameter[] _pt ={ 
                                new SqlParameter("@tblName", SqlDbType.VarChar),
                                new SqlParameter("@strGetFields", SqlDbType.VarChar),
                                new SqlParameter("@fldName", SqlDbType.VarChar),
                                new SqlParameter("@PageSize", SqlDbType.Int),
                                new SqlParameter("@PageIndex", SqlDbType.Int),
                                new SqlParameter("@OrderType", SqlDbType.Bit),
                                new SqlParameter("@strWhere", SqlDbType.VarChar)};
            _pt[0].Value = tblName;
            _pt[1].Value = strGetFields;
            _pt[2].Value = fldName;
            _pt[3].Value = pageSize;
            _pt[4].Value = pageIndex;
            _pt[5].Value = orderType;
            _pt[6].Value = strWhere;
            // ExecuteReader hands connection ownership to the reader, so disposing the reader at
            // the end of this block also closes the connection.
            using (SqlDataReader dr = SqlHelper.ExecuteReader(_connStr, CommandType.StoredProcedure, "sp_Data_Page", _pt))
            {
                while (dr.Read())
                {
                    PRIRONOR.Model.MT_Article itemRtn = new PRIRONOR.Model.MT_Article();
                    itemRtn.articleID = dr.GetInt32(dr.GetOrdinal("articleID"));
                    itemRtn.title = dr.GetString(dr.GetOrdinal("title"));
                    itemRtn.createTime = dr.GetDateTime(dr.GetOrdinal("createTime"));
                    lstRtn.Add(itemRtn);
                }
                //第二个结果集为总记录数，存入 _dsTemp 供 PageText 使用
                if (dr.NextResult() && dr.Read())
                    Int64.TryParse(dr[0].ToString(), out this.recordCount);
                // Rebuilds _dsTemp in the layout PageText expects, with an empty first table and
                // the total in the second. If the procedure returned no second result, recordCount
                // keeps whatever value it had before this call.
                _dsTemp = new DataSet();
                _dsTemp.Tables.Add(new DataTable());
                _dsTemp.Tables.Add().Columns.Add("total", typeof(long));
                _dsTemp.Tables[1].Rows.Add(recordCount);
            }
            return lstRtn;
        }

        /// <summary>
        /// 传递页数和超链接，输出数据翻页样式
        /// </summary>
        /// <param name="hrefStr">超链接</param>
        /// <returns></returns>
        public string PageText(string _hrefStr)
        {
            string strLink = "";
            string PageText = "";
            string strLast = "";
            //生成下拉框结合body的onload事件，使之选中源页码
            StringBuilder pageList = new StringBuilder();

            // Picks the right separator so "page=N" can be appended. For example "list.aspx"
            // becomes "list.aspx?page=2", and "list.aspx?cat=3" becomes "list.aspx?cat=3&page=2".
            if (_hrefStr.IndexOf("?") == -1)
            {
                strLink = _hrefStr + "?";
            }
            else
            {
                strLink = _hrefStr + "&";
            }

            System.Data.DataSet _dsTemp = new DataSet();
            _dsTemp = this._dsTemp;
            // The total comes from the DataSet that a select method or PageHrefByDataTable left in
            // the field, not from recordCount. If the total is 0 or less, an empty string is
            // returned.
            int sum = Convert.ToInt32(_dsTemp.Tables[1].Rows[0][0].ToString());
            //如果有记录则输出分页样式
            if (sum > 0)
            {
                // When every record fits on one page, the else branch sets the page count to 1 and
                // shows all four navigation labels greyed out, without links or a dropdown.
                if (sum > pageSize)
                {
                    //总页码数
                    if (sum % pageSize == 0)
                    { pageCount = sum / pageSize; }
                    else
                    { pageCount = sum / pageSize + 1; }
                    if (pageIndex <= 0)//当传递过来的pageIndex<=0，则赋值为1
                    {
                        pageIndex = 1;
                    }
                    // Clamping keeps the selected option and the links in range. For example, with
                    // 3 pages and a requested page of 5, page 3 is shown.
                    if (pageIndex > pageCount)//当传递过来的pageIndex>总页码数，说明该记录已经批量删除，返回到最后一页
                    {
                        pageIndex = pageCount;
                    }
                    //生成js函数，用于选择下拉框的页码后，直接跳转到所选页码
                    pageList.Append("<script>function gono(str){window.location.href=\"" + strLink + "page=\"+str;}</script>");
                    //生成下拉框，用于快速的选择要到的页面,可以结合body的onload事件，使之选中源页码
                    pageList.Append("&nbsp;&nbsp;至&nbsp;<select name='page' size='1' onchange='gono(this.options[this.options.selectedIndex].value);'>");
                    // Writes one option per page and marks the current page as selected. With 3
                    // pages this gives options 1, 2 and 3.
                    for (int i = 1; i <= pageCount; i++)
                    {
                        pageList.Append("<option ");
                        if (i == pageIndex)
                        {
                            pageList.Append("  selected ");
                        }
                        pageList.Append("value=" + i + ">第" + i + "页</option>");
                    }
                    pageList.Append("</select>");
                    //当总页码数为1的时候
                    if (pageCount == 1)
                    {
                        strLast = "<a href=\"" + strLink + "page=1\">首页</a>&nbsp;&nbsp;<font color='#999999'>上一页&nbsp;&nbsp;下一页&nbsp;&nbsp;尾页</font>";
                    }
                    //当前为最后一页的时候
                    if (pageIndex >= pageCount)
                    {
                        strLast = "<a href=\"" + strLink + "page=1\">首页</a>&nbsp;&nbsp;<a href=\"" + strLink + "page=" + (pageIndex - 1) + "\">上一页</a>&nbsp;&nbsp;<font color='#999999'>下一页&nbsp;&nbsp;尾页</font>";
                    }
                    else
                    {
                        //当前为第一页的时候
                        if (pageIndex == 1)
                        {
                            strLast = "<a href=\"" + strLink + "page=1\">首页</a>&nbsp;&nbsp;<font color='#999999'>上一页</font>&nbsp;&nbsp;<a href=\"" + strLink + "page=" + (pageIndex + 1) + "\">下一页</a>&nbsp;&nbsp;<a href=\"" + strLink + "page=" + pageCount + "\">尾页</a>";
                        }
                        //除以上三种条件之外的情况
                        else
                        {
                            strLast = "<a href=\"" + strLink + "page=1\">首页</a>&nbsp;&nbsp;<a href=\"" + strLink + "page=" + (pageIndex - 1) + "\">上一页</a>&nbsp;&nbsp;<a href=\"" + strLink + "page=" + (pageIndex + 1) + "\">下一页</a>&nbsp;&nbsp;<a href=\"" + strLink + "page=" + pageCount + "\">尾页</a>";
                        }
                    }
                }
                else
                {
                    //总记录数小于每页要显示的记录数
                    pageCount = 1;
                    strLast = "<font color='#999999'>首页&nbsp;&nbsp;上一页&nbsp;&nbsp;下一页&nbsp;&nbsp;尾页</font>";
                }
                // The summary shows the page count, the total, the page size and "current/total".
                // The finished string is the summary, then the links, then the dropdown.
                PageText = "&nbsp;共<font color='red'>" + pageCount.ToString() + "</font>页&nbsp;&nbsp;共<font color='red'>" + sum.ToString() + "</font>条&nbsp;&nbsp;每页显示<font color='red'>" + pageSize.ToString() + "</font>条&nbsp;&nbsp;当前第<font color='red'>" + pageIndex.ToString() + "/" + pageCount.ToString() + "</font>页&nbsp;&nbsp;";
                strLast = PageText + strLast + pageList.ToString();
            }

            return strLast;
        }
        /// <summary>
        /// 仅仅显示页码,类似“←1 2 3 4 5 …25 26 27 28 30→”的效果
        /// </summary>
        /// <param name="_hrefStr"></param>
        /// <returns></returns>
        public string PageTextNumber(string _hrefStr)
        {
            string strLink = "";
            string PageText = "";
            //生成下拉框结合body的onload事件，使之选中源页码
            StringBuilder pageList = new StringBuilder();

            // Same separator choice as PageText, so links look like "list.aspx?page=N" or
            // "list.aspx?cat=3&page=N".
            if (_hrefStr.IndexOf("?") == -1)
            {
                strLink = _hrefStr + "?";
            }
            else
            {
                strLink = _hrefStr + "&";
            }

            System.Data.DataSet _dsTemp = new DataSet();
            _dsTemp = this._dsTemp;
            // Like PageText, this depends on _dsTemp already holding the total in table 1. A total
            // of 0 or less gives an empty string.
            int sum = Convert.ToInt32(_dsTemp.Tables[1].Rows[0][0].ToString());
            //如果有记录则输出分页样式
            if (sum > 0)
            {
                if (pageIndex <= 0)//当传递过来的pageIndex<=0，则赋值为1
                {
                    pageIndex = 1;
                }
                // Ceiling division. For example, 25 records at 10 per page give 2, and the
                // remainder bumps that to 3.
                pageCount = sum / pageSize; //总页码数
                if (sum % pageSize != 0)
                {
                    pageCount++;
                }
                if (pageIndex > pageCount)
                {
                    pageIndex = pageCount;
                }
                //默认显示页数上限
                int showPageCountMax = 9;
                //当前页的左右页,比如，当前页为100，则左右页码显示96，97，98，99，100,101，102，103，104，即左右各显示4个页码
                int currentLeftAndRightCount = 4;
                //第一页和最后一页显示的个数,比如，首尾页各显示两个
                int firstPageAndEndPageCount = 2;
                //省略号的判断边界
                int showPointLeftBorder = 4;
                //第一页和最后一页的索引，从1开始
                int firstPage = 1;
                // left and right form a window of up to 4 pages on each side of the current page,
                // clipped to 1 and pageCount. For example, page 15 of 30 gives 11 to 19, and page
                // 3 of 30 gives 1 to 7.
                int endPage = pageCount;

                //下面两个变量是最重要的，决定控件是否显示省略号
                int left = pageIndex - currentLeftAndRightCount;
                int right = pageIndex + currentLeftAndRightCount;

                //当前页数左侧页数不足时，从第一页开始
                if (left < firstPage)
                {
                    left = firstPage;
                }

                //当前页数右侧页数不足时，到最后一页为止
                if (right > endPage)
                {
                    right = endPage;
                }


                //输出 【←】
                if (pageIndex > 1)
                {
                    // On page 1 the left arrow is grey text with no link.
                    PageText += "【&nbsp;<a href=" + strLink + "page=" + (pageIndex - 1) + " title='上一页'><b>←</b></a>";
                }
                else
                {
                    PageText += "【&nbsp;<b><font color='#999999'>←</font></b>&nbsp;";
                }

                //输出左侧省略号或页码
                if ((left - firstPageAndEndPageCount) > showPointLeftBorder)
                {
                    for (int i = 1; i <= firstPageAndEndPageCount; i++)
                    {
                        PageText += "&nbsp;<a href=" + strLink + "page=" + i + ">" + i + "</a>&nbsp;";
                    }
                    PageText += "&nbsp;...&nbsp;";
                    for (int i = (pageCount - showPageCountMax + 1); i < left; i++)
                    {
                        PageText += "&nbsp;<a href=" + strLink + "page=" + i + ">" + i + "</a>&nbsp;";
                    }
                }
                else
                {
                    // With no left ellipsis, every page before the window is linked. For page 3,
                    // left is 1, so nothing is printed here.
                    for (int i = 1; i < left; i++)
                    {
                        PageText += "&nbsp;<a href=" + strLink + "page=" + i + ">" + i + "</a>&nbsp;";
                    }
                }



                // The window itself. The current page is shown in red without a link, and every
                // other page gets a link.
                for (int i = left; i <= right; i++)
                {
                    PageText += pageIndex == i ? ("&nbsp;<font color='red'>" + i + "</font>&nbsp;") : ("&nbsp;<a href=" + strLink + "page=" + i + ">" + i + "</a>&nbsp;");
                }

                //输出右侧省略号

                if ((pageCount - firstPageAndEndPageCount) - right + 1 > currentLeftAndRightCount)
                {
                    for (int i = right + 1; i <= showPageCountMax; i++)
                    {
                        PageText += "&nbsp;<a href=" + strLink + "page=" + i + ">" + i + "</a>&nbsp;";
                    }
                    PageText += "&nbsp;...&nbsp;";
                    for (int i = (pageCount - firstPageAndEndPageCount) + 1; i <= pageCount; i++)
                    {
                        PageText += "&nbsp;<a href=" + strLink + "page=" + i + ">" + i + "</a>&nbsp;";
                    }
                }
                else
                {
                    // With no right ellipsis, every page after the window is linked. For page 3 of
                    // 5, right is already 5, so nothing is added.
                    for (int i = right + 1; i <= pageCount; i++)
                    {
                        PageText += "&nbsp;<a href=" + strLink + "page=" + i + ">" + i + "</a>&nbsp;";
                    }
                }

                //输出
                PageText += pageIndex < pageCount ? ("&nbsp;<a href=" + strLink + "page=" + (pageIndex + 1) + "  title='下一页'><b>→</b></a>&nbsp;】&nbsp;") : "&nbsp;<b><font color='#999999'>→</font></b>&nbsp;】";
            }

            // The result is the bracketed run of page links with the two arrows. Unlike PageText,
            // it has no summary and no dropdown.
            return PageText;
        }
    }
}
