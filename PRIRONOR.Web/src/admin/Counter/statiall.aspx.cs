/*
 * Builds recharge statistics for the admin counter page from MT_Cart, MT_User and systemcartuse,
 * and can limit the cart figures to a date range given by the dataUp and datadow query values. The
 * results are kept in public strings that the markup renders. The button never computes anything
 * itself: it moves the two dates into the query string and redirects, so every calculation runs in
 * getpricecall on a non-postback load. Sums and counts are kept as strings and turned into doubles
 * only for the ratios.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Counter
{
    public partial class statiall : PageBase
    {
        /// <summary>
        /// priceall and numberall cover every cart that matches the date filter; they stay "0" if
        /// the reader returns no row.
        /// </summary>
        public string priceall = "0";
        public string numberall = "0";
        public string userall = string.Empty;
        public string userall1 = string.Empty;
        /// <summary>
        /// price and number count only carts with isfa=2 and cart_IsPay=1.
        /// </summary>
        public string price = "0";
        public string number = "0";
        public string doub = string.Empty;
        public string doubs = string.Empty;
        public string doubs1 = string.Empty;
        public string doubs2 = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // On blur, both date boxes call the client-side checkDateTime function.
                createDate.Attributes.Add("onblur", "checkDateTime(this)");
                createDate_text.Attributes.Add("onblur", "checkDateTime(this)");
                getpricecall();
            }
        }

        public void getpricecall()
        {
            // Both boxes default to today and are overwritten below only when the matching query
            // value parses as a date.
            createDate_text.Text = DateTime.Now.ToShortDateString();
            createDate.Text = DateTime.Now.ToShortDateString();

            string where = string.Empty;

            #region 查询用户充值金额
            DateTime dateUp;
            if (!string.IsNullOrEmpty(Request["dataUp"]) && DateTime.TryParse(Request["dataUp"], out dateUp))
            {
                // The invariant ISO format is used so the text does not depend on the server
                // culture. A row matches when it is later than the start, or when its date with
                // the time cut off (Dateadd/Datediff) equals the start.
                string up = dateUp.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                where = where + " and (cart_AddDate>'" + up + "' or Dateadd(day,Datediff(day,0, cart_AddDate),0)='" + up + "')";
                createDate.Text = Request["dataUp"];
            }

            DateTime dateDown;
            if (!string.IsNullOrEmpty(Request["datadow"]) && DateTime.TryParse(Request["datadow"], out dateDown))
            {
                string down = dateDown.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                where = where + " and (cart_AddDate<'" + down + "' or Dateadd(day,Datediff(day,0, cart_AddDate),0)='" + down + "')";
                createDate_text.Text = Request["datadow"];
            }

            // Each filter begins with " and", so it can be appended after the always-true
            // cart_ID<>0.
            using (SqlDataReader read = SqlHelper.ExecuteReader("select sum(cart_Amount) as pricall, count(cart_ID) as nums from MT_Cart where cart_ID<>0 " + where))
            {
                while (read.Read())
                {
                    // SUM gives NULL when no rows match, which reads as an empty string, so it is
                    // shown as "0"; COUNT already gives 0.
                    if (!string.IsNullOrEmpty(read[0].ToString()))
                    {
                        priceall = read[0].ToString();
                    }
                    else
                    {
                        priceall = "0";
                    }

                    numberall = read[1].ToString();
                }
            }
            #endregion

            #region 会员总数
            userall = SqlHelper.ExecuteScalar("select count(u_ID) from MT_User").ToString();
            #endregion

            #region 使用过的会员
            // count(cart_UID) counts non-null values, not distinct users.
            userall1 = SqlHelper.ExecuteScalar("SELECT count(cart_UID) FROM systemcartuse").ToString();
            #endregion

            #region 获取用户充值的金额
            // The filter's leading space keeps "cart_IsPay=1" apart from " and".
            using (SqlDataReader read = SqlHelper.ExecuteReader("select sum(cart_Amount) as pricall, count(cart_ID) as nums from MT_Cart where isfa=2 and cart_IsPay=1" + where))
            {
                while (read.Read())
                {
                    if (!string.IsNullOrEmpty(read[0].ToString()))
                    {
                        price = read[0].ToString();
                    }
                    else
                    {
                        price = "0";
                    }

                    number = read[1].ToString();
                }
            }
            #endregion

            // doubs is the number of carts per member as a percentage; for example, 30 carts and
            // 200 members give 15.00%.
            if (userall == "0")
            {
                doubs = ("0.00") + "%";
            }
            else
            {
                doubs = (Convert.ToDouble(numberall) / Convert.ToDouble(userall) * 100).ToString("0.00") + "%";
            }

            #region 成功率
            // doub is the share of carts that are paid; for example, 12 paid out of 30 gives
            // 40.00%. Checking numberall first avoids dividing by zero.
            if (numberall == "0")
            {
                doub = ("0.00") + "%";
            }
            else
            {
               doub = (Convert.ToDouble(number) / Convert.ToDouble(numberall) * 100).ToString("0.00") + "%";
            }
            #endregion

            #region 使用比例
            if (userall == "0")
            {
                doubs1 = ("0.00") + "%";
            }
            else
            {
                // doubs1 is systemcartuse rows over members; for example, 50 of 200 gives 25.00%.
                doubs1 = (Convert.ToDouble(userall1) / Convert.ToDouble(userall) * 100).ToString("0.00") + "%";
            }
            #endregion

            if (userall == "0")
            {
                doubs2 ="0";
            }
            else
            {
                // doubs2 is the paid amount per member and has no percent sign; for example, 500
                // over 200 members gives 2.50.
                doubs2 = (Convert.ToDouble(price)/Convert.ToDouble(userall)).ToString("0.00");
            }

        }
        /// <summary>
        /// The query string starts with "&amp;" and the dates are not encoded. The redirect arrives
        /// as a fresh GET, so Page_Load runs getpricecall again with the new range.
        /// </summary>
        protected void addArtBtn_Click(object sender, EventArgs e)
        {
            string _valuse = string.Empty;

            if (!string.IsNullOrEmpty(createDate.Text))
            {
                _valuse = _valuse + "&dataUp=" + createDate.Text;
            }

            if (!string.IsNullOrEmpty(createDate_text.Text))
            {
                _valuse = _valuse + "&datadow=" + createDate_text.Text;
            }

            Response.Redirect("statiall.aspx?" + _valuse);
        }
    }
}
