/*
 * Admin report that ranks product classes from sysmcartBody by units sold or by sales amount, with
 * an optional class and date-range filter. On first load, the class drop-down is filled from
 * MT_Proclass. InitBindData then reads classid, dataUp, datadow and Space from the request, runs
 * the ranking query, and binds one page of twenty rows to the articles repeater. intsum and
 * SpaceVal return the quantity and amount totals for a class ID, applying the request's date
 * bounds. addArtBtn_Click turns the form choices into a query string and redirects, so every
 * search comes back through Page_Load as a fresh request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using PRIRONOR.Web.admin;
using PRIRONOR.Web;
using PRIRONOR.Model;
namespace PRIRONOR.Web.admin.Counter
{
    /// <summary>
    /// 商品分类排行处理文件
    /// </summary>
    public class statiproclass : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList kind;
        protected TextBox createDate;
        protected TextBox createDate_text;
        protected Button addArtBtn;
        protected Repeater articles;

        /// <summary>
        /// 类别排行
        /// </summary>
        public string price = string.Empty;
        /// <summary>
        /// Set to a not-found message when the current page has no rows.
        /// </summary>
        public string texts = string.Empty;
        /// <summary>
        /// Holds the start of the ranking ORDER BY with an open subquery; the closing parenthesis
        /// is added where the query is built.
        /// </summary>
        public string orders = string.Empty;
        public string space = string.Empty;
        public string classID = string.Empty;
        public string channelBar = string.Empty;
        public int pageIndexNow = 1;
        public int j = 0;
        public string ShowPageText = string.Empty;
        public string action = string.Empty;
        public string caseName = string.Empty;
        /// <summary>
        /// Holds the full ranking before paging; its row count drives the pager links.
        /// </summary>
        public DataTable ds = new DataTable();

        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindDataDropDownList();
                InitBindData();
            }
        }
        /// <summary>
        /// 绑定商品类别下拉列表
        /// </summary>
        public void BindDataDropDownList()
        {
            // Both date boxes call the client-side checkDateTime when they lose focus.
            createDate.Attributes.Add("onblur", "checkDateTime(this)");
            createDate_text.Attributes.Add("onblur", "checkDateTime(this)");

            kind.Items.Clear();
            string strSql = "SELECT Class_ID, Class_Name, Parent_ID, Class_Path, Class_Depth, Class_Order, Class_Des FROM MT_Proclass  ORDER BY Class_Order";
            using (SqlDataReader dr = SqlHelper.ExecuteReader(strSql))
            {
                // The placeholder has value 0, which addArtBtn_Click treats as no class filter.
                kind.Items.Add(new ListItem("请选择商品分类", "0"));
                while (dr.Read())
                {

                    string strText = string.Empty;
                    string board = string.Empty;
                    // Each level below the top adds one full-width space before the ┝ marker, so a
                    // depth-3 class gets two.
                    for (int i = 1; i < Convert.ToInt32(dr["Class_Depth"]); i++)
                    {
                        board += new string('　', 1);
                    }
                    strText = board + "┝" + dr[1].ToString() ;
                    kind.Items.Add(new ListItem(strText, dr[0].ToString()));

                }
            }
        }

        /// <summary>
        /// 统计方法
        /// </summary>
        public void InitBindData()
        {
            // Only the class filter reaches the ranking query. dataUp and datadow are only echoed
            // into the text boxes and links here; they take effect through intsum and SpaceVal.
            string strWhere = " where o_PID<>0";
            string queryParams = string.Empty;
            if (!string.IsNullOrEmpty(Request["classid"]))
            {
                strWhere += " and classID=" + Util.GetStringToInt32(Request["classid"]);
                // SelectedValue is set only when the class is in the list, because setting it to a
                // value the list does not contain throws.
                if (kind.Items.FindByValue(Request["classid"]) != null) kind.SelectedValue = Request["classid"];
                queryParams = queryParams + "&classid=" + Request["classid"];
            }
            if (!string.IsNullOrEmpty(Request["dataUp"]))
            {
                createDate.Text = Request["dataUp"];
                queryParams = queryParams + "&dataUp=" + Request["dataUp"];
            }
            if (!string.IsNullOrEmpty(Request["datadow"]))
            {
                createDate_text.Text = Request["datadow"];
                queryParams = queryParams + "&datadow=" + Request["datadow"];
            }
            // Any non-empty Space value selects the amount ranking; otherwise the quantity ranking
            // is used. The orange link marks the active mode, and both links keep the current
            // filters.
            if (!string.IsNullOrEmpty(Request["Space"]))
            {
                price = "<a href='?price=up" + queryParams + "'>商品分类销售量排行</a> | <a href='?Space=up" + queryParams + "' style='color: #FF6600'>商品分类销售额排行</a>";
                orders = "order by (select sum(o_PPrice*o_PSum) from sysmcartBody where classID=bodys.classID";
            }
            else
            {
                price = "<a style='color: #FF6600' href='?price=up" + queryParams + "'>商品分类销售量排行</a> | <a href='?Space=up" + queryParams + "'>商品分类销售额排行</a>";
                orders = "order by (select sum(o_PSum) from sysmcartBody where classID=bodys.classID";
            }
            // Combined with orders, this becomes row_number() over(order by (select sum(...) where
            // classID=bodys.classID) desc), which numbers classes from the highest total down. The
            // sums in the ranking cover every row of the class, with no date condition.
            string strSqlCom = "SELECT row_number() over(" + orders + ") desc) as row_number,classID FROM sysmcartBody as bodys " + strWhere + " GROUP BY classID";

            // The full result is loaded, and GetPagedTable cuts out the requested page of 20 rows
            // in memory.
            Pager page = new Pager("", 20, Request["page"]);
            ds = SqlHelper.ExecuteDataTable(strSqlCom);
            articles.DataSource = page.GetPagedTable(ds, Util.GetStringToInt32(Request["page"]), 20);
            articles.DataBind();
            if (articles.Items.Count > 0)
            {
                // queryParams starts with &, so links take the form
                // statiproclass.aspx?&classid=... and carry the same filters to every page.
                ShowPageText = page.PageHrefByDataTable("statiproclass.aspx?" + queryParams, ds.Rows.Count);
            }
            else
            {
                texts = "未找到相关记录";
            }
        }

        /// <summary>
        /// 转换为查询用的日期文本，无效日期返回null
        /// </summary>
        private static string ToSqlDate(string value)
        {
            // Reformats parseable input as yyyy-MM-ddTHH:mm:ss, so the SQL receives text produced
            // here rather than the raw request value. Empty or unparseable input gives null, and
            // the caller then skips that bound.
            DateTime date;
            if (DateTime.TryParse(value, out date))
            {
                return date.ToString("s");
            }
            return null;
        }

        /// <summary>
        /// 计算总和分类的数量
        /// </summary>
        /// <returns></returns>
        public int intsum(string pid)
        {
            // When a bound is a date with no time, it covers its whole day: a row also matches
            // when its o_AddDate truncated to midnight equals the bound. The lower bound therefore
            // keeps rows on or after that day, and the upper bound keeps rows up to the end of
            // that day.
            string strWhere = " classID=" + Util.GetStringToInt32(pid);
            string dateUp = ToSqlDate(Request["dataUp"]);
            if (!string.IsNullOrEmpty(dateUp))
            {
                strWhere += " and (o_AddDate>'" + dateUp + "' or Dateadd(day,Datediff(day,0, o_AddDate),0)='" + dateUp + "')";
            }
            string dateDown = ToSqlDate(Request["datadow"]);
            if (!string.IsNullOrEmpty(dateDown))
            {
                strWhere += " and (o_AddDate<'" + dateDown + "' or Dateadd(day,Datediff(day,0, o_AddDate),0)='" + dateDown + "')";
            }
            return Util.GetStringToInt32(SqlHelper.ExecuteScalar("select sum(o_PSum) from sysmcartBody where" + strWhere).ToString());
        }

        /// <summary>
        ///  计算总和分类的价位 
        /// </summary>
        /// <returns></returns>
        public string SpaceVal(string pid)
        {
            string strWhere = " classID=" + Util.GetStringToInt32(pid);
            string dateUp = ToSqlDate(Request["dataUp"]);
            if (!string.IsNullOrEmpty(dateUp))
            {
                strWhere += " and (o_AddDate>'" + dateUp + "' or Dateadd(day,Datediff(day,0, o_AddDate),0)='" + dateUp + "')";
            }
            string dateDown = ToSqlDate(Request["datadow"]);
            if (!string.IsNullOrEmpty(dateDown))
            {
                strWhere += " and (o_AddDate<'" + dateDown + "' or Dateadd(day,Datediff(day,0, o_AddDate),0)='" + dateDown + "')";
            }
            string tot = string.Empty;
            tot =SqlHelper.ExecuteScalar("select sum(o_PPrice*o_PSum) from sysmcartBody where " + strWhere).ToString();
            // SUM over no matching rows yields a database null whose text is empty, so 0.00 is
            // returned instead.
            if(string.IsNullOrEmpty(tot))
            {
                tot = "0.00";
            }
            return tot;
        }

        #region 查询

        protected void addArtBtn_Click(object sender, EventArgs e)
        {
            // Only filled filters are added, and the placeholder value 0 adds no classid. Space is
            // not carried over, so a new search returns to the quantity ranking.
            string query = string.Empty;
            if (kind.SelectedValue != "0")
            {
                query += "&classid=" + kind.SelectedValue;
            }
            if (!string.IsNullOrEmpty(createDate.Text))
            {
                query += "&dataUp=" + createDate.Text;
            }
            if (!string.IsNullOrEmpty(createDate_text.Text))
            {
                query += "&datadow=" + createDate_text.Text;
            }
            Response.Redirect("statiproclass.aspx?" + query);
        }
        #endregion
    }
}
