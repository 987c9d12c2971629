/*
 * Builds an HTML navigation strip and looks up per-channel values in the MT_InforChannel table,
 * keyed by a channel ID that arrives as a string and is parsed to int before going into the SQL
 * text. ChannelNavigation reads the channel name and the bz column and joins them into relative
 * links. GetChannelCaseName reads the same bz column and falls back to the same fixed default
 * label. GetPicNameFront returns MT_DirName. The methods share no state, and each lookup runs its
 * own SqlHelper call.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using PRIRONOR.DBUtility;
using PRIRONOR.IDAL;

namespace PRIRONOR.DAL
{
    /// <summary>
    /// 频道管理类
    /// </summary>
    public class MTChannel : IMTChannel
    {

        /// <summary>
        /// 添加新闻的提示信息
        /// </summary>
        /// <param name="_channelId">频道ID</param>
        /// <param name="_type">类别</param>
        /// <returns>频道管理的提示信息</returns>
        public override string ChannelNavigation(string _channelId, string _type)
        {
            // This stays empty and is returned as-is when the ID is null or empty, or when any
            // lookup or parse fails, because the catch below discards the exception.
            string msg = "";
            //得到频道名称
            try
            {
                if (!string.IsNullOrEmpty(_channelId))
                {
                    // int.Parse throws for non-numeric input such as "abc". The catch turns that
                    // into an empty result.
                    string sql = "Select MT_Name from MT_InforChannel where MT_ID=" + int.Parse(_channelId);
                    // If the scalar comes back null, ToString throws and the method returns the
                    // empty string.
                    string channelCase = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql).ToString();
                    //得到频道等级
                    string channelLevel = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select bz from MT_InforChannel where MT_ID=" + int.Parse(_channelId)).ToString();
                    // A DBNull bz value turns into "" through ToString, so it also gets the
                    // default label. That label becomes the noun in the manage and add links.
                    if (string.IsNullOrEmpty(channelLevel))
                    {
                        channelLevel = "信息";
                    }
                    // With "class", the class links are relative to the current folder and the
                    // article links climb to ../Article. With any other value, the class links
                    // climb to ../Class and the article links stay relative.
                    if (_type == "class")
                    {
                        msg = "&nbsp;<font color='red'><b>" + channelCase + "</b></font>的信息|类别管理&nbsp;【&nbsp;";
                        msg = msg + " <a href='Channel_Class_Manage.aspx?channelID=" + _channelId + "'>类别列表</a>&nbsp;&nbsp;&nbsp;<a href='Channel_Class_Add.aspx?channelID=" + _channelId + "'>添加类别</a>&nbsp;&nbsp;";
                        // For channel IDs 1, 2 and 5 the article manage and add links are left
                        // out. The test compares the raw string, so "01" does not match and still
                        // gets the links.
                        if (_channelId != "1" && _channelId != "2" && _channelId != "5")
                        {
                            msg = msg + "&nbsp;<a href='../Article/Article_Manage.aspx?channelID=" + _channelId + "'>" + channelLevel + "管理</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href='../Article/Add_Article.aspx?channelID=" + _channelId + "'>添加" + channelLevel + "</a>&nbsp;";
                        }
                        // This closes the bracket opened in the first line of msg.
                        msg = msg + "】";
                    }
                    else
                    {
                        msg = "&nbsp;<font color='red'><b>" + channelCase + "</b></font>的信息|类别管理&nbsp;【&nbsp;";
                        msg = msg + "<a href='../Class/Channel_Class_Manage.aspx?channelID=" + _channelId + "'>类别列表</a>&nbsp;&nbsp;&nbsp;<a href='../Class/Channel_Class_Add.aspx?channelID=" + _channelId + "'>添加类别</a>&nbsp;&nbsp;";
                        // This is the same exclusion as in the "class" branch, with the same
                        // raw-string comparison.
                        if (_channelId != "1" && _channelId != "2" && _channelId != "5")
                        {
                            msg = msg + "&nbsp;<a href='Article_Manage.aspx?channelID=" + _channelId + "'>" + channelLevel + "管理</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href='Add_Article.aspx?channelID=" + _channelId + "'>添加" + channelLevel + "</a>&nbsp;";
                        }
                        msg = msg + "】";
                    }

                }
            }
            catch
            {
                //do nothing
            }
            return msg;
        }

        /// <summary>
        /// 得到要访问的图片的扩展名之前的相对路径,并不提供路径+文件名的组合
        /// </summary>
        /// <param name="_channelId">频道的ID</param>
        /// <returns>路径集合</returns>
        public override string GetPicNameFront(string _channelId)
        {
            string _str = "";
            // There is no catch here, so a non-numeric ID, a failed query, or a DBNull value that
            // cannot be cast to string reaches the caller.
            _str = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "Select MT_DirName from MT_InforChannel where MT_ID=" + int.Parse(_channelId));
            return _str;
        }

        /// <summary>
        /// 通过提供频道ID获取频道名称
        /// </summary>
        /// <param name="_channelId">频道ID</param>
        /// <returns>对应的频道名称</returns>
        public override string GetChannelCaseName(string _channelId)
        {
            string channelName = "";
            // This reads the bz column, like the level lookup in ChannelNavigation. Null, empty
            // and failing lookups all end with the default label.
            try
            {
                //取出频道名称
                channelName = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select bz from MT_InforChannel where MT_ID=" + int.Parse(_channelId));
                if (string.IsNullOrEmpty(channelName))
                {
                    channelName = "信息";
                }
            }
            catch
            {
                // The direct string cast throws for a DBNull column. That case also lands here and
                // gets the default label.
                channelName = "信息";
            }
            return channelName;
        }
    }
}
