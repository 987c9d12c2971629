/*
 * Admin detail page for one cart, chosen by the cartid query value. On the first request it fills
 * the line-item list (MT_Order rows with that o_CartID), the cart's order number, the cart record
 * and the admin annotation text box. On that same first request it also handles two query-string
 * actions: changing a line item's o_IsDeal state, and deleting a line item, each followed by a
 * redirect back. Button1 writes the edited annotation back to MT_Cart. The remaining public
 * methods turn ids into display text or links for the bound rows, returning an empty string when
 * there is no input or the lookup fails.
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
using System.Data.SqlClient;

namespace PRIRONOR.Web.admin.Order
{
    public class OrderDetail :PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected Repeater productlist;
        protected Repeater info;
        protected Label msgpz;
        protected TextBox pz;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading and actions run only on the first request. On a Button1 postback nothing is
            // rebound, so the text the admin typed into pz reaches the click handler intact.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["cartid"]))
                {
                    BindData();
                    BindDataPZ();
                }
                // This action does not need cartid. int.Parse throws on a non-numeric deal or oid
                // value; the catch then shows the failure alert and returns without redirecting.
                if (Request["action"] == "deal" && !String.IsNullOrEmpty(Request["oid"]) && !string.IsNullOrEmpty(Request["deal"]))
                {
                    try
                    {
                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Order set o_IsDeal=" + int.Parse(Request["deal"]) + " where o_ID=" + int.Parse(Request["oid"]), null);

                    }
                    catch
                    {
                        PRIRONOR.Common.alert.show("订单状态更新失败！");
                        return;
                    }
                    // Goes back to the referring page when the browser sent one; otherwise it
                    // reloads this page for the same cart so the lists show the change.
                    Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path + "?cartid=" + Request["cartid"]);
                }

                if (Request["action"] == "del" && !String.IsNullOrEmpty(Request["oid"]))
                {
                    try
                    {
                        // Only the single line item is removed; the MT_Cart row and the cart's
                        // other items stay.
                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from  MT_Order where o_ID=" + int.Parse(Request["oid"]), null);

                    }
                    catch
                    {
                        PRIRONOR.Common.alert.show("订单删除失败！");
                        return;
                    }
                    Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path + "?cartid=" + Request["cartid"]);
                }
            }
        }
        /// <summary>
        /// Each of the three lookups has its own try. A failure in one, such as a non-numeric
        /// cartid or a DBNull column that fails the string cast, leaves that control as it was
        /// while the others still bind.
        /// </summary>
        public void BindData()
        {
            try
            {
                productlist.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_Order  where o_CartID=" + Int32.Parse(Request["cartid"]), null);
                productlist.DataBind();
        
            }
            catch
            {

                
            }
            try
            {
                msg.Text = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select cart_OrderNo from MT_Cart where cart_ID=" + int.Parse(Request["cartid"]), null);
            }
            catch
            {
            }

            try
            {
                info.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from  MT_Cart where cart_ID=" + int.Parse(Request["cartid"]), null);
                info.DataBind();
            }
            catch
            {
            }


        }
        public void BindDataPZ()
        {
            try
            {
                // ExecuteScalar returns the first column of the first row. A DBNull annotation
                // fails the string cast and is swallowed, so pz keeps its markup value.
                pz.Text=(string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select admindes from MT_Cart where cart_ID=" + int.Parse(Request["cartid"]), null);
            }
            catch
            { 
                
            }
            
        }

        /// <summary>
        /// Depends on cartid still being in the URL on postback, because the form posts back to the
        /// same address. A missing or non-numeric value makes int.Parse throw, and this handler
        /// does not catch it.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // The annotation text goes in as a parameter, so quotes in it need no escaping; only
            // the cart id is concatenated.
            SqlParameter con = new SqlParameter("@con", System.Data.SqlDbType.Text);
            con.Value = pz.Text;
            int result=SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Cart set admindes=@con where cart_ID=" + int.Parse(Request["cartid"]), con);
            // result is the count of rows affected; 0 means no cart had that id.
            if (result > 0)
            { 
                msgpz.Text="订单批注提交成功！";
            }
            else {
                msgpz.Text="订单批注提交失败！";
            }
            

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

        /// <summary>
        /// Reads dname from MT_Delivery; returns "" for an empty id, a non-numeric id or a failed
        /// cast.
        /// </summary>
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
        /// <summary>
        /// A non-empty id of length 4 or more that starts with "000" links to ProInfo.aspx; every
        /// other non-empty id links to ProductInfo.aspx. Examples: "000123" gives
        /// ProInfo.aspx?id=000123, and "000" (length 3) gives ProductInfo.aspx?id=000. A null or
        /// empty id returns "".
        /// </summary>
        public string GetPath(string id)
        {
            string bb = "";
            if (!string.IsNullOrEmpty(id))
            {
                if(id.Length>=4)
                {
                    if(id.Substring(0,3)=="000")
                    {
                        bb = "ProInfo.aspx?id=" + id;
                    }
                    else{
                        bb = "ProductInfo.aspx?id=" + id;
                    }
                }
                else
                {
                    bb = "ProductInfo.aspx?id=" + id;
                }
            }
            return bb;
        }
    }
}
