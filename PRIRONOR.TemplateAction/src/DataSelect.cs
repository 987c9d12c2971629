/*
 * Runs paging stored procedures through SqlHelper and turns the last paged result into HTML pager
 * markup. PageSelect or the seven-argument GetData copies its arguments into the instance fields,
 * executes a procedure and keeps the returned DataSet in _dsTemp. PageText and PageTextNumber then
 * read the total record count from that DataSet's second table and reuse pageIndex and pageSize
 * from the same fields. So an instance must run one of those two queries before a pager method is
 * called, and a query that throws leaves _dsTemp null. The five-argument GetData is separate: it
 * returns its DataSet without storing it.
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
using System.Text;
using PRIRONOR.DBUtility;

namespace PRIRONOR.TemplateAction
{ 
    public class DataSelect
    {
        #region 参数说明

            /// <summary>
            /// Current page (1-based) and rows per page. The query methods overwrite both, and the
            /// pager methods read them and clamp pageIndex into the range 1..pageCount.
            /// </summary>
            private int pageIndex = 1;
            private int pageSize = 10;

            /// <summary>
            /// 表名称
            /// </summary>
            private string tblName = "";

            /// <summary>
            /// 查询字段
            /// </summary>
            private string strGetFields = "";

            /// <summary>
            /// 主键字段名称
            /// </summary>
            private string keyName = "";

            /// <summary>
            ///排序字段
            /// </summary>
            private string orderName = "";

            /// <summary>
            ///如果不为空是Where子句,否则就是Select语句
            /// </summary>
            private string strWhere = "";

            /// <summary>
            /// 总页数
            /// </summary>
            private int pageCount = 1;

            /// <summary>
            /// 排序规则 默认1
            /// </summary>
            private int orderType = 1;


            /// <summary>
            /// Result of the most recent paged query, set to null when that query throws. The pager
            /// methods read Tables[1] of it, so the result must hold at least two tables, with the
            /// record count in the first cell of the second.
            /// </summary>
            private DataSet _dsTemp = null;

            public DataSet dsTemp
            {
                get
                {
                    return _dsTemp;
                }
            }

        #endregion


            #region 任意表分页
            /// <summary>
            /// 使用存储过程分页
            /// </summary>
            /// <returns></returns>
            public DataSet PageSelect(string _tblName, string _strGetFields, string _fldName, int _pageSize, int _pageIndex, int _orderType, string _strWhere)
            { 
                // On any failure _dsTemp is cleared and the exception is rethrown, so a later
                // pager call cannot render counts from an earlier query.
                try
                {
                    int rr = 0;
                    // A zero or negative page index becomes 1 before it is stored and sent.
                    if (_pageIndex <= 0) { _pageIndex = 1; }
                    if (!int.TryParse(_pageIndex.ToString(), out rr)) { _pageIndex = 1; }
                    this.tblName = _tblName;
                    this.strGetFields = _strGetFields;
                    this.orderName = _fldName;
                    this.pageSize = _pageSize;
                    this.pageIndex = _pageIndex;
                    this.orderType = _orderType;
                    this.strWhere = _strWhere;
                    // The Value assignments below go by position, so this order must match them.
                    // keyName is neither set nor sent by this method.
                    SqlParameter[] parms = new SqlParameter[] { 
                   new SqlParameter("@tblName", SqlDbType.VarChar),
                   new SqlParameter("@strGetFields", SqlDbType.VarChar),
                   new SqlParameter("@fldName", SqlDbType.VarChar),
                   new SqlParameter("@PageSize", SqlDbType.Int),
                   new SqlParameter("@PageIndex", SqlDbType.Int),
                   new SqlParameter("@OrderType", SqlDbType.Bit),
                   new SqlParameter("@strWhere", SqlDbType.VarChar)
                    };

                    parms[0].Value = tblName;
                    parms[1].Value = strGetFields;
                    parms[2].Value = orderName;
                    parms[3].Value = pageSize;
                    parms[4].Value = pageIndex;
                    parms[5].Value = orderType;
                    parms[6].Value = strWhere;

                    // The result is kept in _dsTemp so that PageText and PageTextNumber can later
                    // read its count table.
                    _dsTemp = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Data_Page", parms);
                }
                catch { _dsTemp = null; throw; }
                return dsTemp;
            }
            #endregion


            #region 获取数据
            /// <summary>
            /// 获取数据
            /// </summary>
            /// <param name="_val"></param>
            /// <param name="_columns"></param>
            /// <param name="_total"></param>
            /// <param name="_where"></param>
            /// <param name="_orderName"></param>
            /// <returns></returns>
            public DataSet GetData(string _val, string _columns, string _total, string _where, string _orderName)
            {
                // Starts as an empty DataSet, which is returned as is (not null) when either the
                // table value or the column list is empty.
                DataSet ds = new DataSet();

                if (!string.IsNullOrEmpty(_val) && !string.IsNullOrEmpty(_columns))
                {

                    SqlParameter[] parms = new SqlParameter[] { 
                   new SqlParameter("@tblName", SqlDbType.VarChar,250),
                   new SqlParameter("@columns", SqlDbType.VarChar,1000),
                   new SqlParameter("@total", SqlDbType.VarChar,50),
                   new SqlParameter("@where", SqlDbType.VarChar,1000),
                   new SqlParameter("@orderName", SqlDbType.VarChar,255)
                     };
                    parms[0].Value = _val;
                    parms[1].Value = _columns;
                    parms[2].Value = _total;
                    parms[3].Value = _where;
                    parms[4].Value = _orderName;

                    // The result is only returned and is not stored in _dsTemp, so the pager
                    // methods never see it.
                    ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Table_Select", parms);
                }
                return ds;
            }




            
            /// <summary>
            /// 获取数据
            /// </summary>
            /// <param name="_tblName"></param>
            /// <param name="_pageIndex"></param>
            /// <param name="_pageSize"></param>
            /// <param name="_strGetFields"></param>
            /// <param name="_keyName"></param>
            /// <param name="_strWhere"></param>
            /// <param name="_orderName"></param>
            /// <returns></returns>
            public DataSet GetData(string _tblName, int _pageIndex, int _pageSize, string _strGetFields, string _keyName, string _strWhere, string _orderName)
            {
                // Without a table name and a key column nothing runs and null is returned, and the
                // fields keep their earlier values.
                if (!string.IsNullOrEmpty(_tblName) && !string.IsNullOrEmpty(_keyName))
                {

                    int rr = 0;
                    if (_pageIndex <= 0) { _pageIndex = 1; }
                    if (!int.TryParse(_pageIndex.ToString(), out rr)) { _pageIndex = 1; }
                    // Kept in the fields because PageText and PageTextNumber read pageIndex and
                    // pageSize from them after this call.
                    tblName = _tblName;
                    pageIndex = _pageIndex;
                    pageSize = _pageSize;
                    strGetFields = _strGetFields;
                    keyName = _keyName;
                    strWhere = _strWhere;
                    orderName = _orderName;

                    SqlParameter[] parms = new SqlParameter[] { 
                   new SqlParameter("@TBLName", SqlDbType.VarChar,250),
                   new SqlParameter("@PageIndex", SqlDbType.Int),
                   new SqlParameter("@PageSize", SqlDbType.Int),
                   new SqlParameter("@FLDStr", SqlDbType.VarChar,1000),
                   new SqlParameter("@KeyID", SqlDbType.VarChar,255),
                   new SqlParameter("@WhereStr", SqlDbType.VarChar,1000),
                   new SqlParameter("@SortStr",SqlDbType.VarChar,255)
                    };

                    parms[0].Value = tblName;
                    parms[1].Value = pageIndex;
                    parms[2].Value = pageSize;
                    parms[3].Value = strGetFields;
                    parms[4].Value = keyName;
                    parms[5].Value = strWhere;
                    parms[6].Value = orderName;

                    try
                    {
                        // Stored before returning so that a following pager call renders this
                        // result.
                        _dsTemp = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Data_Page_2", parms);
                        return dsTemp;
                    }
                    catch { _dsTemp = null; throw; }
                }
                else
                { return null; }
            }
            #endregion



            /// <summary>
            /// 分页链接字符串
            /// </summary>
            /// <param name="_hrefStr">连接</param>
            /// <returns></returns>
            public string PageText(string _hrefStr)
            {
                string _pageText = "";
                string _dTemp = "";
                string _tempStr2 = "";
                StringBuilder strOptionHref = new StringBuilder();//自己写的一个StringBuilder。
                // A link base that already has a query string gets '&', otherwise '?', so that
                // 'page=N' can be appended directly; 'list.aspx?id=5' becomes 'list.aspx?id=5&'.
                if (_hrefStr.IndexOf("?") == -1)
                {
                    _pageText = _hrefStr + "?";
                }
                else
                {
                    _pageText = _hrefStr + "&";
                }

                DataSet tempds = new DataSet();
                tempds = this._dsTemp;

                // The total record count is the first cell of the second result table, so a paged
                // query must have stored _dsTemp before this call.
                int recordCount = Convert.ToInt32(tempds.Tables[1].Rows[0][0].ToString());
                // With zero records the method returns an empty string.
                if (recordCount > 0)
                {
                    // When all records fit on one page, all four navigation labels are grey text
                    // and no page selector is built. pageCount is not recalculated here, so the
                    // summary uses its current value.
                    if (recordCount <= pageSize)
                    {
                        _tempStr2 = "<font color='#999999'>首页&nbsp;&nbsp;上一页&nbsp;&nbsp;下一页&nbsp;&nbsp;尾页</font>";
                    }
                    else
                    {
                        // Ceiling division: 23 records at 10 per page leaves a remainder, so
                        // pageCount is 23/10+1 = 3, while 20 records gives exactly 2. A pageSize
                        // of zero reaches this modulo and throws DivideByZeroException.
                        if ((recordCount % pageSize) == 0)//整除，没有余数时的法则
                        {
                            pageCount = recordCount / pageSize;
                        }
                        else//非整除，有余数时的法则
                        {
                            pageCount = (recordCount / pageSize) + 1;
                        }


                        if (pageIndex <= 0)//页数默认为1
                        {
                            pageIndex = 1;
                        }

                        // A requested page past the end is clamped, so page 7 with 3 pages shows
                        // page 3.
                        if (pageIndex > pageCount)
                        {
                            pageIndex = pageCount;
                        }



                        //JS方法,路由
                        strOptionHref.Append("<script>function gono(str){window.location.href='" + _pageText + "page='+str;}</script>");
                        // The drop-down lists every page from 1 to pageCount with the current one
                        // selected. Choosing an option calls the gono script emitted above, which
                        // navigates to the link base plus 'page=' and the chosen value.
                        strOptionHref.Append("&nbsp;&nbsp;至&nbsp;<select name='page' size='1' onchange='gono(this.options[this.options.selectedIndex].value);'>");
                        for (int f = 1; f <= pageCount; f++)
                        {
                            strOptionHref.Append("<option ");
                            if (f == pageIndex)
                            {
                                strOptionHref.Append("  selected ");
                            }
                            strOptionHref.Append("value=" + f + ">第" + f + "页</option>");
                        }
                        strOptionHref.Append("</select>");


                        //判断,总页数和当前页之关系
                        if (pageCount == 1)
                        {
                            _tempStr2 = "<a href='" + _pageText + "page=1'>首页</a>&nbsp;&nbsp;<font color='#999999'>上一页&nbsp;&nbsp;下一页&nbsp;&nbsp;尾页</font>";
                        }
                        else if (pageIndex >= pageCount)
                        {
                            // On the last page only first and previous are links, and next and
                            // last are grey.
                            _tempStr2 = "<a href='" + _pageText + "page=1'>首页</a>&nbsp;&nbsp;<a href='" + _pageText + "page=" + (pageIndex - 1) + "'>上一页</a>&nbsp;&nbsp;<font color='#999999'>下一页&nbsp;&nbsp;尾页</font>";
                        }
                        else
                        {
                            // Page 1 greys only 'previous'. Any middle page links all four, with
                            // previous and next pointing to pageIndex-1 and pageIndex+1.
                            if (pageIndex == 1)
                                _tempStr2 = "<a href='" + _pageText + "page=1'>首页</a>&nbsp;&nbsp;<font color='#999999'>上一页</font>&nbsp;&nbsp;<a href='" + _pageText + "page=" + (pageIndex + 1) + "'>下一页</a>&nbsp;&nbsp;<a href='" + _pageText + "page=" + pageCount + "'>尾页</a>";
                            else
                                _tempStr2 = "<a href='" + _pageText + "page=1'>首页</a>&nbsp;&nbsp;<a href='" + _pageText + "page=" + (pageIndex - 1) + "'>上一页</a>&nbsp;&nbsp;<a href='" + _pageText + "page=" + (pageIndex + 1) + "'>下一页</a>&nbsp;&nbsp;<a href='" + _pageText + "page=" + pageCount + "'>尾页</a>";
                        }
                    }
                    // The output is this summary (total pages, total records, page size,
                    // current/total), then the navigation links, then the selector, which is empty
                    // in the single-page branch.
                    _dTemp = "&nbsp;共<font color='red'>" + pageCount.ToString() + "</font>页&nbsp;&nbsp;共<font color='red'>" + recordCount.ToString() + "</font>条&nbsp;&nbsp;每页显示<font color='red'>" + pageSize.ToString() + "</font>条&nbsp;&nbsp;当前第<font color='red'>" + pageIndex.ToString() + "/" + pageCount.ToString() + "</font>页&nbsp;&nbsp;";

                    _tempStr2 = _dTemp + _tempStr2 + strOptionHref.ToString();
                }
                return _tempStr2;
            }

            











            /// <summary>
            /// 生成数据列表分页带数字的
            /// </summary>
            /// <param name="_hrefStr">连接</param>
            /// <returns></returns>
            public string PageTextNumber(string _hrefStr)
            {
                string _pageText = "";
                string _dTemp = "";
                string _tempStr = "";
                StringBuilder strOptionHref = new StringBuilder();//自己写的一个StringBuilder。

                if (_hrefStr.IndexOf("?") == -1)//没有
                {
                    _pageText = _hrefStr + "?";
                }
                else 
                {
                    _pageText = _hrefStr + "&";
                }

                // This local variable hides the field of the same name. It only refers to the
                // stored result, which must exist.
                DataSet _dsTemp = new DataSet();
                _dsTemp = this._dsTemp;
                int recordCount = Convert.ToInt32(_dsTemp.Tables[1].Rows[0][0].ToString());
                if (recordCount > 0)
                {
                    if (pageIndex <= 0)//页数默认为1
                    {
                        pageIndex = 1;
                    }

                    // Same ceiling division as PageText, written as divide and then add one on a
                    // remainder: 23/10 = 2 with remainder 3, so 3 pages. Unlike PageText, this
                    // runs even when all records fit on one page.
                    pageCount = recordCount / pageSize;
                    if ((recordCount % pageSize) != 0)//非整除，有余数时加一页
                    {
                        pageCount++;
                    }


                    if (pageIndex > pageCount)
                    {
                        pageIndex = pageCount;
                    }

                    int maxPageLinks = 9;//显示页码之最大数：前四、当前、后四
                    int pageCountPre = 4;//当前页前后显示之页数
                    int edgePageCount = 2;
                    int minHiddenForEllipsis = 4;//省略页数大于此数时显示省略号
                    // A window of up to four pages on each side of the current one, clipped to
                    // 1..pageCount: page 2 of 30 gives 1..6, page 10 gives 6..14 and page 29 gives
                    // 25..30.
                    int firstShown = pageIndex - pageCountPre;
                    int lastShown = pageIndex + pageCountPre;

                    if (firstShown < 1)
                    {
                        firstShown = 1;
                    }

                    if (lastShown > pageCount)
                    {
                        lastShown = pageCount;
                    }

                    // The previous arrow is a link only when there is a page before the current
                    // one.
                    if (pageIndex > 1)
                    {
                        _tempStr += "【&nbsp;<a href=" + _pageText + "page=" + (pageIndex - 1) + " title='上一页'><b>←</b></a>";
                    }
                    else
                    {
                        _tempStr += "【&nbsp;<b><font color='#999999'>←</font></b>&nbsp;";
                    }

                    // A leading ellipsis appears only when firstShown minus the two edge pages
                    // exceeds four, that is when firstShown is 7 or more (current page 11 or
                    // later). Otherwise every page before the window is listed.
                    if ((firstShown - edgePageCount) > minHiddenForEllipsis)//起始页减去两页大于四时
                    {
                        for (int ii = 1; ii <= edgePageCount; ii++)//显示前两页
                        {
                            _tempStr += "&nbsp;<a href=" + _pageText + "page=" + (ii) + ">" + ii + "</a>&nbsp;";
                        }
                        _tempStr += "&nbsp;...&nbsp;";
                        for (int page = pageCount - (maxPageLinks - 1); page < firstShown; page++)
                        {
                            //显示中段
                            _tempStr += "&nbsp;<a href=" + _pageText + "page=" + (page) + ">" + page + "</a>&nbsp;";
                        }
                    }
                    else
                    {
                        for (int page = 1; page < firstShown; page++)
                        {
                            //显示中段
                            _tempStr += "&nbsp;<a href=" + _pageText + "page=" + (page) + ">" + page + "</a>&nbsp;";
                        }
                    }

                    // The current page is shown as red plain text and the other pages in the
                    // window as links.
                    for (int pageI = firstShown; pageI <= lastShown; pageI++)//当前页前后之页
                    {
                        if (pageIndex != pageI)
                        {
                            _tempStr += "&nbsp;<a href=" + _pageText + "page=" + pageI + ">" + pageI + "</a>&nbsp;";
                        }
                        else
                        {
                            _tempStr += "&nbsp;<font color='red'>" + pageI + "</font>&nbsp;";
                        }
                    }

                    // Trailing ellipsis test: with 30 pages and the window ending at 14, 30-2-14+1
                    // = 15 exceeds four, so '...' is written and followed by links to pages 29 and
                    // 30.
                    if ((pageCount - edgePageCount - lastShown + 1) > minHiddenForEllipsis)//结束页后剩余页数减去两页大于四时
                    {
                        for (int page = lastShown + 1; page <= maxPageLinks; page++)
                        {
                            //显示中段
                            _tempStr += "&nbsp;<a href=" + _pageText + "page=" + (page) + ">" + page + "</a>&nbsp;";
                        }
                        _tempStr += "&nbsp;...&nbsp;";

                        for (int page = pageCount - edgePageCount + 1; page <= pageCount; page++)//显示后两页
                        {
                            _tempStr += "&nbsp;<a href=" + _pageText + "page=" + (page) + ">" + page + "</a>&nbsp;";
                        }
                    }
                    else
                    {
                        for (int page = lastShown + 1; page <= pageCount; page++)
                        {
                            //显示中段
                            _tempStr += "&nbsp;<a href=" + _pageText + "page=" + (page) + ">" + page + "</a>&nbsp;";
                        }
                    }


                    // The next arrow is a link until the last page, and the closing bracket ends
                    // the output in both cases.
                    if (pageIndex < pageCount)
                    {
                        _tempStr += "&nbsp;<a href=" + _pageText + "page=" + (pageIndex + 1) + "  title='下一页'><b>→</b></a>&nbsp;】&nbsp;";
                    }
                    else
                    {
                        _tempStr += "&nbsp;<b><font color='#999999'>→</font></b>&nbsp;】";
                    }
                }
                return _tempStr;
            }




      }
}
