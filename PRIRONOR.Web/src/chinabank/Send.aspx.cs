/*
 * Builds the payment request fields for the current user's order. It takes merchant settings from
 * MT_PayOnLine, order and receiver details from MT_Cart, and computes an MD5 signature over
 * amount, currency, order number, merchant id, return URL and key. Orderer details and remarks are
 * taken from the request as sent.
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

namespace PRIRONOR.Web.chinabank
{
    public partial class Send : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are set only in Page_Load.
        /// </summary>
        protected string v_amount;
        protected string v_moneytype;
        protected string v_md5info;
        protected string v_mid;
        protected string v_url;

        protected string v_oid;
        protected string v_rcvname;
        protected string v_rcvaddr;
        protected string v_rcvtel;
        protected string v_rcvpost;
        protected string v_rcvemail;
        protected string v_rcvmobile;

        protected string v_ordername;
        protected string v_orderaddr;
        protected string v_ordertel;
        protected string v_orderpost;
        protected string v_orderemail;
        protected string v_ordermobile;

        protected string remark1;
        protected string remark2;

        void Page_Load(Object sender, EventArgs e)
        {


            #region  数据库读取信息
            string chinabankAccont = ""; //商户账号
            string miyao = ""; //密钥
            string sqlstr = "SELECT Top 1 pay_ZhangHao,pay_MiYao FROM MT_PayOnLine where pay_ID=1";

            try
            {
                // The reader is closed explicitly after the loop; a database failure is rethrown
                // and stops the page.
                SqlDataReader Rea = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sqlstr);
                while (Rea.Read())
                {
                    chinabankAccont =Rea["pay_ZhangHao"].ToString();
                    miyao = Rea["pay_MiYao"].ToString();
                }
                Rea.Close();
            }
            catch
            {
                throw;
            }

    
            #endregion


            string local_host =Application["webUrl"].ToString();
            // v_mid comes from pay_MiYao and key from pay_ZhangHao.
            v_mid = miyao;
            v_url = local_host + "chinabank/Receive.aspx";
            string key = chinabankAccont;
            // Fallback amount, replaced when a cart row is found.
            v_amount = Request["v_amount"];
 
            v_moneytype = "CNY";

            #region 提取订单信息
            try
            {
                // int.Parse makes a missing or non-numeric v_oid throw into the empty catch. The
                // cart fields then stay null and the amount stays the request value.
                SqlDataReader Rea = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_Cart where cart_ID='" + int.Parse(Request["v_oid"]) + "' and cart_UID=@uid", new SqlParameter("@uid", PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid"))));
                while (Rea.Read())
                {
                    v_oid = Rea["cart_OrderNo"].ToString();
                    v_amount = Rea["cart_Amount"].ToString();
                    v_rcvname = Rea["suser"].ToString();
                    v_rcvaddr = Rea["saddr"].ToString();
                    v_rcvtel = Rea["stel"].ToString();
                    v_rcvpost = Rea["spost"].ToString();
                    v_rcvemail = Rea["semail"].ToString();
                    v_rcvmobile = Rea["stel2"].ToString();

                }
                Rea.Close();
            }
            catch
            {
            }
            #endregion

            // With no cart row, the order number becomes yyyyMMdd, then v_mid, then HHmmss, from
            // the current time.
            if (v_oid == null || v_oid.Equals(""))
            {
                DateTime day = DateTime.Now;
                String V_date = day.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                String V_time = day.ToString("HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                v_oid = V_date + v_mid + V_time;
            }

            // Amount, currency, order number, merchant id, return URL and key are joined in this
            // exact order with no separators before hashing.
            string plainvalue = v_amount + v_moneytype + v_oid + v_mid + v_url + key;
            v_md5info = cn.com.chinabank.CBSecurity.MD5Util.getMD5(plainvalue);

            // Orderer details and remarks are copied from the request and are not signed.
            v_ordername = Request["v_ordername"];
            v_orderaddr = Request["v_orderaddr"];
            v_ordertel = Request["v_ordertel"];
            v_orderpost = Request["v_orderpost"];
            v_orderemail = Request["v_orderemail"];
            v_ordermobile = Request["v_ordermobile"];
            remark1 = Request["remark1"];
            remark2 = Request["remark2"];


        }


    }
}
