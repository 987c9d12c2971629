/*
 * Handles the payment gateway's return call for an order. Page_Load loads the gateway settings row
 * from MT_PayOnLine, rebuilds the signed text from the posted order number, status, amount and
 * currency plus the key, and checks it against v_md5str with MD5Util.verifyMD5. With a valid
 * signature and status 20, the matching cart is marked paid and "success" is written; status 30
 * writes "fail".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using cn.com.chinabank.CBSecurity;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web._99bill
{
    public partial class receive : System.Web.UI.Page
    {
        //商户订单号
        protected string v_oid;
        //支付结果
        protected string v_pstatus;
        //支付结果说明
        protected string v_pstring;
        //支付方式
        protected string v_pmode;
        //MD5校验值
        protected string v_md5info;
        //支付金额
        protected string v_amount;
        //支付币种
        protected string v_moneytype;
        //备注
        protected string remark1;
        //备注
        protected string remark2;
        //md5字符串组合
        protected string v_md5str;

        //是否通知成功
        protected string status_msg;
        protected string falg;
        /// <summary>
        /// Holds the last update statement run; stays empty unless a payment is confirmed.
        /// </summary>
        public string sql = "";

        protected string userid;
        private void Page_Load(object sender, System.EventArgs e)
        {
            string _pname = string.Empty;
            string _account = string.Empty;
            string paySql = "SELECT * FROM MT_PayOnLine where pay_Name='网银在线'";
            try
            {

                // If several rows match, the last row's values win. A query failure writes an
                // error message, but processing continues with empty key values.
                using (SqlDataReader rdr = SqlHelper.ExecuteReader(paySql))
                {
                    while (rdr.Read())
                    {
                        _pname = rdr["pay_MiYao"].ToString();
                        _account = rdr["pay_ZhangHao"].ToString();
                    }
                }
            }
            catch (Exception)
            {
                Response.Write("查询网银信息时出错！");
            }
            //MD5签名密钥
            string prekey = _account;
            //接收以下返回参数进行校验md5签名,校验通过则按照支付结果说明做相应处理
            v_oid = Request["v_oid"];
            v_pstatus = Request["v_pstatus"];
            v_pstring = Request["v_pstring"];
            v_pmode = Request["v_pmode"];
            v_md5str = Request["v_md5str"];
            v_amount = Request["v_amount"];
            v_moneytype = Request["v_moneytype"];
            remark1 = Request["remark1"];
            remark2 = Request["remark2"];

            // Order matters: order number, status, amount, currency, then the key, joined with no
            // separators.
            String text = v_oid + v_pstatus + v_amount + v_moneytype + prekey;
            bool flag = MD5Util.verifyMD5(text, v_md5str);

            if (flag)
            {
                status_msg = "ok";
                // Status "20" marks the carts paid by order number, with single quotes doubled
                // inside the literal. "30" only writes "fail", and any other status writes
                // nothing.
                if (v_pstatus.Equals("20"))
                {

                    sql = "update MT_Cart set cart_IsPay=1 where cart_OrderNo='" + (v_oid ?? string.Empty).Replace("'", "''") + "'";
                    SqlHelper.ExecuteNonQuery(sql);
                    Response.Write("success");
                }
                else if (v_pstatus.Equals("30"))
                {
                    Response.Write("fail");
                }
            }
            else
            {
                // A signature mismatch leaves the database untouched and writes nothing to the
                // response.
                status_msg = "error";
            }
        }
    }
}
