/*
 * Data access for a tree of classes within channels. Inserts, lists, deletes and updates call
 * sp_Class_* stored procedures, while single-class lookups run inline SQL against the Class or
 * MT_Proclass table. Write methods return the procedure's RETURN value, read from a ReturnValue
 * parameter. They map missing input or any exception to a fixed code that differs per method: -1
 * for add, 2 for delete and 1 for both updates. SelectChannelClass_Reader hands an open
 * SqlDataReader to its caller, and BindDropDownList_Class consumes and closes such a reader to
 * fill a DropDownList.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using PRIRONOR.DBUtility;
using PRIRONOR.IDAL;
using PRIRONOR.Model;
using System.Collections.Generic;

namespace PRIRONOR.DAL
{
    /// <summary>
    /// 频道类别数据操作类
    /// </summary>
    public class MTChannelClass : IMTChannelClass
    {

        /// <summary>
        /// 增加一个频道类
        /// </summary>
        /// <param name="__chnClassName">字符串型的类名称</param>
        /// <param name="__classParentID">整数型,类所属的父类ID</param>
        /// <param name="__ClassDes">字符串型,类的描述</param>
        /// <param name="_classChannel">整数型的,类所属的频道ID</param>
        /// <returns>-1:失败 1:成功 2:成功</returns>
        public override int AddChannelClass(string __chnClassName, int __classParentID, string __ClassDes, int _classChannel)
        {
            try
            {

                // The values below are assigned by array index, so @ReturnPara must stay at index
                // 4 for the result read to work.
                SqlParameter[] parameters = {
					new SqlParameter("@Class_Name", SqlDbType.VarChar,50),
					new SqlParameter("@Parent_ID", SqlDbType.Int),
					new SqlParameter("@Class_Des", SqlDbType.VarChar,1000),
					new SqlParameter("@Channel_ID",SqlDbType.Int),
					new SqlParameter("@ReturnPara",SqlDbType.Int)
					};
                parameters[0].Value = __chnClassName;
                parameters[1].Value = __classParentID;
                parameters[2].Value = __ClassDes;
                parameters[3].Value = _classChannel;
                // After execution this parameter holds whatever sp_Class_Insert returned. The
                // documented codes are 1 and 2 for success.
                parameters[4].Direction = ParameterDirection.ReturnValue;
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Class_Insert", parameters);
                // If the value is null, the unboxing cast throws and the catch returns -1.
                return (int)parameters[4].Value;
            }
            catch
            {
                // -1 covers connection, procedure and cast failures alike, so the caller cannot
                // tell them apart.
                return -1;
            }

        }
        /// <summary>
        /// 访问指定频道的频道类数据
        /// </summary>
        /// <param name="_channelID">频道ID</param>
        /// <returns>类集合</returns>
        public override DataSet SelectChannelClass(string _channelID)
        {
            // The DataSet has no tables when the ID is empty, non-numeric or the call fails. Code
            // that indexes Tables[0] on this result throws.
            DataSet ds = new DataSet();
            try
            {
                if (!string.IsNullOrEmpty(_channelID))
                {
                    SqlParameter param = new SqlParameter("@Channel_ID", SqlDbType.Int);
                    // Convert.ToInt32 throws FormatException for text such as "x". The catch
                    // swallows it.
                    param.Value = Convert.ToInt32(_channelID);
                    ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Class_Select", param);
                }
            }
            catch
            { }
            return ds;
        }

        /// <summary>
        /// 得到指定频道的类的DataReader读取器
        /// </summary>
        /// <param name="channelId">频道ID</param>
        /// <returns>Null=出现异常 其它=成功</returns>
        public override SqlDataReader SelectChannelClass_Reader(string channelId)
        {
            // The returned reader is open and is not disposed here, so the caller owns it and must
            // close it. BindDropDownList_Class does this.
            try
            {
                if (!string.IsNullOrEmpty(channelId))
                {
                    SqlParameter param = new SqlParameter("@Channel_ID", SqlDbType.Int);
                    param.Value = Convert.ToInt32(channelId);
                    SqlDataReader _read;
                    _read = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Class_Select", param);
                    return _read;
                }
                else
                {
                    // null is returned for empty input as well as for failures, so callers must
                    // check for null before reading.
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 得到指定ID的TBC
        /// </summary>
        /// <param name="_classID">类ID</param>
        /// <returns></returns>
        public override TBClass GetSingleClassInfo(string _classID)
        {
            // This reads from the Class table. Only the table name differs from GetProClassInfo.
            return GetClassInfo("Class", _classID);
        }

        public override TBClass GetProClassInfo(string _classID)
        {
            // This reads from MT_Proclass through the same column mapping as the Class table.
            return GetClassInfo("MT_Proclass", _classID);
        }

        /// <summary>
        /// The table name is concatenated into the SQL, so it should only ever be one of the fixed
        /// names passed by the two wrappers above.
        /// </summary>
        private TBClass GetClassInfo(string table, string _classID)
        {
            // A default TBClass comes back when the ID is empty, non-numeric or unmatched, or when
            // the query fails.
            TBClass tbc = new TBClass();
            try
            {
                if (!string.IsNullOrEmpty(_classID))
                {
                    using (SqlDataReader _read = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from " + table + " where Class_ID=" + int.Parse(_classID)))
                    {
                        // If several rows match, each one replaces tbc, so the last row read wins.
                        while (_read.Read())
                        {
                        	// Each column is read by name through GetSafeData and passed to the
                        	// eight-argument constructor in this fixed order.
                        	tbc = new TBClass(GetSafeData.ValidateDataReader_N(_read,"Class_ID"),GetSafeData.ValidateDataReader_S(_read,"Class_Name"),GetSafeData.ValidateDataReader_N(_read,"Parent_ID"),GetSafeData.ValidateDataReader_S(_read,"Class_Path"),GetSafeData.ValidateDataReader_N(_read,"Class_Depth"),GetSafeData.ValidateDataReader_N(_read,"Class_Order"),GetSafeData.ValidateDataReader_S(_read,"Class_Des"),GetSafeData.ValidateDataReader_N(_read,"Channel_ID"));
                        }
                        _read.Close();
                    }
                }
            }
            catch
            {
                //do nothing
            }
            return tbc;
        }
        /// <summary>
        /// 删除某个类
        /// </summary>
        /// <param name="_classID">类ID</param>
        /// <returns>2:出现异常 其它成功</returns>
        public override int DeleteChannelClass(string _classID)
        {
            try
            {
                if (!string.IsNullOrEmpty(_classID))
                {
                    SqlParameter[] parameters = {
					new SqlParameter("@Class_ID", SqlDbType.Int),
					new SqlParameter("@ReturnPara",SqlDbType.Int)
					};
                    // A non-numeric ID throws here and is reported as 2 by the catch.
                    parameters[0].Value = Convert.ToInt32(_classID);
                    parameters[1].Direction = ParameterDirection.ReturnValue;
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Class_Delete", parameters);
                    return (int)parameters[1].Value;
                }
                else
                {
                    // Empty input gets the same code as an exception.
                    return 2;
                }
            }
            catch
            {
                return 2;
            }
        }

        /// <summary>
        ///	简单地修改某个类，仅修改类的父类和频道类信息
        /// </summary>
        /// <param name="_classID">类ID</param>
        /// <param name="_parentID">父类ID</param>
        /// <param name="_channelID">频道ID</param>
        /// <returns>1:异常 其它</returns>
        public override int UpdateChannelClassSimple(string _classID, string _parentID, string _channelID)
        {
            try
            {
                // All three IDs must be non-empty. Otherwise 1 is returned without calling the
                // database.
                if (!(string.IsNullOrEmpty(_classID) || string.IsNullOrEmpty(_parentID) || string.IsNullOrEmpty(_channelID)))
                {
                    SqlParameter[] parameters = {
					new SqlParameter("@Class_ID", SqlDbType.Int),
					new SqlParameter("@Parent_ID",SqlDbType.Int),
					new SqlParameter("@Channel_ID",SqlDbType.Int),
					new SqlParameter("@ReturnPara",SqlDbType.Int)
					};
                    parameters[0].Value = Convert.ToInt32(_classID);
                    parameters[1].Value = Convert.ToInt32(_parentID);
                    parameters[2].Value = Convert.ToInt32(_channelID);
                    parameters[3].Direction = ParameterDirection.ReturnValue;
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Class_Update_Simple", parameters);
                    // The procedure's own return code is passed back unchanged.
                    return (int)parameters[3].Value;
                }
                else
                {
                    return 1;
                }
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// 修改类的详细属性
        /// </summary>
        /// <param name="_classID">类ID</param>
        /// <param name="_className">类名称</param>
        /// <param name="_classDes">类描述</param>
        /// <returns>1:异常 其它</returns>
        public override int UpdateChannelClassDetail(string _classID, string _className, string _classDes)
        {
            try
            {
                // Only the ID and the name are required. The description is not checked and may be
                // empty.
                if (!(string.IsNullOrEmpty(_classID) || string.IsNullOrEmpty(_className)))
                {
                    SqlParameter[] parameters = {
					new SqlParameter("@Class_ID", SqlDbType.Int),
					new SqlParameter("@Class_Name",SqlDbType.VarChar,50),
					new SqlParameter("@Class_Des",SqlDbType.VarChar,1000),
					new SqlParameter("@ReturnPara",SqlDbType.Int)
					};
                    parameters[0].Value = Convert.ToInt32(_classID);
                    parameters[1].Value = _className;
                    parameters[2].Value = _classDes;
                    parameters[3].Direction = ParameterDirection.ReturnValue;
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Class_Update", parameters);
                    // The procedure's return code is passed back unchanged. Empty input and
                    // failures give 1.
                    return (int)parameters[3].Value;
                }
                else
                {
                    return 1;
                }
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// 绑定DropdownList控件
        /// </summary>
        /// <param name="channelId">频道ID</param>
        /// <param name="dlist">目标DropDownList控件</param>
        /// <param name="dr">数据源</param>
        public override void BindDropDownList_Class(string channelId, DropDownList dlist, SqlDataReader dr)
        {
            try
            {
                // Earlier items are cleared, and a fixed first entry with value "0" is placed
                // ahead of the class rows.
                dlist.Items.Clear();
                dlist.Items.Add(new ListItem("→顶级类别", "0"));
                while (dr.Read())
                {
                    string temp = "";
                    string mtemp = "";
                    // The indent is one full-width space per level below 1. Depth 3 runs i=1,2 and
                    // gives two spaces, while depth 1 or 0 gives none.
                    for (int i = 1; i < Convert.ToInt32(dr["Class_Depth"]); i++)
                    {
                        mtemp = mtemp + "　";
                    }
                    // Columns are read by position: index 1 becomes the text and index 0 the
                    // value. The reader's first two columns must therefore be the ID and then the
                    // name.
                    temp = mtemp + "┝" + dr[1].ToString();
                    dlist.Items.Add(new ListItem(temp, dr[0].ToString()));
                }
                // Closing the caller's reader is part of this method's contract. If an exception
                // occurs, the close is skipped and the items already added remain.
                dr.Close();
            }
            catch
            {
                //do nothing
            }
        }

        /// <summary>
        /// 返回指定栏目下的类别列表
        /// </summary>
        /// <param name="item">栏目标识</param>
        /// <returns></returns>
        public override IList< PRIRONOR.Model.TBClass> GetClassList(int item)
        {
            // An empty list is returned when the procedure fails. Items added before a mid-read
            // exception stay in the list.
            IList< PRIRONOR.Model.TBClass> list = new List<PRIRONOR.Model.TBClass>();
            try
            {
                SqlParameter[] parameters = {
					new SqlParameter("@item", SqlDbType.Int)
					};
                parameters[0].Value = item;
              
            	using (SqlDataReader  dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction,CommandType.StoredProcedure,"getClassList",parameters))
            	{
	                while (dr.Read())
	                {
                        // Only Class_Name, Class_ID and Channel_ID are filled. The other TBClass
                        // fields keep their defaults.
                        PRIRONOR.Model.TBClass classModel=new PRIRONOR.Model.TBClass();
                        classModel.Class_Name = GetSafeData.ValidateDataReader_S(dr, "Class_Name");
                        classModel.Class_ID = GetSafeData.ValidateDataReader_N(dr, "Class_ID");
                        classModel.Channel_ID = GetSafeData.ValidateDataReader_N(dr, "Channel_ID");
                        list.Add(classModel);
	                }
	                dr.Close();
            	}	
            }
            catch
            {
                //do nothing
            }
            return list;
        }

    }

}
