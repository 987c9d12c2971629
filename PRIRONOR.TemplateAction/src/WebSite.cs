/*
 * Maps a request host name to a site id from MT_Config, falling back to site 1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;

namespace PRIRONOR.TemplateAction
{
    /// <summary>
    /// 站点(MT_Config 中的一行)
    /// </summary>
    public class WebSite
    {
        /// <summary>
        /// 由访问的主机名找出网址(webUrl)中含有它的站点 id，找不到或出错时为主站 1
        /// </summary>
        public static int GetWebSiteID(string _host)
        {
            if (!string.IsNullOrEmpty(_host))
            {
                try
                {
                    // The host is a parameter wrapped in % wildcards, so a match anywhere in
                    // webUrl counts. When several rows match, the smallest id wins.
                    object id = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 id from MT_Config where webUrl like @host order by id", new SqlParameter("@host", "%" + _host + "%"));
                    if (id != null && id != DBNull.Value)
                    {
                        return Convert.ToInt32(id);
                    }
                }
                catch
                { }
            }
            // An empty host, no match, a NULL id or any database error all end here.
            return 1;
        }
    }
}
