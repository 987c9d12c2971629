/*
 * Simpler admin order list over MT_Cart, 15 rows per page, with only a pay filter. On the first
 * request it binds the list and then runs a ship, payment or delete action taken from query
 * values, redirecting back afterwards. Here strWhere starts empty, so the pay clause has no
 * leading "and", and the pager gets an empty filter when pay is absent. GetMoney adds a fixed
 * surcharge to the displayed amount under a threshold.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.Order
{
    public class Order_Manage : PageBase
    {
        protected HtmlForm form1;
        protected Repeater orderlist;

        public string strWhere = "";
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A non-numeric page value falls back to page 1.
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
            if (!this.Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["pay"])) { 
                try
                {
                    // int.Parse throws on a non-numeric pay value; the catch leaves strWhere
                    // empty, so the list is unfiltered.
                    strWhere = "  cart_IsPay=" + int.Parse(Request["pay"]);
                    
                }
                catch { 
                    
                }
                }
                // Bound before the actions, which redirect, so changes show on the next request. A
                // pay action request also filters this list by its own pay value.
                BindData(strWhere);
                //发货
                if (!string.IsNullOrEmpty(Request["fa"]) && !string.IsNullOrEmpty(Request["oid"]) && Request["action"] == "fa")
                {
                    // No try here, so a non-numeric fa or oid throws out of Page_Load.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Cart set isfa=" + int.Parse(Request["fa"]) + " where cart_ID=" + int.Parse(Request["oid"]), null);

                    Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "Order_Manage.aspx");

                }
                //已付款
                if (!string.IsNullOrEmpty(Request["pay"]) && !string.IsNullOrEmpty(Request["oid"]) && Request["action"] == "pay")
                {
                    try
                    {
                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Cart set cart_IsPay=" + int.Parse(Request["pay"]) + " where cart_ID=" + int.Parse(Request["oid"]), null);

                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch
                    {

                    }


                }
                //删除
                if (!string.IsNullOrEmpty(Request["cartid"]) && Request["action"] == "del")
                {
                    try
                    {
                        // Cart row first, then its line items. If the second delete fails, the
                        // catch swallows the error and the cart is already gone.
                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from  MT_Cart   where cart_ID=" + int.Parse(Request["cartid"]), null);
                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from  MT_Order   where o_CartID=" + int.Parse(Request["cartid"]), null);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

                    }
                    catch
                    { 
                        
                    }

                }
            }
        }
        /// <summary>
        /// Amounts below 500 get "+20" appended, with the plus in black, unless sendType is "1".
        /// Examples: ("320","2") gives "320&lt;font color='black'&gt;+&lt;/font&gt;20", while
        /// ("500","2") and ("320","1") come back unchanged. A non-numeric amount is returned as is.
        /// </summary>
        public string GetMoney(string _money,string sendType)
        {
            string mon = _money;
            try
            {
                decimal de = new decimal(0);
                de = Convert.ToDecimal(_money);
                if (de<new decimal(500) && sendType!="1")
                {
                    mon += "<font color='black'>+</font>20";
                }
                 
            }
            catch { }
            return mon;
        }
        /// <summary>
        /// Has no try, so a pager failure propagates to Page_Load. The pager text is set even when
        /// there is only one page.
        /// </summary>
        public void BindData(string Where)
        {
            Pager pager=new Pager();
            orderlist.DataSource = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Cart", "*", "cart_ID", 15, pageIndexNow, 1, Where);
            orderlist.DataBind();
            ShowPageText = pager.PageText("Order_Manage.aspx?pay=" + Request["pay"]);
        }
        /// <summary>
        /// 显示订单用户昵称
        /// </summary>
        /// <param name="_uid"></param>
        /// <returns></returns>
        public string ShowUserName(string _uid)
        {
            string str=""; 
            try{
              // Returns u_Name, or "" when uid is non-numeric or the lookup fails.
              str= (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  top 1 u_Name from MT_User where u_ID=" + int.Parse(_uid), null);
            }
            catch{}
            return str;
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetPayWayName(string id)
        {
            string s = "";
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    s = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  pay_Name  from MT_PayOnLine where pay_ID=" + int.Parse(id), null);

                }
                catch
                {
                }
            }
            return s;
        }
        public string GetDeliveryName(string id)
        {
            string s = "";
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    s = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  dname  from MT_Delivery where id=" + int.Parse(id), null);

                }
                catch
                {

                }
            }
            return s;
        } 
    }
}
