/*
 * Saves and loads the site settings through two stored procedures, and neither method lets an
 * exception reach the caller. UpdateConfig copies the model's fields into a fixed, position-based
 * parameter array, runs sp_Config_Update and returns that procedure's return value, or 0 on any
 * failure. GetConfig runs sp_Config_Select and fills a new model from the result. If the load
 * fails, it returns the model with whatever fields were filled before the failure.
 */
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.IDAL;
using PRIRONOR.DBUtility;
using PRIRONOR.Model;
namespace PRIRONOR.DAL
{
	/// <summary>
	/// 数据访问类:Config
	/// </summary>
	public class Config:IConfig
	{
		/// <summary>
		/// 更新系统配置信息
		/// </summary>
		public override int UpdateConfig(PRIRONOR.Model.Config _obj)
		{
			// Any exception while building parameters, executing the procedure or reading its
			// return value is caught below and also becomes 0, so callers cannot tell a rejected
			// model from a database error.
			try
			{
                // Only these four fields are required: if any is null or empty, no database call
                // is made. Every other field may be empty or null.
                if (!string.IsNullOrEmpty(_obj.WebName) && !string.IsNullOrEmpty(_obj.WebUrl) && !string.IsNullOrEmpty(_obj.WebInstallDir) && !string.IsNullOrEmpty(_obj.CompanyName))
                {

                    // The order of this array matters: the assignments below fill it by index, and
                    // the last slot (index 19) is reserved for the procedure's return value.
                    SqlParameter[] parameters = {
					new SqlParameter("@_webName", SqlDbType.NVarChar,50),
					new SqlParameter("@_webUrl", SqlDbType.NVarChar,100),
					new SqlParameter("@_webInstallDir", SqlDbType.NVarChar,50),
					new SqlParameter("@_webAdminName", SqlDbType.NVarChar,50),
					new SqlParameter("@_webAdminEmail", SqlDbType.NVarChar,50),
					new SqlParameter("@_companyName", SqlDbType.NVarChar,100),
					new SqlParameter("@_companyTel", SqlDbType.NVarChar,100),
					new SqlParameter("@_companyAddr", SqlDbType.NVarChar,100),
					new SqlParameter("@_companyPost", SqlDbType.NVarChar,20),
					new SqlParameter("@_companyBankNo", SqlDbType.NVarChar,50),
					new SqlParameter("@_companyBankName", SqlDbType.NVarChar,100),
					new SqlParameter("@_webCopyRight", SqlDbType.NText,1000),
					new SqlParameter("@_webOpen", SqlDbType.TinyInt),
					new SqlParameter("@_webCloseDes", SqlDbType.NText,1000),
                    new SqlParameter("@_companyFax", SqlDbType.NVarChar,200), 
                    new SqlParameter("@_qq", SqlDbType.NVarChar, 200), 
                    new SqlParameter("@_moneyper", SqlDbType.Int), 
                    new SqlParameter("@_emailsmtp", SqlDbType.NVarChar, 50), 
                    new SqlParameter("@_emailpwd", SqlDbType.NVarChar, 50), 
                    new SqlParameter("@RetVal", SqlDbType.Int)};
                    parameters[0].Value = _obj.WebName;
                    parameters[1].Value = _obj.WebUrl;
                    parameters[2].Value = _obj.WebInstallDir;
                    parameters[3].Value = _obj.WebAdminName;
                    parameters[4].Value = _obj.WebAdminEmail;
                    parameters[5].Value = _obj.CompanyName;
                    parameters[6].Value = _obj.CompanyTel;
                    parameters[7].Value = _obj.CompanyAddr;
                    parameters[8].Value = _obj.CompanyPost;
                    parameters[9].Value = _obj.CompanyBankNo;
                    parameters[10].Value = _obj.CompanyBankName;
                    parameters[11].Value = _obj.WebCopyRight;
                    // WebOpen is sent as TinyInt, so it must fit in 0 to 255.
                    parameters[12].Value = _obj.WebOpen;
                    parameters[13].Value = _obj.WebCloseDes;
                    parameters[14].Value = _obj.CompanyFax;
                    parameters[15].Value = _obj.QQ;
                    parameters[16].Value = _obj.moneyper;
                    parameters[17].Value=_obj.emailsmtp;
                    parameters[18].Value=_obj.emailpwd;
                    // This slot gets no input value; marking it ReturnValue makes ADO.NET fill it
                    // with the stored procedure's RETURN value once the call finishes.
                    parameters[19].Direction = ParameterDirection.ReturnValue;
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Config_Update", parameters);
                    // The result is whatever number the procedure returns, passed through
                    // unchanged. If the slot were left without a value, the cast would throw and
                    // the catch would return 0.
                    return (int)parameters[19].Value;
                }
                else
                {
                    return 0;
                }
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// 获取系统配置信息
        /// </summary>
        public override PRIRONOR.Model.Config GetConfig()
        {
            // The model is created before the try, so the method never returns null. On an empty
            // result or an early failure, callers get default property values.
            PRIRONOR.Model.Config model = new PRIRONOR.Model.Config();
            SqlDataReader reader = null;
            try
            {
                reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Config_Select");
                // Every row is read into the same model, so with several rows the last one wins,
                // and with no rows nothing is set.
                while (reader.Read())
                {
                    model.WebName = reader["webName"].ToString();
                    model.WebUrl = reader["webUrl"].ToString();
                    model.WebInstallDir = reader["webInstallDir"].ToString();
                    model.WebAdminName = reader["webAdminName"].ToString();
                    model.WebAdminEmail = reader["webAdminEmail"].ToString();
                    model.CompanyName = reader["companyName"].ToString();
                    model.CompanyTel = reader["companyTel"].ToString();
                    model.CompanyAddr = reader["companyAddr"].ToString();
                    model.CompanyPost = reader["companyPost"].ToString();
                    model.CompanyBankNo = reader["companyBankNo"].ToString();
                    model.CompanyBankName = reader["companyBankName"].ToString();
                    model.WebCopyRight = reader["webCopyRight"].ToString();
                    // int.Parse throws on a NULL column, because its ToString is empty. Execution
                    // then jumps to the catch, leaving this and every later field at its default
                    // while earlier fields keep their values.
                    model.WebOpen = int.Parse(reader["webOpen"].ToString());
                    model.WebCloseDes = reader["webCloseDes"].ToString();
                    model.CompanyFax = reader["companyFax"].ToString();
                    model.QQ = reader["QQ"].ToString();
                    model.moneyper = int.Parse(reader["moneyper"].ToString());
                    model.emailsmtp = reader["emailsmtp"].ToString();
                    model.emailpwd = reader["emailpwd"].ToString();

                }
            }
            catch
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }
            return model;
        }
    }
}
