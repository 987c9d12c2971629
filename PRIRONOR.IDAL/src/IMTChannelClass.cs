using System.Data;
using System.Data.SqlClient;
using PRIRONOR.Model;

namespace PRIRONOR.IDAL
{
    /// <summary>
    /// 频道的分类管理
    /// </summary>
    public abstract class IMTChannelClass
    {
        /// <summary>
        /// 添加频道的分类
        /// </summary>
        /// <param name="__chnClassName">频道分类名称</param>
        /// <param name="__classParentID">父频道分类ID</param>
        /// <param name="__ClassDes">描述</param>
        /// <param name="_classChannel">频道值分类ID（如：视频、音频、新闻、文本）</param>
        public abstract int AddChannelClass(string __chnClassName, int __classParentID, string __ClassDes, int _classChannel);

        /// <summary>
        /// 快速编辑频道的分类
        /// </summary>
        /// <param name="_classID">频道分类名</param>
        /// <param name="_parentID">父频道分类ID</param>
        /// <param name="_channelID">频道值分类ID（如：视频、音频、新闻、文本）</param>
        /// <returns></returns>
        public abstract int UpdateChannelClassSimple(string _classID, string _parentID, string _channelID);

        /// <summary>
        /// 编辑频道的分类
        /// </summary>
        /// <param name="_classID">频道分类名</param>
        /// <param name="_className">频道分类名</param>
        /// <param name="_classDes">频道分类描述</param>
        public abstract int UpdateChannelClassDetail(string _classID, string _className, string _classDes);

        /// <summary>
        /// 删除频道的分类
        /// </summary>
        /// <param name="_classID">频道分类名</param>
        public abstract int DeleteChannelClass(string _classID);

        /// <summary>
        /// 查询主频道分类
        /// </summary>
        /// <param name="channelId">频道ID</param>
        /// <returns>返回查询的DataReader</returns>
        public abstract SqlDataReader SelectChannelClass_Reader(string channelId);

        /// <summary>
        /// 得到当前频道分类的详细信息
        /// </summary>
        /// <param name="_classID">频道分类ID名</param>
        /// <returns>查询结果集</returns>
        public abstract TBClass GetSingleClassInfo(string _classID);

        /// <summary>
        /// 得到商品分类(MT_Proclass)的详细信息
        /// </summary>
        public abstract TBClass GetProClassInfo(string _classID);

        /// <summary>
        /// 查询主频道分类
        /// </summary>
        public abstract DataSet SelectChannelClass(string _channelID);

        /// <summary>
        /// 绑定主频道分类
        /// </summary>
        public abstract void BindDropDownList_Class(string channelId, System.Web.UI.WebControls.DropDownList dlist, SqlDataReader dr);

        /// <summary>
        /// 获得分类列表
        /// </summary>
        /// <param name="item">顶数</param>
        /// <returns></returns>
        public abstract System.Collections.Generic.IList<TBClass> GetClassList(int item);
    }
}
