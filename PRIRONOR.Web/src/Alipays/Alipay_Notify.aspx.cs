/*
 * Confirms a payment notice posted by the payment service and, when it checks out, mails the buyer
 * a receipt. Page_Load reads the partner ID and pay_ZhangHao from the MT_PayOnLine row with pay_ID
 * 3, then asks the service over HTTP through Get_Http whether the posted notify_id is known. It
 * rebuilds the signed string by sorting the form keys with BubbleSort, dropping empty values and
 * sign/sign_type, appending pay_ZhangHao and hashing the result with GetMD5. Only when that hash
 * equals the posted sign and the query answered exactly "true" does it look up the buyer and mail
 * settings, send the receipt and write "success"; otherwise it writes "fail".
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
using System.Security.Cryptography;
using System.Text;
using PRIRONOR.DBUtility;
using System.Net;
using System.IO;
namespace PRIRONOR.Web.Alipays
{
    public partial class Alipay_Notify : System.Web.UI.Page
    {
          /// <summary>
        /// MD5加密字符串
        /// </summary>
        /// <param name="s">需要加密的字符串</param>
        /// <returns></returns>
        public static string GetMD5(string s)
        {
          System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] t = md5.ComputeHash(System.Text.Encoding.GetEncoding("utf-8").GetBytes(s));//进行加密
            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < t.Length; i++)
            {
                // The "x" format gives a single digit for bytes below 16, so the padding keeps two
                // digits per byte: 0x0A gives "a", which becomes "0a". The result is always 32
                // lowercase hex characters, which is what gets compared with the posted sign.
                sb.Append(t[i].ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 冒泡排序算法 
        /// </summary>
        /// <param name="R">字符串数组</param>
        /// <returns>已排序的字符串数组</returns>
        public static string[] BubbleSort(string[] R)
        {
            // Sorts the array in place and returns the same array, using ordinal character-code
            // order, so uppercase letters sort before lowercase ones. Each pass walks from the end
            // down to i and moves the smallest remaining key to position i. For {"b","a","c"},
            // pass 0 swaps a and b, giving {"a","b","c"}; pass 1 makes no swap, so the loop stops
            // early.
            int i, j;
            string temp;
            bool exchange;
            for (i = 0; i < R.Length; i++) //最多做R.Length-1趟排序 
            {
                exchange = false; //本趟排序开始前，交换标志应为假

                for (j = R.Length - 2; j >= i; j--)
                {
                    if (string.CompareOrdinal(R[j + 1], R[j]) < 0)//交换条件
                    {
                        temp = R[j + 1];
                        R[j + 1] = R[j];
                        R[j] = temp;

                        exchange = true; //发生了交换，故将交换标志置为真 
                    }
                }
                if (!exchange) //本趟排序未发生交换，提前终止算法 
                {
                    break;
                }

            }
            return R;
        }

        /// <summary>
        /// 访问Https代码模块
        /// </summary>
        /// <param name="a_strUrl">链接地址</param>
        /// <param name="timeout">超时时间</param>
        /// <returns></returns>
        public string Get_Http(string a_strUrl, int timeout)
        {
            string strResult;
            try
            {
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(a_strUrl);
                myReq.Timeout = timeout;
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                Stream myStream = HttpWResp.GetResponseStream();
                // ReadLine drops line breaks, so a body of "true" followed by a newline comes back
                // as exactly "true", which Page_Load needs for its check.
                StreamReader sr = new StreamReader(myStream, Encoding.Default);
                StringBuilder strBuilder = new StringBuilder();
                while (-1 != sr.Peek())
                {
                    strBuilder.Append(sr.ReadLine());
                }

                strResult = strBuilder.ToString();
                HttpWResp.Close();
            }
            catch (Exception exp)
            {
                // Any failure, including a timeout, returns this prefixed message instead of
                // throwing, and that text can never equal "true", so the notice is then answered
                // "fail".
                strResult = "错误：" + exp.Message;
            }

            return strResult;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            string partner = "http://notify.alipay.com/trade/notify_query.do?";

            string prentID = "";
            string pay_ZhangHao = "";


            SqlDataReader mtRd;
            try
            {
                // If this lookup throws, the empty catch leaves prentID and pay_ZhangHao empty and
                // the page goes on with them; with several rows, the last row read wins.
                mtRd = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_PayOnLine where pay_ID=3");
                while (mtRd.Read())
                {
                    prentID = mtRd["pay_PrentID"].ToString();
                    pay_ZhangHao = mtRd["pay_ZhangHao"].ToString();
                }
                mtRd.Close();
            }
            catch
            { }

            // The partner ID and the notify_id taken from the posted form are added to the query
            // URL; the timeout on the next line is in milliseconds, so 120000 is two minutes.
            partner += "&partner=" + prentID + "&notify_id=" + Request.Form["notify_id"];
            string mysign = Get_Http(partner, 120000);
            System.Collections.Specialized.NameValueCollection coll;//这行代码取得全部的从form提交过来的变量
            coll = Request.Form;

            String[] requestarr = coll.AllKeys;
            // AllKeys is sorted in place, so Sortedstr and requestarr are the same array.
            String[] Sortedstr = BubbleSort(requestarr);

            //构造待md5摘要字符串 
            String prestr = "";

            for (int i = 0; i < Sortedstr.Length; i++)
            {
                // Keys with empty values, the sign itself and sign_type are left out of the string
                // being hashed. For a form of a=1, sign=S, z=2, the sorted keys are a, sign, z,
                // and the loop builds "a=1&z=2".
                if (Request.Form[Sortedstr[i]] != "" && Sortedstr[i] != "sign" && Sortedstr[i] != "sign_type")
                {
                    if (i == Sortedstr.Length - 1)
                    {
                        prestr = prestr + Sortedstr[i] + "=" + Request.Form[Sortedstr[i]];
                    }
                    else
                    {
                        prestr = prestr + Sortedstr[i] + "=" + Request.Form[Sortedstr[i]] + "&";
                    }
                }
            }
            // pay_ZhangHao is appended straight after the last pair with no separator, so the
            // example gives "a=1&z=2" followed at once by that value.
            prestr = prestr + (pay_ZhangHao);

            string mysign1 = GetMD5(prestr);

            string out_trade_no = Request["out_trade_no"];               //商户订单号
            string sign = Request.Form["sign"];

            // Both conditions are required: the recomputed hash must match the posted sign, and
            // the service must have confirmed the notify_id.
            if (mysign1 == sign && mysign=="true")
            {
                string UEmail = "";
                string copyEmail = "";
                string fajianEmail = "";
                string fajianPwd = "";
                try
                {
                    // A missing out_trade_no is passed as DBNull, so the subquery matches no cart
                    // and UEmail stays empty, which later skips the mail.
                    SqlParameter[] orderSpar ={
                                      new SqlParameter("@out_trade_no", (object)out_trade_no ?? DBNull.Value)};
                    SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select u_Email from MT_User where u_ID=(select cart_UID from MT_Cart where cart_OrderNo=@out_trade_no)", orderSpar);
                    while (reader.Read())
                    {
                        UEmail = reader[0].ToString();
                    }
                    reader.Close();
                }
                catch
                { }


                try
                {
                    SqlDataReader mRd = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  top 1 emailsmtp,emailpwd,webAdminEmail  from MT_Config");
                    while (mRd.Read())
                    {
                        // In the select list, column 2 is webAdminEmail, column 0 is emailsmtp and
                        // column 1 is emailpwd, so the indexes must stay in step with that order.
                        copyEmail = mRd[2].ToString();
                        fajianEmail = mRd[0].ToString();
                        fajianPwd = mRd[1].ToString();
                    }
                    mRd.Close();
                }
                catch
                { }


                // The mail goes out only when all four values were found; otherwise the notice is
                // still answered "success" without a receipt.
                if (!string.IsNullOrEmpty(UEmail) && !string.IsNullOrEmpty(copyEmail) && !string.IsNullOrEmpty(fajianEmail) && !string.IsNullOrEmpty(fajianPwd))
                {
                    //发送邮件的服务器账号
                    string fajianEmail1 = "";
                    try
                    {
                        int mStart = copyEmail.IndexOf("@");
                        // Takes the text before the first "@" of copyEmail. If there is no "@",
                        // IndexOf returns -1, Substring throws, and fajianEmail1 stays empty.
                        fajianEmail1 = copyEmail.Substring(0, mStart);
                    }
                    catch
                    { }

                    string emailTitle = "恭喜您！使用支付宝购物在线支付成功！";
                    // The body is filled from the webName, webUrl and companyName application
                    // values, the order number and the current server time.
                    string emailBody = "<style type='text/css'>td{font-size:14px}</style><table border='0' cellpadding='2' cellspacing='2' align='cener' width='98%' style='border:solid 1px #D4DEE6'><tr><td height='30'><font style='font-size:16px'>支付宝在线支付成功通知</font></td></tr><tr><td height='40' align='left' style='padding-left:40px'>您好！您在<font color='red'>" + System.Web.HttpContext.Current.Application["webName"].ToString() + "</font>的购物订单：<font color='red'>" + out_trade_no + "</font>在线支付成功！谢谢您在" + System.Web.HttpContext.Current.Application["webName"].ToString() + "购物！</td></tr><tr><td height='25'>您可以登录<a href='" + System.Web.HttpContext.Current.Application["webUrl"].ToString() + "' target='_blank'>" + System.Web.HttpContext.Current.Application["webName"].ToString() + "</a>继续购物，享受我们的优惠......,或进行订单查询,或进入会员管理中心进行订单管理查询。</td></tr><tr><td height='40'></td></tr><tr><td height='30'  style='padding-right:40px' align='right'>" + System.Web.HttpContext.Current.Application["companyName"].ToString() + "</td></tr><tr><td height='30'  style='padding-right:40px' align='right'>" + System.DateTime.Now.ToString() + "</td></tr></table> ";
                    PRIRONOR.Common.SendEmail.Send(copyEmail, fajianEmail1, fajianPwd, fajianEmail, UEmail, emailTitle, emailBody);
                }
                
                // "success" is written whenever both checks passed, whether or not the receipt was
                // sent.
                Response.Write("success");

            }
            else
            {
                Response.Write("fail");
            }

        }
    }
}
