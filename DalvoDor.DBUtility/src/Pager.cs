/*
 * Holds paging settings for a query: a key column name, a page size and a one-based page index,
 * each set by a longer constructor overload. The overload that takes text turns a raw page number
 * into a usable index. One-time static setup runs before the type is first used.
 */
using DalvoDor.Model;
using System.Data.SqlClient;
using System.Data;
namespace DalvoDor.DBUtility
{
    public class Pager
    {
        public long RecordCount
        {
            get;
        }
        public DataSet dsTemp
        {
            get;
        }
        private string tableName = string.Empty;
        private string selectFields = string.Empty;
        private string condition = string.Empty;
        private int orderType = 0;
        private string orderField = string.Empty;
        private DataSet dataSet = null;
        private string keyColName = string.Empty;
        private int pageIndex = 1;
        private int pageSize = 10;
        private int pageCount = 1;
        private int recordCount = 0;
        public Pager() { }
        public Pager(string keyColName)
        {
            KeyColName = keyColName;
        }
        public Pager(string keyColName, int pageSize)
        {
            KeyColName = keyColName;
            PageSize = pageSize;
        }
        public Pager(string keyColName, int pageSize, int pageIndex)
        {
            KeyColName = keyColName;
            PageSize = pageSize;
            PageIndex = pageIndex;
        }
        public Pager(string keyColName, int pageSize, string pageIndexText)
        {
            KeyColName = keyColName;
            PageSize = pageSize;
            int parsedIndex;
            // a is true when the text does not parse, and parsedIndex is then 0 until the fallback
            // below replaces it. Traces: "abc" or null gives 1, "0" and "-3" parse but are not
            // positive so they give 1, and "5" gives 5.
            bool a = !int.TryParse(pageIndexText, out parsedIndex);
            PageIndex = parsedIndex;
            if (!a)
            {
                a = PageIndex > 0;
                if (!a)
                {
                    PageIndex = 1;
                }
            }
            else
            {
                PageIndex = 1;
            }
        }
        public string KeyColName
        {
            set
            {
                keyColName = value;
            }
        }
        /// <summary>
        /// PageIndex and PageSize have their own storage, apart from the pageIndex and pageSize
        /// fields. Constructors that do not set them leave them at 0, not at 1 and 10.
        /// </summary>
        public int PageIndex
        {
            get; set;
        }
        public int PageSize
        {
            get; set;
        }
        public int PageCount
        {
            set
            {
                pageCount = value;
            }
        }
        /// <summary>
        /// Runs once, before the first Pager is created or any static member is used.
        /// </summary>
        static Pager()
        {
            DranoVelDalvodorCXECS.Startup();
        }
    }
}
