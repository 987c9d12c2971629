/*
 * Gathers helpers used across the site pages: converting and filtering request strings, reading
 * and writing cookies, encrypting cookie values, and deleting or writing files. Encrypted cookies
 * pair GetEncryptString on the writing side, where the caller URL-encodes the result, with
 * GetEncryptCookie on the reading side, which URL-decodes the value and hands it to Decrypt. Both
 * sides build their cipher through CreateAes, so they share one key, mode and padding. The cookie
 * and control helpers work on the current HTTP request and response.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;

namespace PRIRONOR.TemplateAction
{
    /// <summary>
    /// 站点公用方法：类型转换、字符串过滤与截取、Cookies 读写与加密、文件操作
    /// </summary>
    public class Util
    {
        #region 字符串
        /// <summary>
        /// 不安全字符。既可放进 "[" + UnSafeSymbol + "]" 作字符集，也可直接作正则使用（各字符以 | 分隔）
        /// </summary>
        public const string UnSafeSymbol = "'|\"|<|>|;|%|\\\\";

        /// <summary>
        /// 字符串转为整数，为空或不是整数时返回 0
        /// </summary>
        public static int GetStringToInt32(string _str)
        {
            int _val;
            // TryParse rejects values outside int range, so "99999999999" returns 0 just as
            // non-numeric text does.
            if (int.TryParse(_str, out _val))
            {
                return _val;
            }
            return 0;
        }

        /// <summary>
        /// 去掉字符串中的不安全字符(UnSafeSymbol)，null 返回空字符串
        /// </summary>
        public static string ClearUnSafeString(string _str)
        {
            // Wrapping UnSafeSymbol in brackets makes a character class. The | separators also
            // land inside the class, so a | character is removed as well.
            return ClearUnSafeString(_str, "[" + UnSafeSymbol + "]");
        }

        /// <summary>
        /// 去掉字符串中与正则 _pattern 匹配的字符，如 "[^0-9a-zA-Z_]" 只留字母、数字和下划线；null 返回空字符串
        /// </summary>
        public static string ClearUnSafeString(string _str, string _pattern)
        {
            if (string.IsNullOrEmpty(_str))
            {
                return string.Empty;
            }
            return Regex.Replace(_str, _pattern, "");
        }

        /// <summary>
        /// 截取字符串前 _len 个字符，null 返回空字符串
        /// </summary>
        public static string GetSomeString(string _str, int _len)
        {
            if (string.IsNullOrEmpty(_str))
            {
                return string.Empty;
            }
            // _len must be zero or more, because a negative value reaches Substring and makes it
            // throw.
            return _str.Length > _len ? _str.Substring(0, _len) : _str;
        }

        /// <summary>
        /// 是否全部为数字
        /// </summary>
        public static bool IsNumeric(string _str)
        {
            // Only ASCII digits count, so a sign, decimal point or space gives false. There is no
            // length limit, so the digits may exceed int range.
            return !string.IsNullOrEmpty(_str) && Regex.IsMatch(_str, "^[0-9]+$");
        }

        /// <summary>
        /// 只保留逗号分隔列表中的整数项，如 "3,a,5" 返回 "3,5"
        /// </summary>
        public static string GetSafeStringByIntList(string _str)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(_str))
            {
                int _val;
                foreach (string s in _str.Split(','))
                {
                    if (int.TryParse(s, out _val))
                    {
                        // TryParse accepts surrounding spaces and a sign, and the parsed value is
                        // what gets appended. So " 7,+8" becomes "7,8".
                        sb.Append("," + _val);
                    }
                }
            }
            // Each item carries a leading comma, so the first character is skipped. Input with no
            // integer items gives an empty string.
            return sb.Length > 0 ? sb.ToString(1, sb.Length - 1) : string.Empty;
        }

        /// <summary>
        /// 日期("yyyy-MM-dd")转为 今天、昨天、N天前、N周前，更早的原样返回
        /// </summary>
        public static string GetDateDayWeekString(string _date)
        {
            DateTime dt;
            if (!DateTime.TryParse(_date, out dt))
            {
                return _date;
            }
            // Counts calendar days between today and the date part, ignoring the time. A future
            // date gives a negative count and falls through to the original text.
            int days = (DateTime.Today - dt.Date).Days;
            if (days == 0)
            {
                return "今天";
            }
            if (days == 1)
            {
                return "昨天";
            }
            if (days > 1 && days < 7)
            {
                return days + "天前";
            }
            // For example, 20 days gives 20 / 7 = 2, so the result is "2周前". At 35 days or more
            // the input comes back unchanged.
            if (days >= 7 && days < 35)
            {
                return (days / 7) + "周前";
            }
            return _date;
        }

        /// <summary>
        /// 取出 HTML 中本站图片(src 以 / 开头)的地址，以逗号分隔
        /// </summary>
        public static string GetImgSrcListByString(string _html)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(_html))
            {
                // Captures the src value with or without quotes, stopping at a quote, whitespace
                // or >. Only values starting with / are kept, so absolute http URLs are skipped.
                foreach (Match m in Regex.Matches(_html, "<img[^>]+?src\\s*=\\s*[\"']?([^\"'\\s>]+)", RegexOptions.IgnoreCase))
                {
                    if (m.Groups[1].Value.StartsWith("/"))
                    {
                        sb.Append("," + m.Groups[1].Value);
                    }
                }
            }
            return sb.Length > 0 ? sb.ToString(1, sb.Length - 1) : string.Empty;
        }
        #endregion

        #region 控件
        /// <summary>
        /// 文本框失去焦点时用 js 去掉与正则 _pattern 匹配的字符
        /// </summary>
        public static void TextBoxOnblurClear(TextBox _textBox, string _pattern)
        {
            // Slashes in the pattern are escaped because the pattern is placed inside a JavaScript
            // /.../g literal. The g flag removes every match, not just the first.
            _textBox.Attributes.Add("onblur", "this.value=this.value.replace(/" + _pattern.Replace("/", "\\/") + "/g,'');");
        }

        /// <summary>
        /// CheckBoxList 选中项的值，每项后加逗号，如 "1,3,"
        /// </summary>
        public static string GetCheckBoxListVal(CheckBoxList _list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ListItem item in _list.Items)
            {
                if (item.Selected)
                {
                    sb.Append(item.Value + ",");
                }
            }
            // The trailing comma is kept, and with nothing selected the result is an empty string.
            return sb.ToString();
        }
        #endregion

        #region Cookies
        /// <summary>
        /// 读取 Cookie 的值，没有该 Cookie 时返回 null
        /// </summary>
        public static string GetCookie(string _name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[_name];
            return cookie == null ? null : cookie.Value;
        }

        /// <summary>
        /// 写入会话 Cookie(关闭浏览器失效)
        /// </summary>
        public static void SetULoginCookie(string _name, string _value)
        {
            HttpCookie cookie = new HttpCookie(_name, _value);
            // No Expires is set, which is what keeps this a session cookie.
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 写入 Cookie，_minutes 分钟后过期
        /// </summary>
        public static void SetCookie(string _name, string _value, int _minutes)
        {
            HttpCookie cookie = new HttpCookie(_name, _value);
            cookie.Expires = DateTime.Now.AddMinutes(_minutes);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 清除 Cookie(置空并设为已过期)
        /// </summary>
        public static void ClearCookie(string _name)
        {
            HttpCookie cookie = new HttpCookie(_name, "");
            // An expiry one day in the past tells the browser to discard its stored copy.
            cookie.Expires = DateTime.Now.AddDays(-1);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 读取以 UrlEncode(GetEncryptString(值)) 写入的 Cookie 并解密；没有或无法解密时返回空字符串
        /// </summary>
        public static string GetEncryptCookie(string _name)
        {
            string _value = GetCookie(_name);
            if (string.IsNullOrEmpty(_value))
            {
                return string.Empty;
            }
            // The value is URL-decoded first because the Base64 characters + / = are URL-encoded
            // by the caller when the cookie is written.
            return Decrypt(HttpUtility.UrlDecode(_value));
        }

        // 解密 GetEncryptString 的结果，无法解密时返回空字符串
        private static string Decrypt(string _str)
        {
            try
            {
                byte[] data = Convert.FromBase64String(_str);
                using (Aes aes = CreateAes())
                {
                    // The first 16 bytes are the IV written by GetEncryptString, and the rest is
                    // ciphertext. Bad Base64, data shorter than 16 bytes or wrong padding all
                    // throw and end in the catch, which gives an empty string.
                    byte[] iv = new byte[16];
                    Array.Copy(data, iv, 16);
                    aes.IV = iv;
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// AES 加密字符串(UTF-8)，返回 Base64(随机 IV + 密文)，用于写入 Cookie 前加密；空字符串仍为空(空购物车的 Cookie 为空)
        /// </summary>
        public static string GetEncryptString(string _str)
        {
            if (string.IsNullOrEmpty(_str))
            {
                return string.Empty;
            }
            byte[] data = Encoding.UTF8.GetBytes(_str);
            using (Aes aes = CreateAes())
            {
                // A fresh random IV on every call means the same text encrypts differently each
                // time. The IV is stored in front of the ciphertext so Decrypt can recover it.
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
                    // The layout is the 16-byte IV followed by the ciphertext. For example, a
                    // 5-byte UTF-8 string pads to one 16-byte block, giving 32 bytes and 44 Base64
                    // characters.
                    byte[] result = new byte[16 + cipher.Length];
                    Array.Copy(aes.IV, result, 16);
                    Array.Copy(cipher, 0, result, 16, cipher.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }

        // Cookie 加密用的固定密钥(AES-128, CBC, PKCS7)
        private static readonly byte[] cookieKey = Encoding.ASCII.GetBytes("PRIRONOR#Cookie!");

        /// <summary>
        /// Encryption and decryption both come through here, so the key, mode and padding always
        /// agree. Each caller disposes the returned instance.
        /// </summary>
        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Key = cookieKey;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }
        #endregion

        #region 文件
        /// <summary>
        /// 删除文件(物理路径)，文件不存在时不做任何事
        /// </summary>
        public static void DelFile(string _path)
        {
            if (File.Exists(_path))
            {
                File.Delete(_path);
            }
        }

        /// <summary>
        /// 删除目录下的所有文件(不含子目录)
        /// </summary>
        public static void DelFilesByDirectory(string _dir)
        {
            if (Directory.Exists(_dir))
            {
                // Only top-level files are deleted; subfolders and their contents stay. A file
                // that cannot be deleted throws and stops the loop.
                foreach (string file in Directory.GetFiles(_dir))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// 以 UTF-8 写入文本文件，目录不存在时创建；_append 为 true 时追加
        /// </summary>
        public static void WriteFileText(string _path, string _text, bool _append)
        {
            FileAccessHelper.WriteTextFile(_path, _text, _append, true, Encoding.UTF8);
        }
        #endregion
    }
}
