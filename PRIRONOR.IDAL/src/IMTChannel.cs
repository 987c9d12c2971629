using System.Data.SqlClient;
using PRIRONOR.Model;
namespace PRIRONOR.IDAL
{
    /// <summary>
    /// 主频道分类
    /// </summary>
    public abstract class IMTChannel
    {
        /// <summary>
        /// 主站频道导航。
        /// </summary>
        /// <param name="_channelId">主站频道ID</param>
        /// <param name="_type">类型（admin：快速添加）</param>
        /// <returns>string返回值</returns>
        public abstract string ChannelNavigation(string _channelId, string _type);

        /// <summary>
        /// 得到当前主频道的派生图片名
        /// </summary>
        /// <param name="_channelId">主频道ID</param>
        /// <returns>查询结果集</returns>
        public abstract string GetPicNameFront(string _channelId);


        /// <summary>
        /// 得到主频道的名字
        /// </summary>
        /// <returns>查询结果集</returns>
        public abstract string GetChannelCaseName(string _channelId);
    }
}
