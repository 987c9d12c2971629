/*
 * Manages a two-level trade classification through stored procedures. Top-level classes use
 * sp_TradeClass_* and second-level classes use sp_TradeClassSec_*, and the overloads that take a
 * parent ID work on the second level. All IDs are sent as VarChar(50) strings, not integers. Only
 * ShowTradeClassName catches exceptions; the add, select, delete and update methods pass errors to
 * the caller. classList is separate: it reads rows of the Class table for one parent and channel
 * into fully filled TBClass models.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
using PRIRONOR.IDAL;
using PRIRONOR.Model;
using System.Collections.Generic;

namespace PRIRONOR.DAL
{
    /// <summary>
    /// 数据访问类:分类级别
    /// </summary>
    public class Trade_Class : ITrade_Class
    {
        /// <summary>
        /// 增加一个分类方法
        /// </summary>
        /// <param name="_className">类名称</param>
        public void Class_Add(string _className)
        {
            // The name is bound as VarChar(50) for sp_TradeClass_Add.
            SqlParameter param = new SqlParameter("@className", SqlDbType.VarChar, 50);
            param.Value = _className;
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_TradeClass_Add", param);
        }

        public void Class_Add(string _className, string _parentClassId)
        {
            // The parent ID ties the new second-level class to an existing top-level class.
            SqlParameter[] parameters = {
				new SqlParameter("@className", SqlDbType.VarChar,50),
                new SqlParameter("@parentClassId",SqlDbType.VarChar,50)
				};
            parameters[0].Value = _className;
            parameters[1].Value = _parentClassId;
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_TradeClassSec_Add", parameters);
        }

        /// <summary>
        /// 查询分类级别
        /// </summary>
        /// <returns>表</returns>
        public DataSet Class_Select()
        {
            DataSet ds = new DataSet();
            // The DataSet from SqlHelper replaces the empty one created above.
            ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_TradeClass_Select");
            return ds;
        }

        public DataSet Class_Select(string _parentClassId)
        {
            DataSet ds = new DataSet();
            // The procedure parameter is @parentId, while the add procedure uses @parentClassId.
            SqlParameter parent = new SqlParameter("@parentId", SqlDbType.VarChar, 50);
            parent.Value = _parentClassId;
            ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_TradeClassSec_Select", parent);
            return ds;
        }

        /// <summary>
        /// 删除指定的类别
        /// </summary>
        /// <param name="_classId">类ID</param>
        public void Class_Delete(string _classId)
        {
                // Only the top-level procedure runs here. ClassSec_Delete handles second-level
                // rows.
                SqlParameter param = new SqlParameter("@classId", SqlDbType.VarChar, 50);
                param.Value = _classId;
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_TradeClass_Delete", param);
        }

        public void ClassSec_Delete(string _classId)
        {
            // The ID is passed as text. What happens to related rows depends on
            // sp_TradeClassSec_Delete.
            SqlParameter param = new SqlParameter("@classId", SqlDbType.VarChar, 50);
            param.Value = _classId;
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_TradeClassSec_Delete", param);
        }

        /// <summary>
        /// 修改指定的类别
        /// </summary>
        /// <param name="_classId">类ID</param>
        /// <param name="_className">类名称</param>
        public void Class_Update(string _classId, string _className)
        {
            // The order matches the array indexes used just below.
            SqlParameter[] parameters = {
					new SqlParameter("@classId", SqlDbType.VarChar,50),
                    new SqlParameter("@className",SqlDbType.VarChar,50)
					};
            parameters[0].Value = _classId;
            parameters[1].Value = _className;
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_TradeClass_Update", parameters);
        }

        public void ClassSec_Update(string _classId, string _className)
        {
            // This has the same shape as Class_Update but targets the second-level procedure.
            SqlParameter[] parameters = {
				new SqlParameter("@classId", SqlDbType.VarChar,50),
                new SqlParameter("@className",SqlDbType.VarChar,50)
				};
            parameters[0].Value = _classId;
            parameters[1].Value = _className;
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_TradeClassSec_Update", parameters);
        }

        /// <summary>
        /// 显示贸易分类的名称
        /// </summary>
        /// <param name="_id">分类ID</param>
        /// <param name="_type">类型1=小类 其它=大类</param>
        /// <returns>类名称</returns>
        public string ShowTradeClassName(string _id, string _type)
        {
            // The result is empty when either argument is empty or the lookup throws. It is null
            // if the scalar itself comes back null.
            string className = "";
            try
            {
                if (!(string.IsNullOrEmpty(_id) || string.IsNullOrEmpty(_type)))
                {
                    string sql = "select Class_Name from MT_TradeClass where Class_ID=@id";
                    // Only "1" selects the second-level table by Sec_Class_ID. Any other non-empty
                    // value reads the top-level table by Class_ID.
                    if (_type == "1")
                    {
                        sql = "select Class_Name from MT_TradeClass_Sec where Sec_Class_ID=@id";
                    }
                    SqlParameter param = new SqlParameter("@id", SqlDbType.VarChar, 50);
                    param.Value = _id;
                    // A DBNull name makes the string cast throw, and the catch then leaves "".
                    className = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, param);
                }
            }
            catch
            {
                //do nothing
            }
            return className;
        }

        public List<TBClass> classList(int pid, int cid)
        {
            List<TBClass> list = new List<TBClass>();
            TBClass model = null;

            // Both values are ints, so the concatenated SQL contains only their digits.
            string sql = "select * from Class where Parent_ID=" 
                + pid +" and Channel_ID="+cid;
            using (SqlDataReader dr = SqlHelper.ExecuteReader(sql))
            {
                while (dr.Read())
                {
                    // A new object is created for each row, so every list entry is distinct.
                    model = new TBClass();
                    // Convert.ToInt32 throws on a DBNull column. With no catch here, the error
                    // reaches the caller.
                    model.Class_ID = Convert.ToInt32(dr["Class_ID"]);
                    model.Class_Name = dr["Class_Name"].ToString();
                    model.Parent_ID = Convert.ToInt32(dr["Parent_ID"]);
                    model.Class_Path = dr["Class_Path"].ToString();
                    model.Class_Depth = Convert.ToInt32(dr["Class_Depth"]);
                    model.Class_Order = Convert.ToInt32(dr["Class_Order"]);
                    model.Class_Des = dr["Class_Des"].ToString();
                    model.Channel_ID = Convert.ToInt32(dr["Channel_ID"]);
                    list.Add(model);
                }
            }
            return list;  
        }
    }
}
