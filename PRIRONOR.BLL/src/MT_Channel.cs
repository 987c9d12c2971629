/*
 * Looks up channel display data (a navigation string, the picture folder and the channel name) by
 * passing each call to a data-access object from DataAccess.CreateMTChannel.
 */
using PRIRONOR.IDAL;
using PRIRONOR.DALFactory;

namespace PRIRONOR.BLL
{
    public class MT_Channel
    {
        /// <summary>
        /// There is one data-access object per instance, created at construction.
        /// </summary>
        private IMTChannel IDAL = DataAccess.CreateMTChannel();
        /// <summary>
        ///说明：频道信息数据[当前位置：channel_article.aspx >> 模型管理 >> 文章管理]
        /// </summary>
        /// <param name="_channelId">根据频道编号来确定</param>
        /// <param name="_type">文章、图片、产品等</param>
        /// <returns></returns>
        public string ChannelNavigation(string _channelId, string _type)
        {
            return IDAL.ChannelNavigation(_channelId,_type);
        }
        /// <summary>
        /// 获取图片存储目录
        /// </summary>
        /// <param name="_channelId">频道编号</param>
        /// <returns></returns>
        public string GetPicNameFront(string _channelId)
        {
            // The channel id stays a string here and is passed on as given.
            return IDAL.GetPicNameFront(_channelId);
        }
        /// <summary>
        /// 获取频道列表当前编辑的频道名称
        /// </summary>
        /// <param name="_channelId">频道编号</param>
        /// <returns></returns>
        public string GetChannelCaseName(string _channelId)
        {
            return IDAL.GetChannelCaseName(_channelId);
        }
    }
}
