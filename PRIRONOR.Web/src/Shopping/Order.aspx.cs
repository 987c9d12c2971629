/*
 * Lets a logged-in user look up one of their own orders by order number. Page_Load enables the
 * search button only when both the username and userid cookies are non-empty. searchBtn_Click
 * binds at most one MT_Cart row, matched on the userid cookie and the typed number, to the orders
 * repeater. GetOrder, GetPayWayName and GetDeliveryName are public lookups that take string ids.
 * The first builds an HTML table of a cart's order lines; the other two turn payment and delivery
 * ids into names. Each returns an empty string for an empty id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using PRIRONOR.BLL;
using PRIRONOR.Model;
using PRIRONOR.DBUtility;
using PRIRONOR.Web;

namespace PRIRONOR.Web.Shopping
{
    public class Order : System.Web.UI.Page
    {
        protected PRIRONOR.Web.controls.allHead allHead1;
        protected PRIRONOR.Web.controls.Left Left1;
        protected HtmlForm form1;
        protected TextBox no;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected Button searchBtn;
        protected Label msg;
        protected Repeater orders;
        protected PRIRONOR.Web.controls.allBottom allBottom1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This check runs on every request, postbacks included, so the button state and
            // message follow the cookies each time.
            if(!string.IsNullOrEmpty(Cookie.getCookie(0,"username")) && !string.IsNullOrEmpty(Cookie.getCookie(0,"userid")))
            {
                searchBtn.Enabled=true;
                msg.Text="";
            }
            else
            {
                searchBtn.Enabled = false;
                msg.Text = "提示：请登录后进行此操作！【<a href='../User/Login.aspx'>登录</a>】<br>";
            }
            // Attributes on a control are carried across postbacks in view state, so adding the
            // handler on the first load is enough.
            if(!IsPostBack)
            {
                // In the browser, the handler removes every whitespace character from the order
                // number when the box loses focus.
                WebUtility.WebControlOnblur(no);
            }
        }

        //查询订单
        protected void searchBtn_Click(object sender, EventArgs e) 
        {
            // An empty box skips the query entirely.
            if(!string.IsNullOrEmpty(no.Text))
            {
                 SqlParameter parm = new SqlParameter("@id",SqlDbType.VarChar,25); 
                 // replaceStr deletes its listed words and symbols before the value becomes @id
                 // (up to 25 characters). For example, "A12;3" arrives as "A123".
                 parm.Value = WebUtility.replaceStr(no.Text); 
                 // The user id is read from the cookie through int.Parse, which throws on a
                 // missing or non-numeric cookie. "top 1" keeps the result to a single cart row
                 // even if an order number repeats.
                 string strSql="select top 1 * from MT_Cart where cart_UID="+int.Parse(Cookie.getCookie(0,"userid"))+""+" and cart_OrderNo=@id";
                 // A DataSet bound to a Repeater with no DataMember supplies the rows of its first
                 // table.
                 orders.DataSource=SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,strSql,parm);
                 orders.DataBind();
            }
        }


        //根据ID得到订单信息
        public string GetOrder(string _cartid)
        {
            // The builder stays empty when _cartid is empty, so the caller then gets an empty
            // string.
            StringBuilder ShowCss=new StringBuilder();
            if(!string.IsNullOrEmpty(_cartid))
            {
                try
                {
                    // int.Parse sits inside the try, so a non-numeric cart id ends in the catch
                    // and gives the failure text instead of an exception.
                    SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_Order  where o_CartID="+int.Parse(_cartid));
                    ShowCss.Append("<table border='0' cellpadding='1' bgcolor='#FBE1E6' cellspacing='1' align='center' width='100%'>");
                    ShowCss.Append("<tr align='center' bgcolor='#FBE1E6' height='20'><td>商品ID</td><td>商品名称</td><td>单价(元)</td><td>订购数量</td></tr>");
                    // Each MT_Order row of the cart adds one table row. A cart with no lines still
                    // yields a table with only the header row.
                    while (dr.Read())
                    {
                        ShowCss.Append("<tr align='center'  bgcolor='#ffffff' height='20' >"
                            + "<td>" + dr["o_PID"] + "</td>"
                            + "<td style='word-break:break-all'><a href='../Product/ProInfo.aspx?id=" + dr["o_PID"] + "' target='_blank'>" + dr["o_PName"] + "</a></td>"
                            + "<td>" + dr["o_PPrice"] + "</td>"
                            + "<td>" + dr["o_PSum"] + "</td>" 
                            + "</tr>");
                    }
                    dr.Close();
                    ShowCss.Append("</table>");
               }
                catch
                {
                    // Setting Length to 0 drops any part of the table already appended, so the
                    // caller receives only the failure message.
                    ShowCss.Length = 0;
                    ShowCss.Append("订单明细读取失败，请稍后重试！");
                }
            }
            return ShowCss.ToString();
        }


        //根据付款方式ID得到付款名称
        public string GetPayWayName(string id)
        {
            string ret = "";
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    // A non-numeric id or a query error is swallowed by the empty catch, and the
                    // method returns the empty string.
                    ret = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  pay_Name  from MT_PayOnLine where pay_ID="+int.Parse(id));
                }
                catch { }
            }
            return ret;          
        }


        //根据送货方式ID得到送货方式名称
        public string GetDeliveryName(string id)
        {
            string ret = "";
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    // Same pattern as GetPayWayName, reading dname from MT_Delivery by id.
                    ret = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  dname  from MT_Delivery where id="+int.Parse(id));
                }
                catch { }
            }
            return ret;
        }

    }
}
