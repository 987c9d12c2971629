// A stand-in for Md5Pay (the request/response helper of the Tenpay (财付通) gateway's SDK sample), for this project.
// Written from this site's callers: tenpay/MD5_pay.aspx.cs fills the order fields, Key and Chnid and sends the buyer
// to GetPayUrl's signed URL; tenpay/payshow.aspx.cs hands the gateway's return query to GetPayValueFromUrl and
// then reads Retcode, Status and Mch_vno. Signature: parameters sorted by name, empty values and sign left out,
// "k=v" pairs joined by '&', then "&key=" and the merchant key, upper-case hex MD5 of the UTF-8 bytes.
// payshow.aspx.cs sets no Key, so the response side takes the key the site keeps for 财付通 (MT_PayOnLine.pay_MiYao,
// the row MD5_pay.aspx.cs reads). It makes no network call.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using PRIRONOR.DBUtility;

/// <summary>
/// 财付通中介担保支付：生成带签名的支付地址，校验支付返回的签名
/// </summary>
public class Md5Pay
{
    /// <summary>
    /// 财付通支付网关
    /// </summary>
    private const string Gateway = "https://www.tenpay.com/cgi-bin/med/show_opentrans.cgi";

    /// <summary>
    /// 商户密钥（为空时取 MT_PayOnLine 中财付通的 pay_MiYao）
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// 商户号（卖家财付通账号）
    /// </summary>
    public string Chnid { get; set; }

    /// <summary>
    /// 商品名称
    /// </summary>
    public string Mch_name { get; set; }

    /// <summary>
    /// 商品描述
    /// </summary>
    public string Mch_desc { get; set; }

    /// <summary>
    /// 商品价格（元；发给网关时换算为分）
    /// </summary>
    public double Mch_price { get; set; }

    /// <summary>
    /// 交易类型
    /// </summary>
    public int Mch_type { get; set; }

    /// <summary>
    /// 商户订单号；校验返回后为返回的订单号
    /// </summary>
    public string Mch_vno { get; set; }

    /// <summary>
    /// 订单日期（yyyyMMdd）
    /// </summary>
    public string Date { get; set; }

    /// <summary>
    /// 物流说明
    /// </summary>
    public string Transport_desc { get; set; }

    /// <summary>
    /// 物流费用（分，原样发给网关）
    /// </summary>
    public int Transport_fee { get; set; }

    /// <summary>
    /// 是否需要买家信息
    /// </summary>
    public int Need_buyerinfo { get; set; }

    /// <summary>
    /// 附加数据，原样返回
    /// </summary>
    public string Attach { get; set; }

    /// <summary>
    /// 返回码（0 为成功；未返回或不是数字时为 -1）
    /// </summary>
    public int Retcode { get; private set; }

    /// <summary>
    /// 交易状态
    /// </summary>
    public string Status { get; private set; }

    /// <summary>
    /// 生成支付地址
    /// </summary>
    /// <param name="url">成功时为带签名的支付地址，失败时为错误说明</param>
    /// <returns>是否成功</returns>
    public bool GetPayUrl(out string url)
    {
        if (string.IsNullOrEmpty(Key))
        {
            url = "财付通商户密钥未设置";
            return false;
        }
        if (string.IsNullOrEmpty(Chnid))
        {
            url = "财付通商户号未设置";
            return false;
        }
        if (string.IsNullOrEmpty(Mch_vno))
        {
            url = "订单不存在";
            return false;
        }
        SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);
        parameters.Add("cmdno", "12");
        parameters.Add("chnid", Chnid);
        parameters.Add("mch_name", Mch_name);
        parameters.Add("mch_desc", Mch_desc);
        parameters.Add("mch_price", ((long)Math.Round(Mch_price * 100)).ToString(CultureInfo.InvariantCulture));
        parameters.Add("mch_type", Mch_type.ToString(CultureInfo.InvariantCulture));
        parameters.Add("mch_vno", Mch_vno);
        parameters.Add("date", Date);
        parameters.Add("transport_desc", Transport_desc);
        parameters.Add("transport_fee", Transport_fee.ToString(CultureInfo.InvariantCulture));
        parameters.Add("need_buyerinfo", Need_buyerinfo.ToString(CultureInfo.InvariantCulture));
        parameters.Add("attach", Attach);
        parameters.Add("mch_returl", SiteUrl("~/tenpay/payshow.aspx"));
        parameters.Add("show_url", SiteUrl("~/"));

        StringBuilder builder = new StringBuilder(Gateway).Append('?');
        foreach (KeyValuePair<string, string> pair in parameters)
        {
            if (!string.IsNullOrEmpty(pair.Value))
            {
                builder.Append(pair.Key).Append('=').Append(HttpUtility.UrlEncode(pair.Value, Encoding.UTF8)).Append('&');
            }
        }
        builder.Append("sign=").Append(Sign(parameters, Key));
        url = builder.ToString();
        return true;
    }

    /// <summary>
    /// 读取支付返回的参数并校验签名
    /// </summary>
    /// <param name="query">网关返回的参数（QueryString）</param>
    /// <param name="info">失败时的说明</param>
    /// <returns>签名是否正确</returns>
    public bool GetPayValueFromUrl(NameValueCollection query, out string info)
    {
        info = string.Empty;
        int retcode;
        Retcode = int.TryParse(query["retcode"], NumberStyles.Integer, CultureInfo.InvariantCulture, out retcode) ? retcode : -1;
        Status = query["status"];
        Mch_vno = query["mch_vno"];

        string sign = query["sign"];
        if (string.IsNullOrEmpty(sign))
        {
            info = "缺少签名";
            return false;
        }
        if (string.IsNullOrEmpty(Key))
        {
            Key = GetSiteKey();
        }
        if (string.IsNullOrEmpty(Key))
        {
            info = "财付通商户密钥未设置";
            return false;
        }
        SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);
        foreach (string name in query.AllKeys)
        {
            if (name != null && name != "sign")
            {
                parameters[name] = query[name];
            }
        }
        if (!string.Equals(Sign(parameters, Key), sign, StringComparison.OrdinalIgnoreCase))
        {
            info = "签名错误";
            return false;
        }
        return true;
    }

    /// <summary>
    /// 签名：按参数名排序，去掉空值，以 &amp; 连接后加上 &amp;key=密钥，取 UTF-8 的 MD5，大写十六进制
    /// </summary>
    private static string Sign(SortedDictionary<string, string> parameters, string key)
    {
        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<string, string> pair in parameters)
        {
            if (!string.IsNullOrEmpty(pair.Value))
            {
                text.Append(pair.Key).Append('=').Append(pair.Value).Append('&');
            }
        }
        text.Append("key=").Append(key);
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()));
            StringBuilder sb = new StringBuilder(32);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// 本站上的绝对地址；不在请求中时为站内路径
    /// </summary>
    private static string SiteUrl(string path)
    {
        HttpContext context = HttpContext.Current;
        if (context == null)
        {
            return path.TrimStart('~');
        }
        return context.Request.Url.GetLeftPart(UriPartial.Authority) + VirtualPathUtility.ToAbsolute(path);
    }

    /// <summary>
    /// 本站为财付通保存的商户密钥
    /// </summary>
    private static string GetSiteKey()
    {
        object key = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,
            "select top 1 pay_MiYao from MT_PayOnLine where pay_Name=@name", new SqlParameter("@name", "财付通"));
        return key == null || key == DBNull.Value ? string.Empty : key.ToString();
    }
}
