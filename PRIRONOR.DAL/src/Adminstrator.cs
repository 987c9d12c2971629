/*
 * Reads and writes administrator rows in the MT_admin table through SqlHelper, covering insert,
 * listing, lookup by id, update, duplicate-name checks and a password login check. Insert and
 * update build their SqlParameter arrays once per SQL text and keep them in SqlHelper's parameter
 * cache, then fill the values by position, so each array's order must match the assignments in the
 * calling method. Readers map each row to MT_admin through GetSafeData helpers. Most methods
 * swallow database errors and return a fallback value, but GetAdministrators, GetAdministratorById
 * and Update let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.Model;
using PRIRONOR.DBUtility;
using System.Web.Security;

namespace PRIRONOR.DAL
{
    /// <summary>
    /// C#类说明：管理员数据访问类
    /// </summary>
    public class Adminstrator : PRIRONOR.IDAL.Adminstrator
    {
        /// <summary>
        /// Parameter names shared by the insert and update builders; each must match a placeholder
        /// in the SQL text it is used with.
        /// </summary>
        private String USERNAME = "@username";
        private String REALNAME = "@realName";
        private String SEX = "@Sex";
        private String PASSWORD = "@Password";
        private String LASTLOGINIP = "@lastLoginIP";
        private String ISMANYUSERLOGIN = "@isManyUserLogin";

        internal const string SQL_ADD_ADMIN = "insert into MT_admin(username,realName,Sex,Password,lastLoginIP,isManyUserLogin)values(@username,@realName,@Sex,@Password,@lastLoginIP,@isManyUserLogin)";
        /// <summary>
        /// 添加管理员
        /// </summary>
        /// <param name="_info">管理员实体类</param>
        /// <returns>添加成功返回1，不成功返回-1</returns>
        public override int AddAdmin(PRIRONOR.Model.MT_admin _info)
        {
            // Stays -1 if any step throws, because the empty catch below hides the exception;
            // otherwise it holds the affected row count, which is 1 for one inserted row.
            int result = -1;
            try
            {
                SqlParameter[] paras = GetAddAdminParameters();
                paras[0].Value = _info.username;
                paras[1].Value = _info.realName;
                paras[2].Value = _info.Sex;
                paras[3].Value = _info.Password;
                paras[4].Value = _info.lastLoginIP;
                // The flag is sent as 1 or 0 to fill the Bit parameter.
                paras[5].Value = _info.IsManyUserLogin == true ? 1 : 0;
                result = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_ADD_ADMIN, paras);
            }
            catch { }
            return result;
        }

        internal SqlParameter[] GetAddAdminParameters()
        {
            // The constant SQL text is the cache key, so the first call builds the array and every
            // later call gets whatever the cache holds under that key.
            SqlParameter[] paras = SqlHelper.GetCachedParameters(SQL_ADD_ADMIN);
            if (paras == null)
            {
                // Positions 0 to 5 here are the indexes AddAdmin fills, so reordering this list
                // means reordering those assignments too.
                paras = new SqlParameter[] {
               new SqlParameter(USERNAME, SqlDbType.VarChar, 30),
					new SqlParameter(REALNAME, SqlDbType.VarChar, 30),
					new SqlParameter(SEX, SqlDbType.Int),
					new SqlParameter(PASSWORD, SqlDbType.VarChar, 100),
					new SqlParameter(LASTLOGINIP, SqlDbType.VarChar, 100),
					new SqlParameter(ISMANYUSERLOGIN, SqlDbType.Bit)
                };
                SqlHelper.CacheParameters(SQL_ADD_ADMIN, paras);
            }
            return paras;
        }


        /// <summary>
        /// 获取管理员列表
        /// </summary>
        /// <returns></returns>
        public override IList<MT_admin> GetAdministrators()
        {
            IList<MT_admin> temList = new List<MT_admin>();
            // There is no try/catch here, so connection or query errors reach the caller; an empty
            // table gives an empty list.
            using (SqlDataReader sdr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select ID,username,realName,Sex,Password,lastLoginIP,lastLoginTime,isOnline,isManyUserLogin from MT_admin", null))
            {
                while (sdr.Read())
                {
                    MT_admin temModel = new MT_admin(
                    GetSafeData.ValidateDataReader_S(sdr, "username"),
					GetSafeData.ValidateDataReader_S(sdr, "realName"),
					GetSafeData.ValidateDataReader_N(sdr, "Sex"),
					GetSafeData.ValidateDataReader_S(sdr, "Password"),
					GetSafeData.ValidateDataReader_S(sdr, "lastLoginIP"),
					GetSafeData.ValidateDataReader_T(sdr, "lastLoginTime"),
                    (bool)sdr["isOnline"],
                    (bool)sdr["isManyUserLogin"],
					GetSafeData.ValidateDataReader_N(sdr, "ID")
                    );
                    temList.Add(temModel);
                }
            }
            return temList;
        }
        /// <summary>
        /// 判断管理员是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override bool IsUserNameExists(string name)
        {
            try
            {
                SqlParameter para = new SqlParameter("@username", SqlDbType.VarChar);
                para.Value = name ?? string.Empty;
                Object obj = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select username from MT_admin where username=@username ", new SqlParameter[] { para });
                // Convert.ToString turns both null (no row) and DBNull into an empty string, so
                // only a matching non-empty username returns true; any exception also returns
                // false.
                if (string.IsNullOrEmpty(Convert.ToString(obj)))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// 判断管理员是否存在，除去指定id的管理员
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public override bool IsUserNameExists(string name, int id)
        {
            try
            {
                SqlParameter para = new SqlParameter("@username", SqlDbType.VarChar);
                para.Value = name ?? string.Empty;
                // Excludes the row with the given id, so the record being edited does not count as
                // a duplicate of itself; for id 5 the filter ends in "id<>5".
                Object obj = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select username from MT_admin where username=@username and id<>" + id, new SqlParameter[] { para });
                if (string.IsNullOrEmpty(Convert.ToString(obj)))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// 通过id获取管理员实体类
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override MT_admin GetAdministratorById(int id)
        {
            // Returned as is when no row matches, so callers get an empty MT_admin instead of
            // null.
            MT_admin temModel = new MT_admin();
            using (SqlDataReader sdr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, string.Format("select ID,username,realName,Sex,Password,lastLoginIP,lastLoginTime,isOnline,isManyUserLogin from MT_admin where id={0}", id), null))
            {
                // If several rows came back, each one overwrites temModel and only the last is
                // kept.
                while (sdr.Read())
                {
                    temModel = new MT_admin(
                    GetSafeData.ValidateDataReader_S(sdr, "username"),
					GetSafeData.ValidateDataReader_S(sdr, "realName"),
					GetSafeData.ValidateDataReader_N(sdr, "Sex"),
					GetSafeData.ValidateDataReader_S(sdr, "Password"),
					GetSafeData.ValidateDataReader_S(sdr, "lastLoginIP"),
					GetSafeData.ValidateDataReader_T(sdr, "lastLoginTime"),
                    (bool)sdr["isOnline"],
                    (bool)sdr["isManyUserLogin"],
					GetSafeData.ValidateDataReader_N(sdr, "ID")
                    );
                }
            }
            return temModel;
        }


        /// <summary>
        /// The {0} is filled with the id by string.Format before running, while the unformatted
        /// text stays the cache key, so every id shares one cached parameter array; for Id 7 the
        /// statement ends in "where id=7". lastLoginIP is not among the updated columns.
        /// </summary>
        internal const string SQL_UPDATE_ADMIN = " update MT_admin set username=@username,realName=@realName,Sex=@Sex,Password=@Password,isManyUserLogin=@isManyUserLogin where id={0}";
        /// <summary>
        /// 修改管理员
        /// </summary>
        /// <param name="Id">管理员Id</param>
        /// <param name="__Info">管理员实体类</param>
        /// <returns></returns>
        public override int Update(int Id, MT_admin __Info)
        {
            // Unlike AddAdmin there is no try/catch, so failures reach the caller; the return
            // value is the affected row count, 0 when no row has that id.
            SqlParameter[] paras = getUpdatePara();
            paras[0].Value = __Info.username;
            paras[1].Value = __Info.realName;
            paras[2].Value = __Info.Sex;
            paras[3].Value = __Info.Password;
            paras[4].Value = (__Info.IsManyUserLogin == true ? 1 : 0);
            return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,
                 string.Format(SQL_UPDATE_ADMIN, Id), paras);
        }

        /// <summary>
        /// Five parameters in the order Update fills them by index 0 to 4.
        /// </summary>
        internal SqlParameter[] getUpdatePara()
        {
            SqlParameter[] paras = SqlHelper.GetCachedParameters(SQL_UPDATE_ADMIN);
            if (paras == null)
            {
                paras = new SqlParameter[] {
             new SqlParameter(USERNAME, SqlDbType.VarChar, 30),
					new SqlParameter(REALNAME, SqlDbType.VarChar, 30),
					new SqlParameter(SEX, SqlDbType.Int),
					new SqlParameter(PASSWORD, SqlDbType.VarChar, 100),
					new SqlParameter(ISMANYUSERLOGIN, SqlDbType.Bit)
             };
                SqlHelper.CacheParameters(SQL_UPDATE_ADMIN, paras);
            }
            return paras;
        }
        /// <summary>
        /// 用户登录验证
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public override bool Login(string username, string password)
        {
            bool result = false;
            try
            {
                SqlParameter[] paras = new SqlParameter[]{
                    
                    new SqlParameter("@UserName", SqlDbType.VarChar , 50),
                    new SqlParameter("@password", SqlDbType.VarChar , 120)};
                paras[0].Value = username;
                // The plain password is hashed with MD5 before the compare, so login only succeeds
                // if the stored Password column holds that same hex digest string.
                paras[1].Value = FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5");
                // ExecuteScalar returns the first column of the first matching row, or null when
                // no row matches the name and hash pair.
                Object isFlag = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_admin where username=@UserName and Password=@password", paras);
                if (isFlag != null)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch { }
            // Also false if anything above throws, since the empty catch leaves result at its
            // starting value.
            return result;
        }
    }
}
