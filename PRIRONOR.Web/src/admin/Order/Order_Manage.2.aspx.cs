/*
 * Admin order list over MT_Cart, 10 rows per page, filtered and acted on entirely through
 * query-string values. Page_Load reads the page number and builds the SQL filter strWhere from
 * pay, action, datas and web, and it collects the pay and action values into posts for the pager
 * links. It then binds the list and runs any ship, payment or delete action, redirecting back
 * afterwards. The search button and the dropdown do no filtering themselves: they redirect to
 * Order_Manage.aspx with query values, so every filter takes effect in Page_Load. delBtn deletes
 * the carts whose ids are in the hidden valuelist field, together with their MT_Order rows.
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
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;
namespace PRIRONOR.Web.admin.Order
{
    public class Order_Manage : PageBase
    {
        protected HtmlForm form1;
        protected TextBox txtsch;
        protected DropDownList Dropding;
        protected TextBox createDate;
        protected Button btnseach;
        protected Repeater orderlist;
        protected HtmlInputHidden valuelist;
        protected Button delBtn;

        /// <summary>
        /// Starting from a clause that holds for every row lets each filter append " and ..."
        /// without checking whether it is the first clause.
        /// </summary>
        public string strWhere = " cart_ID<>0";
        /// <summary>
        /// Query-string fragment added to the pager links so that changing page keeps the pay and
        /// action filters. The datas and web filters are not added to it.
        /// </summary>
        public string posts = "";
        public int pageIndexNow = 1;


        public string ShowPageText = "";
        public string seach = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            SystemLabel.GetSysInfo();
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A non-numeric page value throws in Convert.ToInt32 and falls back to page 1.
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {
                    pageIndexNow = 1;
                }
            }
            else
            {
                pageIndexNow = 1;
            }
            if (!Page.IsPostBack)
            {
                createDate.Attributes.Add("onblur", "checkDateTime(this)");

                if (!string.IsNullOrEmpty(Request["pay"]))
                {

                    try
                    {
                        // Selects dropdown entry 1 (unpaid) whenever pay is given. The action
                        // block below overwrites this choice when action is also present.
                        Dropding.SelectedValue = "1";

                        strWhere += " and cart_IsPay=" + Util.GetStringToInt32(Request["pay"]);
                        posts += "pay=" + Request["pay"];
                    }
                    catch
                    {


                    }

                }

                // Maps action to the shipping state isfa and to the matching dropdown entry.
                // Result 2 gives isfa=2 and entry "4", result 1 gives isfa=1 and entry "3", and
                // any other result gives isfa=0 and entry "2". For example, ?pay=1&action=1 yields
                // " cart_ID<>0 and cart_IsPay=1 and isfa=1" with posts "pay=1&action=1".
                if (!string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        if (Util.GetStringToInt32(Request["action"]) == 2)
                        {
                            Dropding.SelectedValue = "4";
                            strWhere += "  and isfa=2";
                        }
                        else if (Util.GetStringToInt32(Request["action"]) == 1)
                        {
                            Dropding.SelectedValue = "3";
                            strWhere += " " + "and isfa=1";
                        }
                        else
                        {
                            Dropding.SelectedValue = "2";
                            strWhere += " " + "and isfa=0";
                        }


                        posts += "&action=" + Request["action"];


                    }
                    catch
                    { }

                }


                if (!string.IsNullOrEmpty(Request["datas"]))
                {
                    createDate.Text = Util.ClearUnSafeString(Request["datas"]);

                    // DATEADD(day, DATEDIFF(day, 0, d), 0) cuts the time from cart_AddDate, so a
                    // row matches any time on the given day. Quotes in the date text are doubled.
                    strWhere += " and Dateadd(day,Datediff(day,0, cart_AddDate),0)='" + Util.ClearUnSafeString(Request["datas"]).Replace("'", "''") + "'";

                }

                if (!string.IsNullOrEmpty(Request["web"]))
                {
                    txtsch.Text = Util.ClearUnSafeString(Request["web"]);

                    // Exact match on the order number typed into the search box.
                    strWhere += " and cart_OrderNo='" + Util.ClearUnSafeString(Request["web"]).Replace("'", "''") + "'";

                }

                // The list is bound before the actions below run. Each action ends in a redirect,
                // so the changed data appears on the next request.
                BindData(strWhere);

                if (!string.IsNullOrEmpty(Request["fa"]) && !string.IsNullOrEmpty(Request["oid"]) && Request["action"] == "fa")
                {


                    SqlHelper.ExecuteNonQuery("update MT_Cart set isfa=" + Util.GetStringToInt32(Request["fa"]) + " where cart_ID=" + Util.GetStringToInt32(Request["oid"]));


                    Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

                }
                if (!string.IsNullOrEmpty(Request["pay"]) && !string.IsNullOrEmpty(Request["oid"]) && Request["action"] == "pay")
                {

                    // The payment flag may change only while the order is unshipped. The scalar is
                    // read as int?, and a missing row or a non-int value counts as 0. Example:
                    // isfa=1 shows the alert and skips the update; isfa=0 updates cart_IsPay and
                    // redirects.
                    if (((SqlHelper.ExecuteScalar("select top 1 isfa from MT_Cart where cart_ID=" + Util.GetStringToInt32(Request["oid"])) as int?) ?? 0) > 0)
                    {
                        alert.show("抱歉！已经发货,不能改变付款设置");
                    }
                    else
                    {
                        SqlHelper.ExecuteNonQuery("update MT_Cart set cart_IsPay=" + Util.GetStringToInt32(Request["pay"]) + " where cart_ID=" + Util.GetStringToInt32(Request["oid"]));

                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                }

                // Deletes the cart first and then its line items. An exception is swallowed; if
                // the second statement fails, the cart is already gone.
                if (!string.IsNullOrEmpty(Request["cartid"]) && Request["action"] == "del")
                {

                    try
                    {

                        DBUtility.SqlHelper.ExecuteNonQuery("delete from  MT_Cart   where cart_ID=" + Util.GetStringToInt32(Request["cartid"]));
                        DBUtility.SqlHelper.ExecuteNonQuery("delete from  MT_Order   where o_CartID=" + Util.GetStringToInt32(Request["cartid"]));

                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

                    }
                    catch
                    { }
                }


            }
        }

        protected void searchBtn_Click(object sender, EventArgs e)
        {
            // Keeps the current pay and action values from the request so a search stays inside
            // the chosen dropdown filter. The date is added only when the date box is filled.
            string linkstr = "Order_Manage.aspx?web=" + txtsch.Text + "&pay=" + Request["pay"] + "&action=" + Request["action"];

            if (!string.IsNullOrEmpty(createDate.Text))
            {

                linkstr += "&datas=" + Util.ClearUnSafeString(createDate.Text);

            }



            Response.Redirect(linkstr);

        }


        /// <summary>
        /// Returns _money exactly as passed; sendType does not affect the result.
        /// </summary>
        public string GetMoney(string _money, string sendType)
        {
            string AddMoney = _money;
            try
            {
                decimal Money = new decimal(0);
                Money = Convert.ToDecimal(_money);
            }
            catch { }
            return AddMoney;
        }


        /// <summary>
        /// Asks the pager for page pageIndexNow of MT_Cart, 10 rows sorted on cart_ID, limited by
        /// Where. Pager links are shown only when there is more than one page. A message replaces
        /// them when no rows come back or when loading throws.
        /// </summary>
        public void BindData(string Where)
        {
            try
            {
                DBUtility.Pager pager = new DBUtility.Pager();
                DataSet ds = new DataSet();
                ds = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Cart", "*", "cart_ID", 10, pageIndexNow, 1, Where);
                orderlist.DataSource = ds;
                orderlist.DataBind();
                if (ds.Tables[0].Rows.Count > 0)
                {

                    ShowPageText = pager.PageText("Order_Manage.aspx?" + posts);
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
                ShowPageText = "订单信息加载失败";
            }
        }

        /// <summary>
        /// Returns the user's u_Name, or "" when the lookup fails.
        /// </summary>
        public string ShowUserName(string _uid)
        {
            string uname = "";
            try
            {
                uname = (string)SqlHelper.ExecuteScalar("select top 1 u_Name from MT_User where u_ID=" + Util.GetStringToInt32(_uid));

            }
            catch
            {


            }



            return uname;
        }



        public string GetPayWayName(string id)
        {


            string paywaycontent = "";

            if (!string.IsNullOrEmpty(id))
            {
                try
                {

                    paywaycontent = (string)SqlHelper.ExecuteScalar("select  pay_Name  from MT_PayOnLine where pay_ID=" + Util.GetStringToInt32(id));



                }
                catch
                { }
            }
            return paywaycontent;

        }

        /// <summary>
        /// This list reads delivery names from MT_phydion.phyname, unlike OrderDetail, which reads
        /// MT_Delivery.dname.
        /// </summary>
        public string GetDeliveryName(string id)
        {


            string paywaycontent = "";

            if (!string.IsNullOrEmpty(id))
            {
                try
                {




                    paywaycontent = (string)SqlHelper.ExecuteScalar("select  phyname from MT_phydion where id=" + Util.GetStringToInt32(id));



                }
                catch
                { }
            }
            return paywaycontent;

        }

        /// <summary>
        /// Maps the dropdown to list URLs. 1 gives unpaid (pay=0); 2, 3 and 4 give paid orders with
        /// action 0, 1 and 2. A value of 0 or less shows all orders. Values above 4 do not
        /// redirect.
        /// </summary>
        protected void Dropding_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Util.GetStringToInt32(Dropding.SelectedValue) > 0)
            {

                if (Util.GetStringToInt32(Dropding.SelectedValue) == 1)
                {
                    Response.Redirect("Order_Manage.aspx?pay=0");
                }
                else if (Util.GetStringToInt32(Dropding.SelectedValue) == 2)
                {
                    Response.Redirect("Order_Manage.aspx?pay=1&action=0");

                }
                else if (Util.GetStringToInt32(Dropding.SelectedValue) == 3)
                {
                    Response.Redirect("Order_Manage.aspx?pay=1&action=1");

                }
                else if (Util.GetStringToInt32(Dropding.SelectedValue) == 4)
                {
                    Response.Redirect("Order_Manage.aspx?pay=1&action=2");

                }
            }
            else
            { 
            
                Response.Redirect("Order_Manage.aspx");
            }

        }


        public void delBtn_OnClick(object sender, System.EventArgs e)
        {
            try
            {

                // valuelist holds comma-separated cart ids with a trailing comma. For example,
                // "5,9," trims to "5,9" and splits into two ids, each of which deletes its cart
                // and line items. An exception stops the loop, and ids already deleted stay
                // deleted.
                string tids = valuelist.Value.TrimEnd(',');
                string[] ids = tids.Split(',');

                for (int i = 0; i < ids.Length; i++)
                {
                    string _tid = ids[i];
                    SqlHelper.ExecuteNonQuery("delete from MT_Cart where cart_ID=" + Util.GetStringToInt32(_tid));
                    SqlHelper.ExecuteNonQuery("delete from MT_Order where o_CartID=" + Util.GetStringToInt32(_tid));

                }
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

            }
            catch
            {


            }
        }
    }
}
