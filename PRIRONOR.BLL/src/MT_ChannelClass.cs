/*
 * Manages channel categories, each of which can have a parent category and belongs to a channel,
 * by adding, listing, fetching, updating and deleting them. Listing comes in three forms: a
 * DataSet, an open SqlDataReader and a model list. One further method fills a Web Forms
 * DropDownList. Every call is passed to a data-access object from DataAccess.CreateMTChannelClass.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Collections;
using System.Collections.Generic;
using PRIRONOR.Model;
using PRIRONOR.DALFactory;
using PRIRONOR.IDAL;

namespace PRIRONOR.BLL
{
    /// <summary>
    /// 说明：频道类别管理[channel_articleClass.aspx页面]
    /// </summary>
    public class MT_ChannelClass
    {
        /// <summary>
        /// Each instance creates its own data-access object when it is constructed.
        /// </summary>
        private IMTChannelClass IDAL = DataAccess.CreateMTChannelClass();
        /// <summary>
        /// 说明：添加频道类别
        /// </summary>
        /// <param name="__chnClassName">频道类别名称</param>
        /// <param name="__classParentID">父类ID</param>
        /// <param name="__ClassDes">频道类别简介</param>
        /// <param name="_classChannel">所属频道数</param>
        /// <returns>返回执行结果</returns>
        public int AddChannelClass(string __chnClassName, int __classParentID, string __ClassDes, int _classChannel)
        {
            // The int returned is whatever the data layer reports for the insert.
            return IDAL.AddChannelClass(__chnClassName, __classParentID, __ClassDes, _classChannel);
        }
        /// <summary>
        /// 说明：获取频道类别表
        /// </summary>
        /// <returns>返回频道类别数据</returns>
        public DataSet SelectChannelClass(string _channelID)
        {
            return IDAL.SelectChannelClass(_channelID);
        }
        /// <summary>
        /// 以reader形式返回频道类别数据
        /// </summary>
        /// <param name="_channelID">频道ID</param>
        /// <returns>reader形式的数据流</returns>
        public SqlDataReader SelectChannelClass_Reader(string _channelID)
        {
            // A SqlDataReader keeps its connection in use until it is closed, so the caller must
            // close the reader when done with it.
            return IDAL.SelectChannelClass_Reader(_channelID);
        }
        /// <summary>
        ///获取单参数类别对象
        /// </summary>
        /// <param name="_classID">类别编号</param>
        /// <returns>返回指定参数类别对象</returns>
        public PRIRONOR.Model.TBClass GetSingleClassInfo(string _classID)
        {
            return IDAL.GetSingleClassInfo(_classID);
        }

        /// <summary>
        /// 说明：得到商品分类对象
        /// </summary>
        public PRIRONOR.Model.TBClass GetProClassInfo(string _classID)
        {
            return IDAL.GetProClassInfo(_classID);
        }
        /// <summary>
        /// 删除指定类别ID，父类或者子类通用
        /// </summary>
        /// <param name="_classID">参数类别ID</param>
        /// <returns>返回删除结果</returns>
        public int DeleteChannelClass(string _classID)
        {
            return IDAL.DeleteChannelClass(_classID);
        }
        /// <summary>
        /// 编辑简单面板参数类别[通用更新幻灯分组MT_SlideGroup]
        /// 2013.7.31增加频道编号，为了实现幻灯模块的通用化需求【2013.7.30】
        /// </summary>
        /// <param name="_classID">类别编号</param>
        /// <param name="_parentID">父级编号</param>
        /// <param name="_channelID">频道编号，为0时，数据表名变为MT_SlideGroup，反之另外</param>
        /// <returns></returns>
        public int UpdateChannelClassSimple(string _classID, string _parentID, string _channelID)
        {
            return IDAL.UpdateChannelClassSimple(_classID, _parentID, _channelID);
        }
        /// <summary>
        /// 编辑详细面板参数类
        /// </summary>
        /// <param name="_classID">类别编号</param>
        /// <param name="_className">类别名称</param>
        /// <param name="_classDes">类别简介</param>
        /// <returns></returns>
        public int UpdateChannelClassDetail(string _classID, string _className, string _classDes)
        {
            // The parent id is not part of this call; UpdateChannelClassSimple is the method that
            // takes it.
            return IDAL.UpdateChannelClassDetail(_classID, _className, _classDes);
        }
        /// <summary>
        /// 分频道绑定类别列表。
        /// </summary>
        /// <param name="channelId">频道编号</param>
        /// <param name="dlist">类别列表</param>
        /// <param name="dr">datareader数据流</param>
        public void BindDropDownList_Class(string channelId, DropDownList dlist, SqlDataReader dr)
        {
            // The given DropDownList and reader go straight to the data layer, which fills the
            // control for the channel.
            IDAL.BindDropDownList_Class(channelId, dlist, dr);
        }

        public IList<PRIRONOR.Model.TBClass> GetClassList(int item)
        {
            // Returns a model list rather than a DataSet; what item selects is decided by the data
            // layer.
            return IDAL.GetClassList(item);
        }
    }
}
