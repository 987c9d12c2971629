/*
 * Reads and writes rows of MT_loginLog with SQL built by hand and run through SqlHelper. Add and
 * Update send named parameters and store empty strings in place of null text fields. Update,
 * Delete, GetModel and GetList put the ID or the caller's filter text directly into the SQL. Only
 * Add catches exceptions and reports success as 1 or 0, while the other methods let database
 * errors reach the caller. GetMaxId and Exists return constants without querying.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using PRIRONOR.IDAL;
using PRIRONOR.DBUtility;
using PRIRONOR.Model;

namespace PRIRONOR.DAL
{
	/// <summary>
	/// 数据访问类:MT_loginLog
	/// </summary>
	public class MT_loginLog : IMT_loginLog
	{
        #region  BasicMethod

        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // This returns 0 without a query, whatever the table holds.
            return 0;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            // This returns false for every ID without a query.
            return false;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(PRIRONOR.Model.MT_loginLog model)
        {
			// The column list leaves out ID, loginInTime and loginOutTime, so the table supplies
			// their values on insert.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into MT_loginLog(");
			strSql.Append("userName,loginIP,loginResult,tryPWD,operate");
			strSql.Append(")");
			strSql.Append(" values (");
			strSql.Append("@userName,");
			strSql.Append("@loginIP,");
			strSql.Append("@loginResult,");
			strSql.Append("@tryPWD,");
			strSql.Append("@operate");
			strSql.Append(")");
            // The ?? "" fallback stores an empty string rather than DBNull when a model field is
            // null.
            SqlParameter[] parameters = {
					new SqlParameter("@userName", model.userName ?? ""),
					new SqlParameter("@loginIP", model.loginIP ?? ""),
					new SqlParameter("@loginResult", model.loginResult ?? ""),
					new SqlParameter("@tryPWD", model.tryPWD ?? ""),
					new SqlParameter("@operate", model.operate ?? "")
					};
           
            try
            {
                SqlCommand cmd = new SqlCommand();
                // This opens its own connection, hands it to SqlHelper, and disposes it when the
                // using block ends.
                using (SqlConnection conn = new SqlConnection(SqlHelper.ConnectionStringLocalTransaction))
                {
                    conn.Open();
                    SqlHelper.ExecuteNonQuery(conn, CommandType.Text, strSql.ToString(), parameters);
                    // 1 means only that the statement ran. It does not depend on how many rows
                    // were affected.
                    return 1;
                }
            }
            catch
            {
                // Any exception, including a failed connection, becomes 0.
                return 0;
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(PRIRONOR.Model.MT_loginLog model)
        {
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update MT_loginLog set ");
			strSql.Append("userName=@userName,");
			strSql.Append("loginIP=@loginIP,");
			strSql.Append("loginInTime=@loginInTime,");
			strSql.Append("loginOutTime=@loginOutTime,");
			strSql.Append("loginResult=@loginResult,");
			strSql.Append("tryPWD=@tryPWD,");
			strSql.Append("operate=@operate");
			// The ID is written into the SQL text. An ID with no row updates nothing and raises no
			// error.
			strSql.Append(" where ID=" + model.ID + " ");
            // Unlike Add, this sets both time columns from the model.
            SqlParameter[] parameters = {
					new SqlParameter("@userName", model.userName ?? ""),
					new SqlParameter("@loginIP", model.loginIP ?? ""),
					new SqlParameter("@loginInTime", model.loginInTime),
					new SqlParameter("@loginOutTime", model.loginOutTime),
					new SqlParameter("@loginResult", model.loginResult ?? ""),
					new SqlParameter("@tryPWD", model.tryPWD ?? ""),
					new SqlParameter("@operate", model.operate ?? "")
					};
            SqlCommand cmd = new SqlCommand();
            using (SqlConnection conn = new SqlConnection(SqlHelper.ConnectionStringLocalTransaction))
            {
                conn.Open();
                SqlHelper.ExecuteNonQuery(conn, CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int ID)
        {
            // Deleting an ID that does not exist affects no rows and does not throw.
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_loginLog  where ID=" + ID);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public PRIRONOR.Model.MT_loginLog GetModel(int ID)
        {
            PRIRONOR.Model.MT_loginLog model = new PRIRONOR.Model.MT_loginLog();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select   ");
            strSql.Append(" ID,userName,loginIP,loginInTime,loginOutTime,loginResult,tryPWD,operate ");
            strSql.Append(" from MT_loginLog ");
            strSql.Append(" where ID=" + ID + " ");
            // This uses the SqlHelper overload that takes only a connection string and SQL text.
            DataSet ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, strSql.ToString());
            // With no matching row, a fresh model with default field values is returned.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // DBNull turns into "" through ToString, so this check skips parsing for null
                // columns as well as for empty ones.
                if (ds.Tables[0].Rows[0]["ID"].ToString() != "")
                {
                    model.ID = int.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
                }
                model.userName = ds.Tables[0].Rows[0]["userName"].ToString();
                model.loginIP = ds.Tables[0].Rows[0]["loginIP"].ToString();
                if (ds.Tables[0].Rows[0]["loginInTime"].ToString() != "")
                {
                    model.loginInTime = DateTime.Parse(ds.Tables[0].Rows[0]["loginInTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["loginOutTime"].ToString() != "")
                {
                    model.loginOutTime = DateTime.Parse(ds.Tables[0].Rows[0]["loginOutTime"].ToString());
                }
                model.loginResult = ds.Tables[0].Rows[0]["loginResult"].ToString();
                model.tryPWD = ds.Tables[0].Rows[0]["tryPWD"].ToString();
                model.operate = ds.Tables[0].Rows[0]["operate"].ToString();
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,userName,loginIP,loginInTime,loginOutTime,loginResult,tryPWD,operate ");
            strSql.Append(" FROM MT_loginLog ");
            // The filter is appended verbatim after "where". Empty or whitespace text lists every
            // row, and a null strWhere throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, strSql.ToString());
            return ds;
        }


        #endregion

        #endregion  BasicMethod
    }
}
