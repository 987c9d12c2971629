/*
 * Inserts, updates, deletes and loads single rows of the MT_Link table with SQL text built at run
 * time. Add and Update pass the four text columns as parameters but write MT_Type, MT_Order and
 * the ID directly into the statement text. Delete and GetModel build their WHERE clause the same
 * way. The write methods let any exception through, while GetModel catches all exceptions and returns
 * an empty or partly filled model.
 */
using System.Data;
using System.Text;
using System.Data.SqlClient;
using PRIRONOR.IDAL;
using PRIRONOR.DBUtility;
using PRIRONOR.Model;
namespace PRIRONOR.DAL
{
	/// <summary>
	/// 数据访问类:MT_Link
	/// </summary>
	public class MT_Link:IMT_Link
	{
		public MT_Link()
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(PRIRONOR.Model.MT_Link model)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into MT_Link(");
            strSql.Append("MT_Http,MT_WebName,MT_ZhanZhang,MT_Type,MT_Order,MT_Pic");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("@MT_Http,");
            strSql.Append("@MT_WebName,");
            strSql.Append("@MT_ZhanZhang,");
            // MT_Type and MT_Order go into the statement as their text form. For example,
            // MT_Type 2 and MT_Order 5 produce "...@MT_ZhanZhang,2,5,@MT_Pic)".
            strSql.Append(model.MT_Type + ",");
            strSql.Append(model.MT_Order + ",");
            strSql.Append("@MT_Pic");
            strSql.Append(")");
            // Nulls become empty strings because a parameter whose value is null counts as not
            // supplied, and the command would fail.
            SqlParameter[] parameters = {
                new SqlParameter("@MT_Http", model.MT_Http ?? ""),
                new SqlParameter("@MT_WebName", model.MT_WebName ?? ""),
                new SqlParameter("@MT_ZhanZhang", model.MT_ZhanZhang ?? ""),
                new SqlParameter("@MT_Pic", model.MT_Pic ?? "")};
            // The using block closes the connection even if the insert throws.
            using (SqlConnection conn = new SqlConnection(SqlHelper.ConnectionStringLocalTransaction))
            {
                conn.Open();
                SqlHelper.ExecuteNonQuery(conn, CommandType.Text, strSql.ToString(), parameters);
            }
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(PRIRONOR.Model.MT_Link model)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update MT_Link set ");
            strSql.Append("MT_Http=@MT_Http,");
            strSql.Append("MT_WebName=@MT_WebName,");
            strSql.Append("MT_ZhanZhang=@MT_ZhanZhang,");
            strSql.Append("MT_Type=" + model.MT_Type + ",");
            strSql.Append("MT_Order=" + model.MT_Order + ",");
            strSql.Append("MT_Pic=@MT_Pic");
            // An ID that matches no row updates nothing and raises no error.
            strSql.Append(" where MT_LinkID=" + model.MT_LinkID);
            SqlParameter[] parameters = {
                new SqlParameter("@MT_Http", model.MT_Http ?? ""),
                new SqlParameter("@MT_WebName", model.MT_WebName ?? ""),
                new SqlParameter("@MT_ZhanZhang", model.MT_ZhanZhang ?? ""),
                new SqlParameter("@MT_Pic", model.MT_Pic ?? "")};
            // Unlike Add, this passes the connection string and leaves opening the connection
            // to SqlHelper.
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql.ToString(), parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int MT_LinkID)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete MT_Link ");
            // Deleting an ID that does not exist affects no rows and is not reported.
            strSql.Append(" where MT_LinkID=" + MT_LinkID);
            using (SqlConnection conn = new SqlConnection(SqlHelper.ConnectionStringLocalTransaction))
            {
                conn.Open();
                SqlHelper.ExecuteNonQuery(conn, CommandType.Text, strSql.ToString());
            }
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public PRIRONOR.Model.MT_Link GetModel(int MT_LinkID)
		{

			// The model is created before the try, so the result is never null.
			PRIRONOR.Model.MT_Link model=new PRIRONOR.Model.MT_Link();
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select * from MT_Link ");
                strSql.Append(" where MT_LinkID=" + MT_LinkID);
                DataSet Ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, strSql.ToString());
                // The ID is set before the row check, so a missing row still returns a model
                // carrying the requested ID with every other field at its default.
                model.MT_LinkID = MT_LinkID;
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    model.MT_Http = Ds.Tables[0].Rows[0]["MT_Http"].ToString();
                    model.MT_WebName = Ds.Tables[0].Rows[0]["MT_WebName"].ToString();
                    model.MT_ZhanZhang = Ds.Tables[0].Rows[0]["MT_ZhanZhang"].ToString();
                    // A NULL column gives an empty string, so this check leaves the default in
                    // place. Non-numeric text would throw instead, and the catch would leave
                    // MT_Order and MT_Pic unset.
                    if (Ds.Tables[0].Rows[0]["MT_Type"].ToString() != "")
                    {
                        model.MT_Type = int.Parse(Ds.Tables[0].Rows[0]["MT_Type"].ToString());
                    }
                    if (Ds.Tables[0].Rows[0]["MT_Order"].ToString() != "")
                    {
                        model.MT_Order = int.Parse(Ds.Tables[0].Rows[0]["MT_Order"].ToString());
                    }
                    model.MT_Pic = Ds.Tables[0].Rows[0]["MT_Pic"].ToString();
                }
            }
            catch { }
            // The model is returned whether or not the query succeeded.
            return model;
		}
	}
}
