/*
 * Builds the member-center home page from the userid cookie. Page_Load reads the requested page
 * number and narrows strWhere to the user's carts when the cookie holds a positive id. On first
 * load it passes strWhere to BindData, which pages MT_Cart into the respcar repeater, and then
 * fills the profile and counter fields from the database. The public fields, getnew, getno and
 * GetSureOrder return text for rendering. Exit and goout_Click both clear the same two cookies and
 * the BLL cookie, then redirect away.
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
using PRIRONOR.BLL;
using PRIRONOR.Model;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.User
{
    public class Index : PageBase
    {
        public string username = string.Empty;
        /// <summary>
        /// Shown as the real name until the profile query overwrites it, and keeps this default
        /// text when no user row is read.
        /// </summary>
        public string name = "未填";
        public string sex = string.Empty;
        public string date = string.Empty;
        /// <summary>
        /// Login count taken from u_LoginTimes as text; stays "0" when no profile row is read.
        /// </summary>
        public string Longin = "0";
        public string carlist = string.Empty;
        /// <summary>
        /// Sum of the user's carts with isfa 0 and those with isfa 1.
        /// </summary>
        public int no = 0;
        /// <summary>
        /// Number of the user's messages whose msg_BackDes is not empty.
        /// </summary>
        public int num = 0;
        /// <summary>
        /// Base filter for BindData. Page_Load appends the user condition, and because the page
        /// object and its fields are created anew for each request, the append never stacks.
        /// </summary>
        public string strWhere = " cart_ID<>0";
        /// <summary>
        /// Pager navigation HTML, or the no-orders message when the page has no rows; emptied when
        /// everything fits on one page.
        /// </summary>
        public string ShowPageText = string.Empty;
        /// <summary>
        /// 1-based page number taken from the page query value.
        /// </summary>
        public int pageIndexNow = 1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                // A non-numeric or overflowing value makes Convert.ToInt32 throw, and the catch
                // falls back to page 1; e.g. ?page=abc gives 1, ?page=3 gives 3.
                try
                {
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch { pageIndexNow = 1; }
            }
            else
            { pageIndexNow = 1; }
            // The cookie id is read and converted again at each use; only a positive result counts
            // as logged in.
            if (PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid")) > 0)
            {
                // The id is an int from GetStringToInt32, so only its digits are appended; e.g. id
                // 12 makes strWhere " cart_ID<>0 and cart_UID=12".
                strWhere += " and cart_UID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid"));
                username = PRIRONOR.TemplateAction.Util.ClearUnSafeString(PRIRONOR.TemplateAction.Util.GetCookie("username"));
            }
            // Binding and the database counters run only on the first request. On postback they
            // are skipped, so name, date and the counters keep their defaults.
            if (!IsPostBack)
            {
                BindData(strWhere);
                if (PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid")) > 0)
                {

                    using (SqlDataReader Reader = DBUtility.SqlHelper.ExecuteReader("select u_ID,u_LoginTimes,u_RName,u_LoginDate from MT_User where u_ID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid"))))
                    {
                        // If several rows matched, the last one read would win. With no row, the
                        // name, login count and date keep their defaults.
                        while (Reader.Read())
                        {

                            name = Reader[2].ToString();
                            Longin = Reader[1].ToString();
                            // Reformats the login date as year-month-day text and drops the time
                            // part.
                            date = Convert.ToDateTime(Reader[3].ToString()).ToString("yyyy-MM-dd");
                        }
                    }

                    // Carts with isfa 0 and isfa 1 are counted in two queries and summed; carts
                    // with any other isfa value are left out.
                    no = int.Parse(DBUtility.SqlHelper.ExecuteScalar("select count(cart_ID) from MT_Cart where cart_UID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid")) + " and isfa=0 ").ToString());
                    no += int.Parse(DBUtility.SqlHelper.ExecuteScalar("select count(cart_ID) from MT_Cart where cart_UID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid")) + " and isfa=1").ToString());
                    num = int.Parse(DBUtility.SqlHelper.ExecuteScalar("select count(msg_ID) from MT_Msg where uid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid")) + " and cast(msg_BackDes as nvarchar(1000))<>''").ToString());
                }
            }
            // Runs on every request, postbacks included, and after binding; only a logged-in user
            // with Exit=1 in the request is signed out.
            if (PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid")) > 0)
            {
                if (PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["Exit"]) == 1)
                {
                    // Exit ends the response with a redirect, so no later page code runs.
                    Exit();
                }
            }
        }
        /// <summary>
        /// Signs out like Exit, but sends the user to the login page and passes the current raw URL
        /// as its url value.
        /// </summary>
        protected void goout_Click(object sender, EventArgs e)
        {
            PRIRONOR.BLL.Cookie.delCookie(0);
            PRIRONOR.TemplateAction.Util.ClearCookie("userid");
            PRIRONOR.TemplateAction.Util.ClearCookie("username");
            Response.Redirect("/User/Login.html?url=" + Request.RawUrl.ToString());
        }
        public void Exit()
        {


            PRIRONOR.TemplateAction.Util.ClearCookie("userid");
            PRIRONOR.TemplateAction.Util.ClearCookie("username");
            PRIRONOR.BLL.Cookie.delCookie(0);
            Response.Redirect("/");


        }

        /// <summary>
        /// Returns list-item links for the seven most recently updated articles in channel 3, with
        /// titles cut by GetSomeString to 15. Returns an empty string when none exist.
        /// </summary>
        public string getnew()
        {
            string str = string.Empty;

            using (SqlDataReader Reader = DBUtility.SqlHelper.ExecuteReader("select top 7 articleID,title from MT_Article where channelID=3 order by updateTime desc"))
            {
                while (Reader.Read())
                {

                    str += "<li><a href='/Channel/news/newsinfo.html?arid=" + Reader[0].ToString() + "'>·" + PRIRONOR.TemplateAction.Util.GetSomeString(Reader[1].ToString(), 15) + "</a></li>";

                }
            }

            return str;

        }
        /// <summary>
        /// Same shape as getnew, for the four notices with the highest MT_ID, linked to the service
        /// info page.
        /// </summary>
        public string getno()
        {
            string str = string.Empty;
            using (SqlDataReader Reader = DBUtility.SqlHelper.ExecuteReader("select top 4 MT_ID,MT_Title from MT_Notice where  MT_ID<>0 order by MT_ID desc"))
            {
                while (Reader.Read())
                {

                    str += "<li><a href='/Channel/service/info.aspx?notice=" + Reader[0].ToString() + "'>·" + PRIRONOR.TemplateAction.Util.GetSomeString(Reader[1].ToString(), 15) + "</a></li>";

                }
            }

            return str;

        }
        /// <summary>
        /// Asks Pager for page pageIndexNow of MT_Cart, ten rows per page keyed on cart_ID and
        /// filtered by Where, then binds the result to respcar. Pager text is built only when the
        /// page has rows, and it is blanked when PageCount is at most 1, so a single page shows no
        /// navigation.
        /// </summary>
        public void BindData(string Where)
        {
            DBUtility.Pager Pager = new DBUtility.Pager();
            DataSet DataSet = new DataSet();
            DataSet = Pager.PageSelect(DBUtility.SqlHelper.ConnectionStringLocalTransaction, "MT_Cart", "*", "cart_ID", 10, pageIndexNow, 1, Where);
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                ShowPageText = Pager.PageText("Index.aspx?");
                if (Pager.PageCount <= 1)
                {
                    ShowPageText = string.Empty;
                }
            }
            else
            {
                ShowPageText = "暂时没有订单信息";
            }
            respcar.DataSource = DataSet;
            respcar.DataBind();
        }
        /// <summary>
        /// 订单状态
        /// </summary>
        public string GetSureOrder(string _isfa, string _isshou)
        {
            // Maps isfa and isshou to an order status. isfa "0" means unpaid whatever isshou
            // holds. isfa "1" with isshou "0", "1" or "2" gives awaiting shipment, awaiting
            // receipt or finished. Any other pair, or an empty isfa, returns an empty string; e.g.
            // ("1","3") gives "".
            string strIssure = string.Empty;
            if (!string.IsNullOrEmpty(_isfa) && !string.IsNullOrEmpty(_isfa))
            {
                if (_isfa == "0")
                {
                    strIssure = "未付款";
                }
                if (_isfa == "1" && _isshou == "0")
                {
                    strIssure = "等待发货";
                }
                if (_isfa == "1" && _isshou == "1")
                {
                    strIssure = "等待收货";
                }
                if (_isfa == "1" && _isshou == "2")
                {
                    strIssure = "交易结束";
                }
            }
            return strIssure;
        }

        /// <summary>
        /// Control fields that ASP.NET wires to the markup controls with matching IDs; BindData
        /// fills respcar.
        /// </summary>
        protected HtmlForm Form1;
        protected userhead head;
        protected userLift lefts;
        protected Repeater respcar;
        protected PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
