/*
 * Static helpers shared by the pages. They clean input text by stripping tags, collapsing
 * whitespace and doubling single quotes, and they convert between plain and HTML-escaped text.
 * Others delete listed keywords and symbols from user input, truncate strings, or add client-side
 * onblur scripts that strip whitespace. The rest test whether a server COM component can be
 * created, or build strings from the article and class tables. No state is kept between calls;
 * each method works only on its arguments, the current HttpContext and the configured connection
 * string.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web
{
    /// <summary>
    /// WebUtility类：提供web常用函数
    /// </summary>
    public static class WebUtility
    {
        /// <summary>
        /// 将输入文本转换成正常文本，以便可存储到数据库
        /// </summary>
        /// <param name="text">输入文本</param>
        /// <param name="maxLength">允许的最大长度，如果超过则截取</param>
        /// <returns></returns>
        public static string InputText(string text, int maxLength)
        {
            // Trimming comes before the length check, so maxLength counts only trimmed text, and a
            // null input throws here. Truncation happens before tag removal, so a cut can land
            // inside a tag. Example: "<b>hello</b>" with maxLength 6 becomes "<b>hel", then "hel".
            text = text.Trim();
            if (string.IsNullOrEmpty(text)) return string.Empty;
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            //剔除所有HTML标记
            text = Regex.Replace(text, "[\\s]{2,}", " ");	//two or more spaces
            text = Regex.Replace(text, "(<[b|B][r|R]/*>)+|(<[p|P](.|\\n)*?>)", "\n");	//<br>
            text = Regex.Replace(text, "(\\s*&[n|N][b|B][s|S][p|P];\\s*)+", " ");	//&nbsp;
            // Any remaining <...> span is removed, shortest match first and across newlines, so
            // "a<i>b</i>" becomes "ab". A "<" with no later ">" stays.
            text = Regex.Replace(text, "<(.|\\n)*?>", string.Empty);	//any other tags
            // Doubling single quotes prepares the text for a SQL string literal: "O'Neil" becomes
            // "O''Neil". Passing the result through again would double the quotes once more.
            text = text.Replace("'", "''");

            return text;
        }

        /// <summary>
        /// 将输入文本转换成正常文本，以便可存储到数据库
        /// </summary>
        /// <param name="text">输入文本</param>
        /// <returns></returns>
        public static string InputText(string text)
        {
            // Same pipeline as the overload above, without trimming or a length limit; null or
            // empty input returns an empty string.
            if (string.IsNullOrEmpty(text)) return string.Empty;
            //剔除所有HTML标记
            text = Regex.Replace(text, "[\\s]{2,}", " ");	//two or more spaces
            text = Regex.Replace(text, "(<[b|B][r|R]/*>)+|(<[p|P](.|\\n)*?>)", "\n");	//<br>
            text = Regex.Replace(text, "(\\s*&[n|N][b|B][s|S][p|P];\\s*)+", " ");	//&nbsp;
            text = Regex.Replace(text, "<(.|\\n)*?>", string.Empty);	//any other tags
            text = text.Replace("'", "''");
            return text;
        }

        /// <summary>
        /// 系统内容转为HTML内容(基本上System.Web.HttpUtility.HtmlEncode()就可以)
        /// </summary>
        public static string StringToHtml(string strText)
        {
            // Only the exact pair "\r\n" becomes a line break, so a lone "\n" stays as is. An
            // ampersand in the input is not escaped.
            string strConvert = strText.Replace(" ", "&nbsp;");
            strConvert = strConvert.Replace("<", "&lt;");
            strConvert = strConvert.Replace(">", "&gt;");
            strConvert = strConvert.Replace("\r\n", "<br />");
            strConvert = strConvert.Replace("\"", "&quot;");
            strConvert = strConvert.Replace("'", "&#39;");
            return strConvert;
        }

        /// <summary>
        /// 系统内容转为HTML内容(保留空格)
        /// </summary>
        public static string StringToHtmlKeepSpaces(string strText)
        {
            // Same as StringToHtml, but spaces stay as spaces, so the browser shows a run of them
            // as one.
            string strConvert = strText;
            strConvert = strConvert.Replace("<", "&lt;");
            strConvert = strConvert.Replace(">", "&gt;");
            strConvert = strConvert.Replace("\r\n", "<br />");
            strConvert = strConvert.Replace("\"", "&quot;");
            strConvert = strConvert.Replace("'", "&#39;");
            return strConvert;
        }


        /// <summary>
        /// Html转为系统内容(基本上System.Web.HttpUtility.HtmlDecode()就可以)
        /// </summary>
        public static string HtmlToString(string strHtml)
        {
            // Reverses StringToHtml. Only the exact form "<br />" becomes "\r\n", and "<br>"
            // stays. Example: "a&nbsp;&lt;b&gt;" becomes "a <b>".
            string strConvert = strHtml.Replace("&nbsp;", " ");
            strConvert = strConvert.Replace("<br />", "\r\n");
            strConvert = strConvert.Replace("&lt;", "<");
            strConvert = strConvert.Replace("&gt;", ">");
            strConvert = strConvert.Replace("&quot;", "\"");
            strConvert = strConvert.Replace("&#39;", "'");
            return strConvert;
        }





        /// <summary>
        /// 过滤掉所有HTML标签及SQL注入式文本
        /// </summary>
        public static string replaceStr(string inputString)
        {
            // Each '|'-separated entry is used as a case-insensitive regex, and every match is
            // deleted, in list order. An entry that does not compile as a regex throws and is
            // skipped by the empty catch. Words match inside longer words too: "Standard" loses
            // "and" and becomes "Stard".
            string htmlstring = "dynsrc|exp|import|behavior|style|iframe|meta|framset|object|embed|eval|adw|ad4|redirect|<?|<xml|<?xml|echo|cmd=|;//|document.write|&lt;|%3C|\\x|\\u|}|%|<|>|'|*|\"|;|:|(|)|#|&|@|create|drop|and|abs|unicode|cmdshel|db_name|net user|exec|insert|xp_cmdshell|sysobjects|select|delete|update|count|chr|asc|mid|master|net localgroup|truncate|char|declare|col_name|object_id|xtype|where|nchar|script";
            string[] htmlname = htmlstring.Split('|');
            for (int i = 0; i < htmlname.Length; i++)
            {
                try
                {
                    Regex r = new Regex(htmlname[i], RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                    // Every pass trims, so the result has no leading or trailing whitespace. A
                    // null input makes every pass throw, and null is returned.
                    inputString = r.Replace(inputString.Trim(), "");
                }
                catch
                {
                }
            }
            return inputString;
        }

        /// <summary>
        /// 过滤url参数，屏蔽非法字符
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string replaceQueryStr(string inputString)
        {
            // Used for URL parameters with a shorter list than replaceStr: it has no entries for
            // '%', '&', '#' or "document.write", so those survive.
            string htmlstring = "\\x|\\u|}|<|>|'|*|\"|;|:|(|)|@|create|drop|and|abs|unicode|cmdshel|db_name|net user|exec|insert|xp_cmdshell|sysobjects|select|delete|update|count|chr|eval|asc|mid|master|net localgroup|truncate|char|declare|col_name|object_id|xtype|where|nchar|script";
            string[] htmlname = htmlstring.Split('|');
            for (int i = 0; i < htmlname.Length; i++)
            {
                try
                {
                    Regex r = new Regex(htmlname[i], RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                    inputString = r.Replace(inputString.Trim(), "");
                }
                catch
                {
                }
            }
            return inputString;
        }

        /// <summary>
        ///过滤掉多行文本框内的所有HTML标签及SQL注入式文本 
        /// </summary>
        public static string replaceTextareaStr(string inputString)
        {
            // For multi-line text: quotes, angle brackets, semicolons and colons are not listed,
            // so they stay. Listed script and SQL words and the encoded form "%3C" are deleted as
            // in replaceStr.
            string htmlstring = "*|%3C|\\x|\\u|document.write|dynsrc|exp|import|behavior|framset|object|embed|eval|+adw-|+ad4-|redirect|echo|cmd=|create|drop|and|abs|unicode|cmdshel|db_name|net user|exec|insert|xp_cmdshell|sysobjects|select|delete|update|count|chr|asc|mid|master|net localgroup|truncate|char|declare|col_name|object_id|xtype|where|nchar|script";
            string[] htmlname = htmlstring.Split('|');
            for (int i = 0; i < htmlname.Length; i++)
            {
                try
                {
                    Regex r = new Regex(htmlname[i], RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                    inputString = r.Replace(inputString.Trim(), "");
                }
                catch
                {
                }

            }
            return inputString;

        }

        /// <summary>
        ///过滤掉所有非文字内容，包括符号
        /// </summary>
        public static string CleanNonWord(string text)
        {
            // \W matches anything that is not a letter, digit or underscore, Unicode-aware, so
            // "a-b_c 1!" becomes "ab_c1" and Chinese characters remain.
            return Regex.Replace(text, @"\W", "");
        }

        /// <summary>
        /// 规置数据库所可存储的字符串长度，超过一定范围则截取
        /// </summary>
        public static string GetLengthAll(string Str, int N)
        {
            // Example: ("abcdef", 4) returns "abcd". A string no longer than N comes back
            // unchanged, and a null Str throws.
            if (Str.Length > N)
            {
                return (Str.Substring(0, N));
            }
            return Str;
        }

        /// <summary>
        /// 为文本框增加一个失去焦点的js事件 去除html输入框输入html标记造成的空格
        /// </summary>
        /// <param name="textBox"></param>
        public static void WebControlOnblur(TextBox textBox)
        {
            // The script removes all whitespace, not just leading and trailing, so "A 12 3"
            // becomes "A123" on blur. It runs only in the browser.
            textBox.Attributes.Add("onblur", "this.value=this.value.replace(/\\s/g,'');");
        }

        /// <summary>
        /// 为文本框增加一个失去焦点的js事件 去除html输入框输入html标记造成的空格
        /// </summary>
        /// <param name="input"></param>
        public static void HtmlControlOnblur(HtmlInputControl input)
        {
            input.Attributes.Add("onblur", "this.value=this.value.replace(/\\s/g,'');");
        }

        /// <summary>
        /// 检查服务器端组件
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool checkObj(string obj)
        {
            try
            {
                // The object is created by its ProgID only as a test and then discarded. Any
                // failure, including an unknown ProgID, returns false.
                object objectTest = HttpContext.Current.Server.CreateObject(obj);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        //检查服务器端组件
        public static void checkResult(Label controlName, string str)
        {
            if (checkObj(str))
            {
                // Text is assigned as HTML: a red check mark when the component can be created, a
                // cross otherwise.
                controlName.Text = "<font color=red>√</font>";
            }
            else
            {
                controlName.Text = "×";
            }
        }



        /// <summary>
        /// 得到首页主题图片链接
        /// </summary>
        /// <returns></returns>
        public static string GetImagesNews()
        {
            string sql = "select  top 10  articleID,title,picPath from MT_Article where isPic=1 and stateNow=1";
            SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql);
            StringBuilder sb = new StringBuilder();
            while (dr.Read())
            {
                // Each article becomes "title-picPath-url", and entries are joined with '|';
                // readers split on '|' and then '-'. For example, title "Spring", path "a.jpg",
                // install dir "/" and id 5 give "Spring-a.jpg-/Channel/news/info.aspx?artid=5".
                // webInstallDir is set in Global.Application_Start. GetString throws on a null
                // title or path.
                sb.Append(dr.GetString(1)).Append("-").Append(dr.GetString(2)).Append("-").Append(HttpContext.Current.Application["webInstallDir"].ToString() + "Channel/news/info.aspx?artid="+dr[0].ToString()).Append("|");
            }
            dr.Close();
            // TrimEnd drops the trailing separator. With no matching articles the result is "".
            return sb.ToString().TrimEnd('|');
        }


        /// <summary>
        /// 根据类别ID得到类别名称
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_type"></param>
        public static string GetInfo(string _id,string _type)
        {
            string ret = "";
            string strSql = "";
            if (!string.IsNullOrEmpty(_id))
            {
                // Any other _type, null included, reads from MT_TradeClass.
                if (_type == "kind")
                {
                    strSql = "select  top 1 Class_Name from  Class where Class_ID="+int.Parse(_id);
                }
                else
                {
                    strSql = "select top 1 Class_Name from MT_TradeClass  where Class_ID="+int.Parse(_id);
                }
                // There is no catch, so a non-numeric id or a query error reaches the caller. A
                // missing id returns "".
                ret = (string)(SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql));
            }
            return ret;
        }
    }
}
