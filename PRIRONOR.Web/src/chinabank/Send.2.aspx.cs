/*
 * Prepares the fields for an online payment request. It reads the merchant settings, loads the
 * current user's order from MT_Cart, and computes an MD5 signature over amount, currency, order
 * number, merchant id, return URL and key. The results are left in protected fields for the page;
 * orderer details and remarks come straight from the request.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.BLL;
using PRIRONOR.Model;
using cn.com.chinabank.CBSecurity;

namespace PRIRONOR.Web.chinabank {
    public class Send : System.Web.UI.Page {
        //以下信息需修改
        protected String v_amount;  //订单金额
        protected String v_moneytype;  //币种

        protected String v_md5info;  //md5校验码

        /**
        以下信息非特殊情况不需修改
        */
        protected String v_mid;  //商户号
        protected String v_url;  //返回通知URL地址
        protected String v_oid;  //定单号
        protected string v_rcvname;//收货人
        protected string v_rcvaddr;//收货地址
        protected string v_rcvtel;//收货人电话
        protected string v_rcvpost;//收货邮编
        protected string v_rcvemail;//收货人email
        protected string v_rcvmobile;//收货人手机号
        protected string v_ordername;//订货人姓名
        protected string v_orderaddr;//订货地址
        protected string v_ordertel;//订货人电话
        protected string v_orderpost;//订货邮编
        protected string v_orderemail;//订货人邮箱
        protected string v_ordermobile;//订货人手机
        protected string remark1;//备注字段1
        protected string remark2;//备注字段2

        private void Page_Load(object sender, System.EventArgs e) {
            //商户配置信息
            string v_key = "";
            string v_mida = "";

            string sql = "SELECT Top 1 pay_ZhangHao,pay_MiYao FROM MT_PayOnLine where pay_ID=1";
            //数据查询
            SqlDataReader dr;
            try {
                using (dr = DBUtility.SqlHelper.ExecuteReader(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, null)) {
                    while (dr.Read()) {
                        // v_key takes pay_ZhangHao and v_mida takes pay_MiYao; v_mida becomes
                        // v_mid below.
                        v_key = dr["pay_ZhangHao"].ToString();
                        v_mida = dr["pay_MiYao"].ToString();
                    }
                }
            } catch { throw; }
            // Application["webUrl"] must be set or ToString throws. It is joined to
            // "chinabank/Receive.aspx" directly, so the base must end with a separator.
            string _Url = Application["webUrl"].ToString();
            v_mid = v_mida;
            v_url = _Url + "chinabank/Receive.aspx";  //返回通知URL地址 ,需使用一台在线的主机
            string key = v_key;

            // The request amount is only a fallback; a matching cart row replaces it.
            v_amount = Request["v_amount"];      //订单金额
            v_moneytype = "CNY";   //币种

            //数据查询
            try {
                // Loads the cart whose cart_ID is the integer v_oid and whose cart_UID is the id
                // from the userid cookie. With no match, the fields keep their earlier values, and
                // exceptions are ignored.
                using (dr = DBUtility.SqlHelper.ExecuteReader(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_Cart where cart_ID='" + PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["v_oid"]) + "' and cart_UID=@uid", new SqlParameter("@uid", PRIRONOR.TemplateAction.Util.GetStringToInt32(PRIRONOR.TemplateAction.Util.GetCookie("userid"))))) {
                    while (dr.Read()) {
                        v_oid = dr["cart_OrderNo"].ToString();
                        v_amount = dr["cart_Amount"].ToString();
                        v_rcvname = dr["suser"].ToString();
                        v_rcvaddr = dr["saddr"].ToString();
                        v_rcvtel = dr["stel"].ToString();
                        v_rcvpost = dr["spost"].ToString();
                        v_rcvemail = dr["semail"].ToString();
                        v_rcvmobile = dr["stel2"].ToString();//收货人手机号
                    }
                }
            } catch { }
            // Without a cart row, an order number is built as yyyyMMdd, then v_mid, then HHmmss,
            // all from the current time.
            if (v_oid == null || v_oid.Equals(""))//通知数据没有v_oid,一般不可能
            {
                DateTime d = DateTime.Now;
                string year = d.ToString("yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
                string time = d.ToString("HHmmss", DateTimeFormatInfo.InvariantInfo);//time
                v_oid = year + v_mid + time;
            }

            // The signature input joins amount, currency, order number, merchant id, return URL
            // and key in exactly this order with no separators; any change to order or value
            // changes the MD5.
            string ret = v_amount + v_moneytype + v_oid + v_mid + v_url + key;  //拼凑加密串
            v_md5info = cn.com.chinabank.CBSecurity.MD5Util.getMD5(ret);

            // These ordering fields are copied unchanged from the request and are not part of the
            // signature.
            v_ordername = Request["v_ordername"];  //订货人姓名
            v_orderaddr = Request["v_orderaddr"];  //订货地址
            v_ordertel = Request["v_ordertel"];  //订货人电话
            v_orderpost = Request["v_orderpost"];    //订货邮编
            v_orderemail = Request["v_orderemail"];  //订货人邮箱
            v_ordermobile = Request["v_ordermobile"];//订货人手机
            remark1 = Request["remark1"];//备注字段1
            remark2 = Request["remark2"];//备注字段2
        }
    }
}
