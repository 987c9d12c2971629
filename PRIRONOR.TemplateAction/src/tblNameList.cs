/*
 * Static helpers that map public aliases to real table and column names through two configuration
 * strings, strip listed keywords from where-clause text, and read request data for building links
 * and substituting values. tblNames holds comma-separated 'alias|table' pairs. colNames holds
 * '$'-separated entries of the form 'table#alias|column,alias|column...', where the first pair
 * names the key column. The lookups catch their own exceptions and fall back to an empty string,
 * so a missing or malformed entry yields "" instead of an error. GetWhere runs replaceStr and then
 * alias substitution, and GetColName finishes with GetNoRepeatStr.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Linq;
using System.Web;
using System.Text.RegularExpressions;
using System.Text;

namespace PRIRONOR.TemplateAction
{
public class tblNameList
{
    /// <summary>
    /// Both strings are read once, on first use of the type. If either connection-string entry is
    /// absent, the lookup returns null, .ConnectionString throws, and the type fails to initialise.
    /// </summary>
    private static readonly string colNames = ConfigurationManager.ConnectionStrings["colNameList"].ConnectionString;//表字段名称
    private static readonly string tblNames = ConfigurationManager.ConnectionStrings["tblNameList"].ConnectionString;//表名称
	public tblNameList()
	{
	}
    #region 获取表名
    /// <summary>
    /// 通过_val获取对应真是表名
    /// </summary>
    /// <param name="_val"></param>
    /// <returns></returns>
    public static string GetTBLName(string _val)
    {
        string realTBLName = "";
        try
        {
            // Contains is only a substring precheck; the loop needs an exact alias match, so 'a'
            // against 'ab|T1,a|T2' skips the first pair and returns 'T2'. No match, a null value
            // or a matching pair without '|' all return "".
            if (tblNames.Contains(_val))
            {
                string[] pairs = tblNames.Split(',');
                string pair = "";
                for (int e = 0; e < pairs.Length; e++)
                {
                    pair = pairs[e];
                    if (pair.Split('|')[0].Equals(_val))
                    {
                        realTBLName = pair.Split('|')[1];
                        break;
                    }
                }
            }
        }
        catch
        { }
        return realTBLName;
    } 
    #endregion

    #region 获取列名
    /// <summary>
    /// 通过_colVal获取对应真实的列名称
    /// </summary>
    /// <param name="_colVal"></param>
    /// <returns></returns>
    public static string GetColName(string _colVal, string _tblName)
    {
        string colName = "";
        try
        {
            StringBuilder columns = new StringBuilder();
            if ((!string.IsNullOrEmpty(_colVal)) && (!string.IsNullOrEmpty(_tblName)))
            {
                string[] tableEntries = colNames.Split('$');
                string tableEntry = "", columnPair = "", alias = "";
                for (int e = 0; e < tableEntries.Length; e++)
                {
                    tableEntry = tableEntries[e];
                    // Only the first entry whose table key equals _tblName is used, because of the
                    // break below.
                    if (_tblName.Equals(tableEntry.Split('#')[0]))
                    {
                        // Aliases are resolved in request order against that table's pairs, and an
                        // alias with no pair is dropped.
                        string[] aliases = _colVal.Split(',');
                        for (int i = 0; i < aliases.Length; i++)
                        {
                            alias = aliases[i];
                            string[] columnPairs = tableEntry.Split('#')[1].Split(',');
                            for (int j = 0; j < columnPairs.Length; j++)
                            {
                                columnPair = columnPairs[j];
                                if (alias.Equals(columnPair.Split('|')[0]))
                                {
                                    columns.Append("," + columnPair.Split('|')[1]);
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }
            // Strip the leading comma, then deduplicate when more than one column remains, which
            // also sorts them: 'b,a,b' mapped to 'cB,cA,cB' ends as 'cA,cB'.
            colName = columns.ToString();
            if (colName.Length > 1)
            {
                colName = colName.Substring(1);
            }
            if (!string.IsNullOrEmpty(colName))
            {
                if (colName.Contains(","))
                {
                    colName = GetNoRepeatStr(colName);
                }
            }
        }
        catch
        { }
        return colName;
    } 
    #endregion

    #region 通过tblName获取对应的KeyName
    /// <summary>
    /// 通过tblName获取对应的KeyName
    /// </summary>
    /// <param name="_tblName"></param>
    /// <returns></returns>
    public static string GetKeyName(string _tblName)
         {
             string keyName = "";
             try
             {
                 if (!string.IsNullOrEmpty(_tblName))
                 {
                     foreach (string tableEntry in colNames.Split('$'))
                     {
                         if (_tblName.Equals(tableEntry.Split('#')[0]))
                         {
                             // The key column is the real name in the first alias|column pair of
                             // the table's entry. An entry without '#' or '|' throws and yields
                             // "".
                             keyName = tableEntry.Split('#')[1].Split(',')[0].Split('|')[1];
                             break;
                         }
                     }
                 }
             }
             catch
             { }
             return keyName;
         } 
        #endregion

    #region 替换WHERE

    public static string replaceStr(string inputString)
    {

        // Each word is matched as literal text, ignoring case (it is escaped, so '+' is not a
        // quantifier). It is removed wherever it occurs, including inside longer words, so
        // 'expires' loses 'exp'.
        string forbiddenWords = "document.write|;|dynsrc|exp|import|behavior|framset|object|embed|eval|+adw-|+ad4-|redirect|echo|cmd=|create|drop|abs|unicode|cmdshel|db_name|net user|exec|insert|xp_cmdshell|sysobjects|select|delete|update|count|chr|mid|master|net localgroup|truncate|declare|col_name|object_id|xtype|where|nchar|script";
        string before;
        // Passes repeat until nothing changes, because a removal can join the remaining characters
        // into a new match: 'selselectect' becomes 'select' after one pass and '' after the next.
        do
        {
        before = inputString;
        foreach (string word in forbiddenWords.Split(char.Parse("|")))
        {
            try
            {
                Regex r = new Regex(Regex.Escape(word), RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);
                inputString = r.Replace(inputString.Trim(), "");
            }
            catch { }
        }
        }
        while (before != inputString);
        return inputString.Trim();
    }
    #endregion

    #region 获取WHERE条件
    /// <summary>
    /// 获取WHERE条件，将列别名替换为真实列名
    /// </summary>
    /// <param name="_where"></param>
    /// <returns></returns>
    public static string GetWhere(string _where, string realTBLName)
    {
        string whereVal = _where;
        if (!string.IsNullOrEmpty(whereVal))
        {
            try
            { whereVal = replaceStr(whereVal); }
            catch
            { }

            // Without a table key only the keyword filtering is applied.
            if (!string.IsNullOrEmpty(realTBLName))
            {
                string[] tableEntries = colNames.Split('$');
                string tableEntry = "", columnPair = "";
                for (int e = 0; e < tableEntries.Length; e++)
                {
                    tableEntry = tableEntries[e];
                    if (realTBLName.Equals(tableEntry.Split('#')[0]))
                    {
                        string[] columnPairs = tableEntry.Split('#')[1].Split(',');
                        for (int i = 0; i < columnPairs.Length; i++)
                        {
                            columnPair = columnPairs[i];
                            // Placeholders are written as |alias|, so with the pair 'a|cA' the
                            // text '|a|=1' becomes 'cA=1'. Filtering runs first, so the removed
                            // keywords are gone before substitution.
                            whereVal = whereVal.Replace("|" + columnPair.Split('|')[0] + "|", columnPair.Split('|')[1]);
                        }
                        break;
                    }
                }
            }
        }
        return whereVal;
    } 
    #endregion

        #region 获取QueryString(a=;b=)，多参数时请用","隔开
        /// <summary>
        /// 获取QueryString(_qsval)
        /// </summary>
        /// <returns></returns>
        public static string GetUrl()
        {
            string retValue = "";

            #region
            string qsStr = HttpContext.Current.Request.ServerVariables["QUERY_STRING"];
            string pinfo = HttpContext.Current.Request.ServerVariables["PATH_INFO"];
            if (!string.IsNullOrEmpty(qsStr))
            {
                retValue = pinfo + "?" + qsStr;
            }
            else
            {
                retValue = pinfo;
            }

            // The character class matches '?', '&' or '|' in front of 'page=' and digits.
            string patten = @"[\?|\&]page\=\d+";
            if (Regex.IsMatch(retValue, patten))
            {
                try
                {
                    // A leading page parameter followed by others keeps its '?':
                    // '/l.aspx?page=3&id=5' becomes '/l.aspx?id=5'. The next replace drops a
                    // trailing or sole one, so '/l.aspx?id=5&page=3' becomes '/l.aspx?id=5' and
                    // '/l.aspx?page=3' becomes '/l.aspx'.
                    retValue = Regex.Replace(retValue, @"\?page\=\d+\&", "?");
                    retValue = Regex.Replace(retValue, patten, "");
                }
                catch
                { }
            }
            #endregion

            return retValue;
        }

        /// <summary>
        /// 通过获取QueryString(a=;b=)，多参数时请用","隔开
        /// </summary>
        /// <param name="_wval">将要替换@XX@字段</param>
        /// <param name="_qsval">获取QueryString值</param>
        /// <returns></returns>
        public static string GetQueryStringParams(string _wval, string _qsval)
        {
            string qsStr = HttpContext.Current.Request.ServerVariables["QUERY_STRING"];

            #region
            // For each requested name, the first query pair with that exact key supplies the raw
            // value, without URL decoding: _wval 'id=@id@', _qsval 'id' and query 'id=5&x=1' give
            // 'id=5'. An absent name, or a matching pair without '=', leaves its placeholder
            // unchanged.
            foreach (string name in _qsval.Split(','))
            {
                foreach (string pair in qsStr.Split('&'))
                {
                    if (name.Equals(pair.Split('=')[0]))
                    {
                        try
                        {
                            _wval = _wval.Replace("@" + name + "@", pair.Split('=')[1]);
                        }
                        catch
                        { }
                        break;
                    }
                }
            }
            #endregion

            return _wval;
        }
        #endregion


        #region 获取无重复字符串
        /// <summary>
        /// 获取无重复字符串
        /// </summary>
        /// <param name="_str"></param>
        /// <returns></returns>
        public static string GetNoRepeatStr(string _str)
             {
                 string retStr = "";
                 try
                 {
                     if (!string.IsNullOrEmpty(_str))
                     {
                         int   _i = 0;
                         ArrayList _list = new ArrayList();
                         foreach (string i in _str.Split(','))
                         {
                             _list.Add(i);
                         }
                         // Sorting puts equal items next to each other, and the loop then jumps i
                         // to the last copy of each value, so each distinct item is appended once:
                         // 'b,a,b' sorts to a,b,b and yields 'a,b'.
                         _list.Sort();
                         for (int i = 0; i < _list.Count; i++)
                         {
                             _i = _list.LastIndexOf(_list[i]);
                             i = _i;
                             retStr += "," + _list[_i];
                         }
                         if (retStr.Length > 1)
                         {
                             retStr = retStr.Substring(1);
                         }
                     }
                 }
                 catch { }
                 return retStr;
             } 
        #endregion

        #region 获取会员名
        /// <summary>
        /// 通过会员ID(MT_User.u_ID)获取会员名，没有该会员时返回空字符串
        /// </summary>
        /// <param name="_uid"></param>
        /// <returns></returns>
        public static string getusername(int _uid)
        {
            // The id is passed as a SQL parameter, and Convert.ToString turns a null result into
            // an empty string.
            object name = PRIRONOR.DBUtility.SqlHelper.ExecuteScalar(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, System.Data.CommandType.Text, "select top 1 u_Name from MT_User where u_ID=@u_ID", new System.Data.SqlClient.SqlParameter("@u_ID", _uid));
            return Convert.ToString(name);
        }
        #endregion
}
}
