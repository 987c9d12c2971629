/*
 * Handles the return call from the payment platform. It loads the merchant key from the
 * MT_PayOnLine row with pay_ID 2 and reads the order fields posted back. It then rebuilds the
 * signed plain string from those fields plus the key, hashes it with MD5 and compares the digest
 * with the posted mac. The status text changes to the success value only when the digests match
 * and succeed is "Y".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web._99bill
{
    public partial class receive : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            #region  数据库读取信息
            // If the query throws or finds no row, the empty catch lets the method carry on with
            // this key left empty.
            string shanghuMiYao = ""; //商户密钥
            try
            {
                SqlDataReader rea = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select pay_MiYao  from MT_PayOnLine where pay_ID=2");
                // If several rows match, the last row read supplies the key.
                while (rea.Read())
                {
                    shanghuMiYao = rea["pay_MiYao"].ToString();
                }
                rea.Close();
            }
            catch
            {
            }
            #endregion
      

            // The request indexer returns null for an absent parameter, so each ToString here
            // throws unless every listed field is present.
            String merchant_id = Request["merchant_id"].ToString();		//商户在人民币支付平台的uid号
            String orderid = Request["orderid"].ToString();					//订单编号
            String amount = Request["amount"].ToString();					//订单金额

            String date = Request["date"].ToString();						//订单日期
            String succeed = Request["succeed"].ToString();					//订单状态，Y:支付成功 N:支付失败
            String mac = Request["mac"].ToString();							//MD5签名

            String merchant_param = Request["merchant_param"].ToString();	//商户自定义参数 新增

            String couponid = Request["couponid"].ToString();				//抵用券编号 新增
            String couponvalue = Request["couponvalue"].ToString();			//抵用券面额（元） 新增

            // The field names and their order must match the string the platform signed.
            // merchant_param, couponid and couponvalue are read but are not part of the signed
            // string.
            string plain1 = "merchant_id=" + merchant_id
                + "&orderid=" + orderid
                + "&amount=" + amount
                + "&date=" + date
                + "&succeed=" + succeed
                + "&merchant_key=" + shanghuMiYao;

            // HashPasswordForStoringInConfigFile returns uppercase hex, and the comparison with
            // mac below is case-sensitive.
            string mystr = FormsAuthentication.HashPasswordForStoringInConfigFile(plain1, "MD5");
            String value_succeed = "失败";
            if (mac == mystr)
            {
                if (succeed == "Y")
                {
                    value_succeed = "成功";
                }
                else
                {
                }
            }
            else
            {
            }
        }
    }
}
