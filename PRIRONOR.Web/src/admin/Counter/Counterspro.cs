/*
 * Admin statistics page that shows, for each user grade, a member count, a cart count and a cart
 * amount total. BindData lists the MT_grade rows, 20 at a time, paged in memory. getuser, getgrid
 * and getgrprice each take a grade id and run one scalar query. Optional lower and upper bounds
 * come from the dataUp and datadow query values. The button turns the two date boxes into those
 * query values and reloads the page.
 */
using System;
using System.Data;
using System.Web;
using System.Globalization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.Model;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using System.Security.Cryptography;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.Counter
{
    /// <summary>
    /// 订单统计
    /// </summary>
    public class Counterspro : PageBase
    {
        protected HtmlForm form1;
        protected TextBox createDate;
        protected TextBox createDate_text;
        protected Button addArtBtn;
        protected Repeater articles;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }

        }
        public void BindData()
        {
            if (!string.IsNullOrEmpty(Request["dataUp"]))
            {
                this.createDate.Text = Request["dataUp"];
            }
            if (!string.IsNullOrEmpty(Request["datadow"]))
            {
                this.createDate_text.Text = Request["datadow"];
            }
            // This pager is used only for GetPagedTable below. The whole grade table is loaded and
            // then sliced to the requested page.
            PRIRONOR.DBUtility.Pager pager = new PRIRONOR.DBUtility.Pager("", 20, Request["page"]);
            DataTable dt = new DataTable();
            dt = SqlHelper.ExecuteDataTable("select id,gradeName from MT_grade order by id desc");

            this.articles.DataSource = pager.GetPagedTable(dt, Util.GetStringToInt32(Request["page"]), 20);
            this.articles.DataBind();
        }
        /// <summary>
        /// Returns the parsed date in a fixed invariant "yyyy-MM-ddTHH:mm:ss" form, or an empty
        /// string when the value is empty or unparsable. Only this form is inserted into the SQL,
        /// and an empty result drops that bound.
        /// </summary>
        private static string GetSafeDate(string value)
        {
            DateTime date;
            if (!string.IsNullOrEmpty(value) && DateTime.TryParse(value, out date))
            {
                return date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }
        public string getuser(string gid)
        {
            // Only users with u_Flag=1 are counted here. The cart queries below do not apply that
            // condition.
            string where = " u_Flag=1 and u_grade="+Util.GetStringToInt32(gid);
            string dataUp = GetSafeDate(Request["dataUp"]);
            string datadow = GetSafeDate(Request["datadow"]);
            if (!string.IsNullOrEmpty(dataUp))
            {
                where += " and (u_AddDate>'" + dataUp + "' or Dateadd(day,Datediff(day,0, u_AddDate),0)='" + dataUp + "')";
            }
            if (!string.IsNullOrEmpty(datadow))
            {
                where += " and (u_AddDate<'" + datadow + "' or Dateadd(day,Datediff(day,0, u_AddDate),0)='" + datadow + "')";
            }
            string ss = string.Empty;
            ss = SqlHelper.ExecuteScalar("select count(u_ID) from MT_User where " + where).ToString();
            return ss;
        }
        public string getgrid(string gid)
        {
            // The parenthesis opened in this subquery is closed after the optional date bounds.
            // The date bounds filter by user join date, not by cart date.
            string where = " cart_UID in(select u_ID from MT_User where u_grade=" + Util.GetStringToInt32(gid);
            string dataUp = GetSafeDate(Request["dataUp"]);
            string datadow = GetSafeDate(Request["datadow"]);
            if (!string.IsNullOrEmpty(dataUp))
            {
                where += " and (u_AddDate>'" + dataUp + "' or Dateadd(day,Datediff(day,0, u_AddDate),0)='" + dataUp + "')";
            }
            if (!string.IsNullOrEmpty(datadow))
            {
                where += " and (u_AddDate<'" + datadow + "' or Dateadd(day,Datediff(day,0, u_AddDate),0)='" + datadow + "')";
            }
            where += ")";
            string ss ="0";
            ss= SqlHelper.ExecuteScalar("select count(cart_ID) from MT_Cart where " + where).ToString();
            // COUNT always returns a number, so this fallback only matters if the scalar's text
            // comes back empty.
            if (string.IsNullOrEmpty(ss))
            {
                ss = "0.00";
            }
            return ss;
        }
        public string getgrprice(string gid)
        {
            string where = " cart_UID in(select u_ID from MT_User where u_grade=" + Util.GetStringToInt32(gid);
            string dataUp = GetSafeDate(Request["dataUp"]);
            string datadow = GetSafeDate(Request["datadow"]);
            if (!string.IsNullOrEmpty(dataUp))
            {
                where += " and (u_AddDate>'" + dataUp + "' or Dateadd(day,Datediff(day,0, u_AddDate),0)='" + dataUp + "')";
            }
            if (!string.IsNullOrEmpty(datadow))
            {
                where += " and (u_AddDate<'" + datadow + "' or Dateadd(day,Datediff(day,0, u_AddDate),0)='" + datadow + "')";
            }
            where += ")";

            string ss = string.Empty;
            // SUM over no rows returns NULL, which ExecuteScalar gives as DBNull. Its ToString is
            // empty, so the fallback below shows "0.00".
            ss = SqlHelper.ExecuteScalar("select sum(cart_Amount) from MT_Cart where " + where).ToString();
            if (string.IsNullOrEmpty(ss))
            {
                ss = "0.00";
            }
            return ss;
        }
        protected void addArtBtn_Click(object sender, EventArgs e)
        {
            string Urlstr = string.Empty;
                      

            if (!string.IsNullOrEmpty(createDate.Text))
            {
                // The box text goes into the URL unencoded. If only the upper box is filled, the
                // query starts with "&datadow=", which still parses.
                Urlstr += "dataUp=" + createDate.Text;
            }
            if (!string.IsNullOrEmpty(createDate_text.Text))
            {
                Urlstr += "&datadow=" + createDate_text.Text;
            }
            Response.Redirect("Counterspro.aspx?" + Urlstr);
        }
    }
}
