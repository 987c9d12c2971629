/*
 * Ranks members by the quantity or the value of their ordered goods, optionally limited to one
 * member grade, and shows 20 members per page. On the first request the grade list is filled and
 * the ranking is bound. The search button only redirects with the chosen grade, so all filtering
 * is done by InitBindData from the query string on the next load. The Repeater's rows call intsum,
 * SpaceVal and userOrder for each member id to show per-member counts, totals and grade names.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PRIRONOR.DBUtility;
using PRIRONOR.Web.Old_App_Code;

namespace PRIRONOR.Web.admin.Counter
{
    /// <summary>
    /// 后台会员订单统计类
    /// </summary>
    public class statiUserorder : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList kind;
        protected Button addArtBtn;
        protected Repeater articles;

        #region 变量

        public string price = string.Empty;
        public string texts = string.Empty;
        public string orders = string.Empty;
        public string space = string.Empty;


        public string classID = string.Empty;
        public string channelBar = string.Empty;//导航
        public int pageIndexNow = 1;
        public int j = 0;
        public string ShowPageText = string.Empty;

        public string action = string.Empty;
        public string caseName = string.Empty;//动态赋值格式类
        public DataTable ds = new DataTable();//实例化一个DataTable

        #endregion

        #region 加载列表

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindDataDropDownList();
                InitBindData();
            }
        }
        public void BindDataDropDownList()
        {
            // The list is cleared first so that rebinding does not add duplicate grades.
            kind.Items.Clear();
            using (SqlDataReader sr = SqlHelper.ExecuteReader("SELECT id, gradeName FROM MT_grade "))
            {
                // Value "0" marks "no grade chosen"; the search button leaves out the grade
                // parameter when this item is selected.
                kind.Items.Add(new ListItem("请选择会员等级", "0"));
                while (sr.Read())
                {
                    kind.Items.Add(new ListItem(sr[1].ToString(), sr[0].ToString()));
                }
            }
        }

        #endregion

        #region 获取产品
        public void InitBindData()
        {
            // Only order lines with a non-zero o_PID are counted.
            string strWhere = " where o_PID<>0";

            string url = string.Empty;

            if (!string.IsNullOrEmpty(Request["grade"]))
            {
                string strSql = string.Empty;
                using (SqlDataReader sr = SqlHelper.ExecuteReader("select u_ID from MT_User where u_grade=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["grade"])))
                {
                    while (sr.Read())
                    {
                        strSql += sr[0].ToString() + ",";
                    }
                }
                // With no members in the grade, "0" keeps the IN list valid and matches no ids;
                // otherwise ids 3 and 7 give "3,7," which is trimmed to "3,7".
                if (string.IsNullOrEmpty(strSql))
                {
                    strSql = "0";
                }
                strSql = strSql.TrimEnd(',');

                strWhere += " and o_UID in(" + strSql + ")";
                // The dropdown is set back to the requested grade only if that grade is one of its
                // items.
                if (kind.Items.FindByValue(Request["grade"]) != null) kind.SelectedValue = Request["grade"];
                url += "&grade=" + System.Web.HttpUtility.UrlEncode(Request["grade"]);
            }

            // A Space parameter switches the ranking to purchase amount; without it the ranking is
            // by order quantity, and the active link is shown in orange.
            if (!string.IsNullOrEmpty(Request["Space"]))
            {
                price = "<a href='?price=up" + url + "'>会员订单量排行</a> | <a href='?Space=up" + url + "' style='color: #FF6600'>会员购物额排行</a>";

                orders = "order by (select sum(o_PPrice*o_PSum) from sysmcartBody where o_UID=bodys.o_UID";
            }
            else
            {
                price = "<a style='color: #FF6600' href='?price=up" + url + "'>会员订单量排行</a> | <a href='?Space=up" + url + "'>会员购物额排行</a>";

                orders = "order by (select sum(o_PSum) from sysmcartBody where o_UID=bodys.o_UID";

            }
            // The orders text is left open on purpose; ") desc)" here closes its subquery and the
            // OVER clause, so each member's total is ranked highest first.
            string strSql1 = "SELECT row_number() over(" + orders + ") desc) as row_number,o_UID FROM sysmcartBody as bodys " + strWhere + " GROUP BY o_UID";

            PRIRONOR.DBUtility.Pager pager = new PRIRONOR.DBUtility.Pager("", 20, Request["page"]);
            // The whole ranking is loaded and the pager then cuts out the requested page of 20
            // rows in memory.
            ds = SqlHelper.ExecuteDataTable(strSql1);

            articles.DataSource = pager.GetPagedTable(ds, PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["page"]), 20);
            articles.DataBind();
            if (articles.Items.Count > 0)
            {
                // The page links carry the grade parameter and use the full row count for the
                // number of pages.
                ShowPageText = pager.PageHrefByDataTable("statiUserorder.aspx?" + url, ds.Rows.Count);
            }
            else
            {
                texts = "未找到相关记录"; ;
            }
        }
        #endregion


        #region
        /// <summary>
        /// Counts the member's rows in MT_Cart that have isfa=2 and cart_IsPay=1.
        /// </summary>
        public int intsum(string pid)
        {
            return PRIRONOR.TemplateAction.Util.GetStringToInt32(SqlHelper.ExecuteScalar("select count(cart_UID) from MT_Cart where cart_UID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(pid) + " and isfa=2 and cart_IsPay=1").ToString());
        }

        public string SpaceVal(string pid)
        {
            string strSql = string.Empty;
            strSql = SqlHelper.ExecuteScalar("select sum(o_PPrice*o_PSum) from sysmcartBody where o_UID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(pid)).ToString();
            // SUM over no rows returns a database null whose text is empty, so "0.00" is shown
            // instead.
            if (string.IsNullOrEmpty(strSql))
            {
                strSql = "0.00";
            }
            return strSql;
        }

        public string userOrder(string pid)
        {
            string uid = string.Empty;
            uid = SqlHelper.ExecuteScalar("select top 1 u_grade  from MT_User where u_ID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(pid)).ToString();
            // Turns the stored grade value into the text returned by weballname.getlever.
            uid = weballname.getlever(uid);
            return uid;
        }


        #endregion

        #region 搜索操作

        protected void addArtBtn_Click(object sender, EventArgs e)
        {
            string url = string.Empty;
            if (kind.SelectedValue != "0")
            {
                url += "&grade=" + kind.SelectedValue;
            }
            // The query string starts with "&", so grade 2 gives "statiUserorder.aspx?&grade=2",
            // and no grade gives the bare page.
            Response.Redirect("statiUserorder.aspx?" + url);
        }
        #endregion
    }
}
