/*
 * Abstract contract for channel classes and product classes: adding, updating, deleting and
 * fetching them as TBClass objects, a DataSet, raw SqlDataReader streams or a filled DropDownList.
 * The reader-returning members tie callers to ADO.NET, and BindDropDownList_Class takes such a
 * reader as input.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using DalvoDor.Model;
using System.Collections.Generic;
using System.Web.UI;

namespace DalvoDor.IDAL
{
    public abstract class IMTChannelClass
    {

        /// <summary>
        /// Here catalogID is an int, while both update methods take it as a string.
        /// </summary>
        public abstract int AddChannelClass(string channelName, int catalogID, string keyword,
            int type,int channleSort);

        //增加一条记录
        public abstract int AddProClass(string className, int channleName, int indexisshow, int remark);


        public abstract int UpdateChannelClassSimple(string channelName, string catalogID, string id);


        public abstract int UpdateChannelClassDetail(string channelName, string catalogID, string id);


        /// <summary>
        /// This takes a list of ids in one string, while DeleteProClass takes a single id.
        /// </summary>
        public abstract int DeleteChannelClass(string idList);

        public abstract int  DeleteProClass(string id);


        /// <summary>
        /// Returns a live SqlDataReader, so the caller must read it and close it, because its
        /// connection stays busy while it is open.
        /// </summary>
        public abstract SqlDataReader SelectChannelClass_Reader(string id);
        public abstract SqlDataReader SelectChannelClass_Readerlist(string channelID);
        //设置分类信息与属性值
        public abstract TBClass GetSingleClassInfo(string id);

        /// <summary>
        /// Returns the same TBClass type as GetSingleClassInfo, but is declared as a separate
        /// lookup.
        /// </summary>
        public abstract TBClass GetProClassInfo(string id);
        //设置类别列表
        public abstract DataSet SelectChannelClass(string sqlGetValue);



        // 绑定类别下拉菜单
        public abstract void BindDropDownList_Class(string id, DropDownList ddlObject, SqlDataReader rsInfo);
        // 填充类别列表
        public abstract IList<TBClass> GetClassList(int channelID);


    }
}
