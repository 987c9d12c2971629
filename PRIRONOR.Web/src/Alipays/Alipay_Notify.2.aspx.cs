/*
 * Checks a payment notice posted by the payment service and, when it holds up, mails the buyer an
 * HTML receipt. Page_Load reads the partner and key values from the MT_PayOnLine row with pay_ID 3
 * and asks the service through Get_Http whether the posted notify_id is known. It then rebuilds
 * the signed string from the form keys sorted by BubbleSort, skipping empty values and
 * sign/sign_type, appends the key and hashes it with GetMD5. Only when that hash matches the
 * posted sign and the query answered "true" does it gather the buyer and mail settings, send the
 * receipt and write "success"; otherwise it writes "fail".
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Media;
using System.Threading;

using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
using PRIRONOR.Model;
using PRIRONOR.BLL;
using System.IO;

namespace PRIRONOR.Web.Alipays
{
    public class Alipay_Notify : System.Web.UI.Page
    {
        #region 生成MD5摘要
        ///   <summary>  
        ///   获取小写的MD5签名结果  
        ///   </summary>  
        public static string GetMD5(string s)
        {

            // Hashes the UTF-8 bytes of s and writes each of the 16 bytes as two lowercase hex
            // digits. A byte 0x0A formats as "a" and is padded to "0a", so the result is always 32
            // characters, the form that is compared with the posted sign.
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] b = md5.ComputeHash(System.Text.Encoding.GetEncoding("utf-8").GetBytes(s));
            System.Text.StringBuilder ret = new System.Text.StringBuilder(32);
            for (int i = 0; i < b.Length; i++)
                ret.Append(b[i].ToString("x").PadLeft(2, '0'));
            return ret.ToString();
        }
        #endregion
        /// <summary>
        /// 冒泡排序
        /// </summary>
        /// <param name="R"></param>
        /// <returns></returns>
        public static String[] BubbleSort(String[] R)
        {

            int i, j;
            String temp;
            bool exchange;
            // Sorts R in place by ordinal character code, so uppercase keys come before lowercase
            // ones, and returns the same array. Each pass walks from the end down to i and carries
            // the smallest remaining key to slot i. For {"c","a","b"}, pass 0 gives {"a","c","b"},
            // pass 1 gives {"a","b","c"}, and pass 2 makes no swap.
            for (i = 0; i < R.Length; i++)
            {
                exchange = false;
                for (j = R.Length - 2; j >= i; j--)
                {
                    if (String.CompareOrdinal(R[j + 1], R[j]) < 0)
                    {
                        temp = R[j + 1];
                        R[j + 1] = R[j];
                        R[j] = temp;
                        exchange = true;
                    }
                }
                // A pass without a swap means the array is already in order, so the remaining
                // passes are skipped.
                if (!exchange)
                {
                    break;
                }
            }
            return R;
        }
        /// <summary>  
        /// 函数说明：该函数用来通过URL取得HTTP返回值  
        /// </summary>  
        /// <param name="a_strUrl"></param>  
        /// <returns></returns>  
        public string Get_Http(string a_strUrl, int timeout)
        {
            string strResult;
            try
            {
                // The timeout is in milliseconds; Page_Load passes 120000, which is two minutes.
                HttpWebRequest hwRequest = (HttpWebRequest)WebRequest.Create(a_strUrl);
                hwRequest.Timeout = timeout;
                using (HttpWebResponse hwResponse = (HttpWebResponse)hwRequest.GetResponse())
                {
                    Stream smData = hwResponse.GetResponseStream();
                    using (StreamReader srReader = new StreamReader(smData, System.Text.Encoding.Default))
                    {
                        StringBuilder temp = new StringBuilder();
                        // Peek returns -1 at the end of the stream. ReadLine drops line breaks, so
                        // a body of "true" followed by a newline comes back as exactly "true".
                        while (-1 != srReader.Peek())
                        {
                            temp.Append(srReader.ReadLine());
                        }
                        strResult = temp.ToString();
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure, including a timeout, returns this prefixed message instead of
                // throwing. That text can never equal "true", so the notice is then answered
                // "fail".
                strResult = "错误：" + exp.Message;
            }
            return strResult;
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            string HTTPS_VERIFY_URL = "http://notify.alipay.com/trade/notify_query.do?";
            #region 支付宝配置
            string partner = "";
            string key = "";
            try
            {
                // If this query throws, the empty catch leaves partner and key empty and the page
                // goes on with them; with several rows, the last row read wins.
                using (SqlDataReader dr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, @"select pay_PrentID,pay_ZhangHao from MT_PayOnLine where pay_ID=3", null))
                {
                    while (dr.Read())
                    {
                        partner = dr[0].ToString();//商户ID
                        key = dr[1].ToString();//交易安全检验码
                    }
                }
            }
            catch { }
            #endregion
            //判断是否发起验证
            HTTPS_VERIFY_URL += "&partner=" + partner + "&notify_id=" + Request.Form["notify_id"];
            // The query URL now carries the partner ID and the notify_id taken from the posted
            // form.
            String responseTxt = Get_Http(HTTPS_VERIFY_URL, 120000);
            NameValueCollection coll;
            coll = Request.Form; // 定义NameValueCollection(名/值）集合       
            String[] requestItem = coll.AllKeys; // 获取集合中表单搜集项的个数       
            string msign = "";
            // AllKeys is sorted in place, so requestParms and requestItem are the same array.
            String[] requestParms = BubbleSort(requestItem);
            for (int i = 0; i < requestParms.Length; i++)
            {
                // Keys with an empty value, sign and sign_type stay out of the hashed string. For
                // a form of a=1, sign=S, z=2, the sorted keys are a, sign, z and the loop builds
                // "a=1&z=2".
                if (Request.Form[requestParms[i]] != "")
                {
                    if (requestParms[i] != "sign")
                    {
                        if (requestParms[i] != "sign_type")
                        {
                            if (i == requestParms.Length - 1)
                            {

                                msign = msign + requestParms[i] + "=" + Request.Form[requestParms[i]];
                            }
                            else
                            {
                                msign = msign + requestParms[i] + "=" + Request.Form[requestParms[i]] + "&";
                            }
                        }
                    }

                }
            }

            // The key is joined straight after the last pair with no separator, so the example
            // becomes "a=1&z=2" followed at once by the key.
            msign = msign + key;
            string MySign = GetMD5(msign);
            string out_trade_no = Request["out_trade_no"];
            string pagesign = Request.Form["sign"];
            // Both checks are required: the recomputed hash must equal the posted sign, and the
            // service must have confirmed the notify_id.
            if (MySign == pagesign && responseTxt == "true")//验证通过  
            {
                #region 业务逻辑
                string username = "";
                string webSite = "";
                string fromEmail = "";
                string fromEmailPwd = "";
                #region 获取买家EMAIL
                try
                {
                    SqlParameter[] orderParms = { new SqlParameter("@cart_OrderNo", SqlDbType.NVarChar) };
                    // A missing out_trade_no is sent as an empty string, so the subquery can then
                    // match only a cart whose order number is empty.
                    orderParms[0].Value = out_trade_no ?? string.Empty;
                    using (SqlDataReader dr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, @"select u_Email from MT_User where u_ID=(select cart_UID from MT_Cart where cart_OrderNo=@cart_OrderNo)", orderParms))
                    {
                        while (dr.Read())
                        {
                            username = dr[0].ToString();

                        }
                    }

                }
                catch { }
                #endregion
                #region 获取发送人的EMAIL和密码
                try
                {
                    using (SqlDataReader dr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, @"select  top 1 emailsmtp,emailpwd,webAdminEmail  from MT_Config", null))
                    {
                        while (dr.Read())
                        {
                            // In the select list, column 2 is webAdminEmail, column 0 is emailsmtp
                            // and column 1 is emailpwd, so these indexes must stay in step with
                            // that order.
                            fromEmail = dr[2].ToString();
                            webSite = dr[0].ToString();
                            fromEmailPwd = dr[1].ToString();

                        }
                    }

                }
                catch { }
                #endregion
                //获取网站设置信息
                PRIRONOR.Model.Config configs = new PRIRONOR.BLL.Config().GetConfig(1);
                #region 发送邮件
                // The receipt is sent only when all four values were found; otherwise "success" is
                // still written without any mail.
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(fromEmail) &&
                    !string.IsNullOrEmpty(webSite) && !string.IsNullOrEmpty(fromEmailPwd))
                {

                    #region 发送邮件给时使用

                    string webEmailService = "";
                    try
                    {
                        // Takes the text before the first "@" of fromEmail. With no "@", IndexOf
                        // gives -1, Substring throws and webEmailService stays empty.
                        int em = (fromEmail.IndexOf("@"));
                        webEmailService = fromEmail.Substring(0, em);
                    }
                    catch
                    {
                    }
                    #endregion

                    #region 邮件内容
                    string subject = "恭喜您！使用支付宝购物在线支付成功！";
                    // The body is filled from the WebName, WebUrl and CompanyName of the config
                    // fetched with id 1, the order number and the current server time.
                    string bodyString = "<style type='text/css'>td{font-size:14px}</style>"
                    + "<table border='0' cellpadding='2' cellspacing='2' align='cener' width='98%' style='border:solid 1px #D4DEE6'>"
                  + "<tr><td height='30'><font style='font-size:16px'>支付宝在线支付成功通知</font></td></tr>"
                  + "<tr><td height='40' align='left' style='padding-left:40px'>您好！您在<font color='red'>" + configs.WebName + "</font>的购物订单：<font color='red'>" + out_trade_no 
                  + "</font>在线支付成功！谢谢您在" + configs.WebUrl + "购物！"
                   + "</td></tr>"
                     + "<tr><td height='25'>您可以登录<a href='" + configs.WebUrl + "' target='_blank'>" + configs.WebName + "</a>继续购物，享受我们的优惠......,或进行订单查询,或进入会员管理中心进行订单管理查询。</td></tr>"
                     + "<tr><td height='40'></td></tr>"
                  + "<tr><td height='30'  style='padding-right:40px' align='right'>" + configs.CompanyName + "</td></tr>"
                  + "<tr><td height='30'  style='padding-right:40px' align='right'>" + DateTime.Now.ToString() + "</td></tr>"
                    + "</table> ";

                    #endregion
                    //发送
                    SendEmail.Send(fromEmail, webEmailService, fromEmailPwd, webSite, username, subject, bodyString);
                }
                #endregion

                #endregion
                // "success" is written whenever both checks passed, whether or not a receipt was
                // sent.
                Response.Write("success");
            }
            else//验证失败  
            {
                Response.Write("fail");
            }
        }
    }
}
