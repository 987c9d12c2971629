using System.Data;
using PRIRONOR.DBUtility;

namespace PRIRONOR.TemplateAction
{
    /// <summary>
    /// 分页帮助类：按主键/排序列分页(存储过程 sp_Data_Page)或对一条 SQL 的结果分页，并输出翻页链接
    /// </summary>
    public class PageHelper
    {
        private string keyColumn;
        private int pageSize;
        private int pageIndex;
        private Pager pager = new Pager();
        private int sqlRecordCount = -1;//PagerBySql 的总记录数，-1 表示按 PagerByKey 分页

        /// <summary>
        /// 主键(排序列)、每页记录数、当前页(文本，无效或小于1时为1)
        /// </summary>
        public PageHelper(string keyColumn, int pageSize, string pageIndexText)
        {
            this.keyColumn = keyColumn;
            this.pageSize = pageSize;
            if (!int.TryParse(pageIndexText, out this.pageIndex) || this.pageIndex < 1)
                this.pageIndex = 1;
        }

        /// <summary>
        /// 取表 _tblName 的当前页，_orderType 与 _strWhere(不含 where)同 Pager.PageSelect
        /// </summary>
        public DataTable PagerByKey(string _tblName, string _strGetFields, int _orderType, string _strWhere)
        {
            sqlRecordCount = -1;
            return pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, _tblName, _strGetFields, keyColumn, pageSize, pageIndex, _orderType, _strWhere).Tables[0];
        }

        /// <summary>
        /// 执行 _sql + _orderBy(如 " order by id desc")，返回其中的当前页
        /// </summary>
        public DataTable PagerBySql(string _sql, string _orderBy)
        {
            DataTable dt = SqlHelper.ExecuteDataTable(_sql + _orderBy);
            sqlRecordCount = dt.Rows.Count;
            return pager.GetPagedTable(dt, pageIndex, pageSize);
        }

        /// <summary>
        /// 翻页链接(首页、上一页、下一页、尾页和页码下拉框)，_hrefStr 后接 page=N
        /// </summary>
        public string PageHref(string _hrefStr)
        {
            if (sqlRecordCount > -1)
                return pager.PageHrefByDataTable(_hrefStr, sqlRecordCount);
            return pager.PageText(_hrefStr);
        }

        /// <summary>
        /// 数字页码链接，如 “←1 2 3 … 9 10→”，须在 PagerByKey 之后调用
        /// </summary>
        public string PageTextNumber(string _hrefStr)
        {
            return pager.PageTextNumber(_hrefStr);
        }
    }
}
