/*
 * Order statistics page over MT_Cart. Year and month filters travel in the yer and mch query
 * values: the search button turns the drop-down choices into those values and redirects. Page_Load
 * on the following request applies them to the drop-downs, to strWhere for the paged list and to
 * posts for the paging links. It also draws a 12-month order-count chart for the selected year and
 * computes totals into public string fields that the markup reads. Public helpers look up
 * delivery, payment and user names by id.
 */
namespace PRIRONOR.Web.admin.Order
{
    using PRIRONOR.DBUtility;
    using DalvoDor.ChartExtents;
    using PRIRONOR.TemplateAction;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ordercart : PageBase
    {
        protected HtmlForm form1;
        protected DropDownList dborderyeal;
        protected DropDownList dbordermath;
        protected Button addArtBtn;
        protected dotnetCHARTING.Chart Chart1;
        protected Repeater orderlist;
        /// <summary>
        /// priceall and numberall are set by getpricecall to the amount sum and order count over
        /// all orders matching the filters.
        /// </summary>
        public string priceall = "0";
        public string numberall = "0";
        /// <summary>
        /// userall and doubs are set by getpricecall to the same sum and count, restricted to
        /// orders with isfa=2 and cart_IsPay=1.
        /// </summary>
        public string userall = string.Empty;
        public string userall1 = string.Empty;
        public string price = "0";
        public string number = "0";
        public string doub = string.Empty;
        public string doubs = string.Empty;
        public string doubs1 = string.Empty;
        public string doubs2 = string.Empty;
        /// <summary>
        /// The base condition, which every filter extends by appending ' and ...'.
        /// </summary>
        public string strWhere = " cart_ID<>0";
        /// <summary>
        /// Query suffix such as '&amp;yer=&lt;year&gt;&amp;mch=3', appended to 'ordercart.aspx?'
        /// for the paging links.
        /// </summary>
        public string posts = "";
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        public string seach = "";

        /// <summary>
        /// A month value of "0" means no month filter. The result starts with '&amp;', so the
        /// redirect looks like 'ordercart.aspx?&amp;yer=&lt;year&gt;&amp;mch=3'.
        /// </summary>
        protected void addArtBtn_Click(object sender, EventArgs e)
        {
            string str = string.Empty;
            if (!string.IsNullOrEmpty(this.dborderyeal.SelectedValue))
            {
                str = str + "&yer=" + this.dborderyeal.SelectedValue;
            }
            if (this.dbordermath.SelectedValue != "0")
            {
                str = str + "&mch=" + this.dbordermath.SelectedValue;
            }
            base.Response.Redirect("ordercart.aspx?" + str);
        }

        /// <summary>
        /// Gets one page of MT_Cart rows keyed on cart_ID, 6 per page, at pageIndexNow. Paging text
        /// is kept only when there is more than one page, and an empty result shows a no-orders
        /// message instead. Exceptions are swallowed, leaving the repeater unbound.
        /// </summary>
        public void BindData(string Where)
        {
            try
            {
                Pager pager = new Pager();
                DataSet ds = new DataSet();
                ds = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Cart", "*", "cart_ID", 6, this.pageIndexNow, 1, Where);
                this.orderlist.DataSource = ds;
                this.orderlist.DataBind();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ShowPageText = pager.PageText("ordercart.aspx?" + this.posts);
                    if (!(pager.PageCount > 1))
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                {
                    ShowPageText = "暂时没有订单信息";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the phyname for a delivery id. A null or empty id, a query error or a failed
        /// cast all give an empty string.
        /// </summary>
        public string GetDeliveryName(string id)
        {
            string str = "";
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    str = (string)SqlHelper.ExecuteScalar("select  phyname from MT_phydion where id=" + Util.GetStringToInt32(id));
                }
                catch
                {
                }
            }
            return str;
        }

        /// <summary>
        /// Draws a chart for one year into Chart1, with the image file named userreginfo under
        /// /temp/. A year of 0 yields twelve zero values, because GetUserCount skips the query for
        /// non-positive years.
        /// </summary>
        private void GetUserRegData(int year)
        {
            Charting charting = new Charting();
            charting.Title = year.ToString() + "年各月订单量";
            charting.XTitle = "月份";
            charting.YTitle = "订单量";
            charting.PicHeight = 300;
            charting.PicWidth = 700;
            charting.SeriesName = "合计";
            charting.ImageDirectory = "/temp/";
            charting.FileName = "userreginfo";
            charting.Type = (dotnetCHARTING.SeriesType)3;
            charting.Use3D = false;
            charting.DataSource = this.GetDataSource(year);
            charting.CreateStatisticPic(this.Chart1);
        }

        /// <summary>
        /// Fills the year drop-down with each distinct order year, using the same text and value.
        /// Page_Load calls this before applying yer, so that the selection can match an item.
        /// </summary>
        public void getDBlist()
        {
            DataTable dataTable = SqlHelper.ExecuteDataTable("select year(cart_AddDate) from MT_Cart group by year(cart_AddDate)");
            this.dborderyeal.Items.Clear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                this.dborderyeal.Items.Add(new ListItem(dataTable.Rows[i][0].ToString(), dataTable.Rows[i][0].ToString()));
            }
        }

        public string GetMoney(string _money, string sendType)
        {
            string str = _money;
            try
            {
                decimal num = new decimal(0);
                num = Convert.ToDecimal(_money);
            }
            catch
            {
            }
            return str;
        }

        public string GetPayWayName(string id)
        {
            string str = "";
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    str = (string)SqlHelper.ExecuteScalar("select  pay_Name  from MT_PayOnLine where pay_ID=" + Util.GetStringToInt32(id));
                }
                catch
                {
                }
            }
            return str;
        }

        /// <summary>
        /// Builds one series of twelve elements, named "1" to "12", each holding that month's order
        /// count. Each chart therefore costs twelve scalar queries.
        /// </summary>
        private dotnetCHARTING.SeriesCollection GetDataSource(int year)
        {
            dotnetCHARTING.SeriesCollection seriess = new dotnetCHARTING.SeriesCollection();
            dotnetCHARTING.Series series = new dotnetCHARTING.Series();
            series.Name = year.ToString() + "订单合计";
            dotnetCHARTING.Element element = null;
            for (int i = 1; i <= 12; i++)
            {
                element = new dotnetCHARTING.Element();
                element.Name = i.ToString();
                element.YValue = this.GetUserCount(year, i);
                element.YValueStart = 10.0;
                series.Elements.Add(element);
            }
            seriess.Add(series);
            return seriess;
        }

        public int GetUserCount(int year, int month)
        {
            // A year or month of zero or less returns 0 without running a query.
            if ((year > 0) && (month > 0))
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar("select count(cart_ID) as total from MT_Cart where year(cart_AddDate)=" + year + " and month(cart_AddDate)=" + month));
            }
            return 0;
        }

        /// <summary>
        /// Rebuilds the same yer and mch conditions from the query string and runs two aggregate
        /// queries: one over all orders, and one over orders with isfa=2 and cart_IsPay=1. SUM over
        /// no rows is NULL, and its ToString is empty, so "0" is stored instead; COUNT always
        /// returns a number.
        /// </summary>
        public void getpricecall()
        {
            string str = string.Empty;
            if (!string.IsNullOrEmpty(base.Request["yer"]))
            {
                str = str + " and year(cart_AddDate)=" + Util.GetStringToInt32(base.Request["yer"]);
            }
            if (!string.IsNullOrEmpty(base.Request["mch"]))
            {
                str = str + " and month(cart_AddDate)=" + Util.GetStringToInt32(base.Request["mch"]);
            }
            SqlDataReader reader = SqlHelper.ExecuteReader("select sum(cart_Amount) as pricall, count(cart_ID) as nums from MT_Cart where cart_ID<>0 " + str);
            try
            {
                while (reader.Read())
                {
                    if (!string.IsNullOrEmpty(reader[0].ToString()))
                    {
                        this.priceall = reader[0].ToString();
                    }
                    else
                    {
                        this.priceall = "0";
                    }
                    this.numberall = reader[1].ToString();
                }
            }
            finally
            {
                // The first reader is disposed before the variable is reused for the second query.
                if (reader != null)
                {
                    ((IDisposable)reader).Dispose();
                }
            }
            reader = SqlHelper.ExecuteReader("select sum(cart_Amount) as pricall, count(cart_ID) as nums from MT_Cart where isfa=2 and cart_IsPay=1 " + str);
            try
            {
                while (reader.Read())
                {
                    if (!string.IsNullOrEmpty(reader[0].ToString()))
                    {
                        this.userall = reader[0].ToString();
                    }
                    else
                    {
                        this.userall = "0";
                    }
                    this.doubs = reader[1].ToString();
                }
            }
            finally
            {
                if (reader != null)
                {
                    ((IDisposable)reader).Dispose();
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page text that does not convert falls back to page 1, and so does a missing page
            // value.
            if (base.Request.QueryString["page"] != null)
            {
                try
                {
                    this.pageIndexNow = Convert.ToInt32(base.Request.QueryString["page"]);
                }
                catch
                {
                    this.pageIndexNow = 1;
                }
            }
            else
            {
                this.pageIndexNow = 1;
            }
            // Filters, totals and the list are built only on a GET; a postback from the search
            // button only redirects.
            if (!base.Page.IsPostBack)
            {
                this.getDBlist();
                if (!string.IsNullOrEmpty(base.Request["yer"]))
                {
                    try
                    {
                        // SelectedValue is set first, so a year missing from the list throws and
                        // the catch skips adding the year filter.
                        this.dborderyeal.SelectedValue = base.Request["yer"];
                        this.strWhere = this.strWhere + " and year(cart_AddDate)=" + Util.GetStringToInt32(base.Request["yer"]);
                        this.posts = this.posts + "&yer=" + base.Request["yer"];
                    }
                    catch
                    {
                    }
                }
                // Uses whatever year the drop-down holds, which is the first listed year when yer
                // was absent, so the chart and the list can cover different ranges.
                this.GetUserRegData(Util.GetStringToInt32(this.dborderyeal.SelectedValue));
                if (!string.IsNullOrEmpty(base.Request["mch"]))
                {
                    try
                    {
                        // A month not among the drop-down's items throws here, and the month
                        // filter is then left out in the same way.
                        this.dbordermath.SelectedValue = base.Request["mch"];
                        this.strWhere = this.strWhere + " and month(cart_AddDate)=" + Util.GetStringToInt32(base.Request["mch"]);
                        this.posts = this.posts + "&mch=" + base.Request["mch"];
                    }
                    catch
                    {
                    }
                }
                // The totals run before the list is bound, and both use the same yer and mch
                // filters.
                this.getpricecall();
                this.BindData(this.strWhere);
            }
        }

        /// <summary>
        /// Returns the user name for a u_ID, or an empty string when the lookup fails.
        /// </summary>
        public string ShowUserName(string _uid)
        {
            string str = "";
            try
            {
                str = (string)SqlHelper.ExecuteScalar("select top 1 u_Name from MT_User where u_ID=" + Util.GetStringToInt32(_uid));
            }
            catch
            {
            }
            return str;
        }
    }
}
