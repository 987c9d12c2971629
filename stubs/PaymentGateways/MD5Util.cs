// A stand-in for cn.com.chinabank.CBSecurity.MD5Util (the MD5 helper of the ChinaBank gateway's SDK), for this project.
// Written from this site's callers: chinabank/Send.aspx.cs signs the payment form with getMD5 (the gateway's
// v_md5info, upper-case hex), and _99bill/receive.2.aspx.cs checks the gateway's v_md5str with verifyMD5.
using System;
using System.Security.Cryptography;
using System.Text;

namespace cn.com.chinabank.CBSecurity
{
    /// <summary>
    /// 网银在线 MD5 签名工具
    /// </summary>
    public class MD5Util
    {
        /// <summary>
        /// 取字符串（UTF-8）的 MD5 摘要，大写十六进制
        /// </summary>
        /// <param name="text">待签名的字符串</param>
        /// <returns>32 位大写十六进制摘要</returns>
        public static string getMD5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 校验签名：字符串的 MD5 摘要与给出的签名相同（不分大小写）时为真
        /// </summary>
        /// <param name="text">待校验的字符串</param>
        /// <param name="sign">网关给出的签名</param>
        public static bool verifyMD5(string text, string sign)
        {
            return !string.IsNullOrEmpty(sign) && string.Equals(getMD5(text), sign, StringComparison.OrdinalIgnoreCase);
        }
    }
}
