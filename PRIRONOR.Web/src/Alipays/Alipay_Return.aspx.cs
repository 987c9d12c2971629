/*
 * Checks a payment provider's return request by two tests and sets a status message. It loads the
 * partner id and key from the pay_ID=3 row of MT_PayOnLine. It asks the provider's notify_query
 * endpoint whether this notify_id is genuine. It rebuilds the signed string from the sorted query
 * parameters plus the key and hashes it. The payment counts as successful only if the hash equals
 * the sign parameter and the endpoint replied exactly "true".
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.IO;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.Alipays
{
    public class Alipay_Return : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the outcome message that Page_Load sets for the page to show; it stays empty until
        /// Page_Load runs.
        /// </summary>
        public string retstr = "";
        /// <summary>
        /// Encodes the input with the named charset and hashes it. It returns 32 lowercase hex
        /// characters, two for each of the 16 hash bytes, so it can be compared directly with the
        /// sign value.
        /// </summary>
        public static string GetMD5(string s, string _input_charset)
        {
            //初始化类的新实例
            MD5 md5Hasher = new MD5CryptoServiceProvider();
            //计算指定字节数组的哈西值
            byte[] data = md5Hasher.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(s));
            //创建 System.Text.StringBuilder 类的新实例，该实例用32个字符串容量进行初始化
            StringBuilder sBuilder = new StringBuilder(32);
            //遍历数据
            for (int i = 0; i < data.Length; i++)
            {
                // Pads each byte to two digits: byte 0x0a formats as "a" and becomes "0a", which
                // keeps the result at a fixed length.
                sBuilder.Append(data[i].ToString("x").PadLeft(2, '0'));
            }
            //返回小写的字符串
            return sBuilder.ToString();
        }

        /// <summary>
        /// Sorts the array passed in, in place, into ascending ordinal order and returns that same
        /// array; a pass with no swaps ends the sort early.
        /// </summary>
        public static string[] BubbleSort(string[] r)
        {
            int i, j;
            string temp;
            bool exchange;
            for (i = 0; i < r.Length; i++) //最多做R.Length-1趟排序 
            {
                exchange = false; //本趟排序开始前，交换标志应为假
                // Each pass bubbles the smallest remaining key down to index i. For example,
                // ["b","a","c"] becomes ["a","b","c"] on the first pass, and the second pass makes
                // no swaps and stops.
                for (j = r.Length - 2; j >= i; j--)
                {
                    if (string.CompareOrdinal(r[j + 1], r[j]) < 0)	//交换条件(r(j+1).key<r(j).key),可改为从大到小排序
                    {
                        temp = r[j + 1];
                        r[j + 1] = r[j];
                        r[j] = temp;
                        exchange = true; //发生了交换，故将交换标志置为真 
                    }
                }
                if (!exchange) //本趟排序未发生交换，提前终止算法 
                {
                    break;
                }
            }
            return r;
        }

        /// <summary>
        /// Returns the response body as one string, or the error text if the request fails. The
        /// timeout is in milliseconds.
        /// </summary>
        public string Get_Http(string a_strUrl, int timeout)
        {
            string strResult;
            try
            {
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(a_strUrl);
                myReq.Timeout = timeout;
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                Stream myStream = HttpWResp.GetResponseStream();
                StreamReader sr = new StreamReader(myStream, Encoding.Default);
                StringBuilder strBuilder = new StringBuilder();
                // Lines are appended without line breaks, so a body of "true" followed by a
                // newline yields exactly "true".
                while (-1 != sr.Peek())
                {
                    strBuilder.Append(sr.ReadLine());
                }

                strResult = strBuilder.ToString();
                HttpWResp.Close();
            }
            catch (Exception exp)
            {
                // The error prefix keeps a failed request from ever equalling "true", so
                // verification fails.
                strResult = "错误：" + exp.Message;
            }
            return strResult;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ///验证是否可信 
            string verifyUrl = "http://notify.alipay.com/trade/notify_query.do?";
            string input_charset = "utf-8";

            string pay_PrentID = "";//合作伙伴id
            string pay_ZhangHao = "";//合作伙伴交易安全校验码

            SqlDataReader reader;
            try
            {
                // If several rows match, the last row read wins; if the query throws, both values
                // stay empty.
                reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_PayOnLine where pay_ID=3");
                while (reader.Read())
                {
                    pay_PrentID = reader["pay_PrentID"].ToString();
                    pay_ZhangHao = reader["pay_ZhangHao"].ToString();
                }
                reader.Close();
            }
            catch { }
            verifyUrl += "&partner=" + pay_PrentID + "&notify_id=" + Request.QueryString["notify_id"];
            string strHttpResult = Get_Http(verifyUrl, 120000);


            //调用排序函数对参数字符排序
            NameValueCollection coll;
            coll = Request.QueryString; //GET过来的参数集合
            String[] requestarr;
            requestarr = coll.AllKeys; //GET 过来参数中所有的名称放到数据中
            String[] Sortedstr = BubbleSort(requestarr);

            System.Text.StringBuilder prestr = new System.Text.StringBuilder();
            for (int i = 0; i < Sortedstr.Length; i++) //所有的参数（已经取出了sing_type,sing）
            {
                // The two signature fields are left out. For example, the keys notify_id, sign and
                // trade_status give "notify_id=N&trade_status=S".
                if (Sortedstr[i] != "sign" && Sortedstr[i] != "sign_type")
                {

                    if (i == Sortedstr.Length - 1)//将所有的参数按"参数=参数值"的模式用&字符拼接成字符串
                    {

                        prestr.Append(Sortedstr[i] + "=" + Request.QueryString[Sortedstr[i]]);

                    }
                    else
                    {

                        prestr.Append(Sortedstr[i] + "=" + Request.QueryString[Sortedstr[i]] + "&");
                    }
                }

            }

            // The key is appended directly, with no separator, before hashing.
            prestr.Append(pay_ZhangHao);

            string xjmd5 = GetMD5(prestr.ToString(), input_charset);

            string mysign = Request.QueryString["sign"];
            string out_trade_no = Request["out_trade_no"];
            // Both checks must pass; either one failing gives the failure message.
            if (xjmd5 == mysign && strHttpResult == "true")
            {
                retstr = "支付宝在线支付成功！";
            }
            else
            {
                retstr = "支付宝在线支付失败！";
            }

        }
    }
}
