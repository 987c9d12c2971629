// A stand-in for Gateway.AliPay (the helper class of the Alipay gateway's SDK sample), for this project.
// Written from this site's callers: Alipays/StandardPay.aspx.cs builds the payment request with CreatUrl, and
// Alipays/Alipay_Notify.aspx.cs / Alipay_Return.aspx.cs check Alipay's signature the same way: keys sorted by
// character code, empty values and sign/sign_type left out, "k=v" pairs joined by '&', the partner's security
// code appended, lower-case hex MD5. It only builds the URL; it makes no network call.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Gateway
{
    /// <summary>
    /// 支付宝支付请求：生成带 MD5 签名的支付网关地址
    /// </summary>
    public class AliPay
    {
        /// <summary>
        /// 生成支付宝支付网关地址
        /// </summary>
        /// <param name="gateway">支付网关（以 ? 结尾）</param>
        /// <param name="service">交易类型</param>
        /// <param name="partner">合作者ID</param>
        /// <param name="sign_type">签名方式（MD5）</param>
        /// <param name="out_trade_no">商户订单号</param>
        /// <param name="body">交易描述</param>
        /// <param name="subject">交易名称</param>
        /// <param name="extra_common_param">公用返回参数</param>
        /// <param name="total_fee">总金额</param>
        /// <param name="show_url">商品地址</param>
        /// <param name="seller_email">卖家支付宝账户</param>
        /// <param name="key">交易安全校验码（页面传入的 pay_ZhangHao，通知页也用它验签）；只参与签名，不放进地址</param>
        /// <param name="return_url">返回处理地址</param>
        /// <param name="_input_charset">字符集，签名和地址编码都用它</param>
        /// <param name="notify_url">通知处理地址</param>
        /// <param name="method">返回处理和通知的传输方式</param>
        /// <param name="buyer_email">买家支付宝账户</param>
        /// <param name="payment_type">支付类型</param>
        /// <param name="logistics_type">物流类型</param>
        /// <param name="logistics_fee">物流费用</param>
        /// <param name="logistics_payment">物流支付类型</param>
        /// <param name="quantity">商品数量</param>
        /// <returns>网关地址加上全部参数、sign 和 sign_type</returns>
        public string CreatUrl(string gateway, string service, string partner, string sign_type, string out_trade_no,
            string body, string subject, string extra_common_param, string total_fee, string show_url,
            string seller_email, string key, string return_url, string _input_charset, string notify_url,
            string method, string buyer_email, string payment_type, string logistics_type, string logistics_fee,
            string logistics_payment, string quantity)
        {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);
            parameters.Add("service", service);
            parameters.Add("partner", partner);
            parameters.Add("out_trade_no", out_trade_no);
            parameters.Add("body", body);
            parameters.Add("subject", subject);
            parameters.Add("extra_common_param", extra_common_param);
            parameters.Add("total_fee", total_fee);
            parameters.Add("show_url", show_url);
            parameters.Add("seller_email", seller_email);
            parameters.Add("return_url", return_url);
            parameters.Add("_input_charset", _input_charset);
            parameters.Add("notify_url", notify_url);
            parameters.Add("method", method);
            parameters.Add("buyer_email", buyer_email);
            parameters.Add("payment_type", payment_type);
            parameters.Add("logistics_type", logistics_type);
            parameters.Add("logistics_fee", logistics_fee);
            parameters.Add("logistics_payment", logistics_payment);
            parameters.Add("quantity", quantity);

            Encoding encoding = GetEncoding(_input_charset);
            StringBuilder signed = new StringBuilder();
            StringBuilder url = new StringBuilder(gateway);
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                if (string.IsNullOrEmpty(pair.Value))
                {
                    continue;
                }
                if (signed.Length > 0)
                {
                    signed.Append('&');
                }
                signed.Append(pair.Key).Append('=').Append(pair.Value);
                url.Append(pair.Key).Append('=').Append(HttpUtility.UrlEncode(pair.Value, encoding)).Append('&');
            }
            signed.Append(key);
            url.Append("sign=").Append(GetMD5(signed.ToString(), encoding));
            url.Append("&sign_type=").Append(HttpUtility.UrlEncode(sign_type, encoding));
            return url.ToString();
        }

        /// <summary>
        /// 小写十六进制的 MD5 摘要
        /// </summary>
        private static string GetMD5(string s, Encoding encoding)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(encoding.GetBytes(s));
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 按字符集名取编码；取不到（空名或运行环境没有该编码）时用 UTF-8
        /// </summary>
        private static Encoding GetEncoding(string charset)
        {
            try
            {
                return string.IsNullOrEmpty(charset) ? Encoding.UTF8 : Encoding.GetEncoding(charset);
            }
            catch (ArgumentException)
            {
                return Encoding.UTF8;
            }
            catch (NotSupportedException)
            {
                return Encoding.UTF8;
            }
        }
    }
}
