/*
 * Applies one batch action, chosen by the clicked button's CommandName, to every ID in a
 * comma-separated hidden field. The first Operation overload builds one SQL text statement per ID
 * and runs each through SqlHelper.ExecuteNonQuery on the local transaction connection string. That
 * statement is either a delete or an update that sets a table-specific status column to 1 or 0.
 * The second overload only deletes, using a caller-given key column and passing the ID as a
 * parameter. Exceptions are caught per ID, so one bad ID does not stop the rest of the list.
 */
using System;
using System.Data;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace PRIRONOR.DBUtility
{
    /// <summary>
    /// Holds the two static Operation overloads and a constructor that runs the first one.
    /// </summary>
    public class BatchOperation
    {

        /// <summary>
        /// The constructor runs the batch at once and drops its bool result, so a caller using new
        /// cannot learn whether any delete failed; calling the static method returns that result.
        /// </summary>
        public BatchOperation(HiddenField valueList, object sender, string type)
	    {
            Operation(valueList, sender, type);
	    }


        /// <summary>
        ///  标记删除彻底删除，设置首页推荐，取消首页推荐，网站推荐，取消网站推荐
        /// </summary>
        /// <param name="valueList">要操作的ID集合</param>
        /// <param name="sender">事件</param>
        /// <param name="type">库名</param>
        public static bool Operation(HiddenField valueList, object sender, string type)
        {
            // success starts true and only the DelAll branch ever sets it false; every other
            // branch returns true whatever happens to its statements.
            bool success = true;
            // The cast runs before the empty check, so a sender that is not a Button throws
            // InvalidCastException even when there are no IDs to process.
            string tagCustomer = ((Button)sender).CommandName;   //控制执行哪种批处理标记
            // A null or empty Value returns true without any database call.
            if (String.IsNullOrEmpty(valueList.Value)) return true;    //标记一定要有
            // Splitting "3, 7" gives "3" and " 7"; int.Parse accepts surrounding whitespace, so
            // both work, while "3,,7" yields an empty entry whose parse throws inside that item's
            // try, so the other IDs still run.
            string[] list = valueList.Value.Split(',');        
            switch (tagCustomer)
            { 
                case "DelAll":  //彻底删除
                    foreach (string value in list)
                    {
                        try
                        {
                            // The table name is formatted in as given and the ID as a parsed
                            // integer, so type "MT_Company" with value "3" produces "Delete
                            // MT_Company where MT_ID=3".
                            string strSql = string.Format("Delete {0} where MT_ID={1}", type, int.Parse(value));
                            // Each ID is a separate ExecuteNonQuery call, so a failure on one ID
                            // neither stops nor undoes the ones before it.
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, null);
                        }
                        catch
                        { success = false; }
                    }
                   break;
                // The column set to 1 depends on the table: Flag, isPass, MT_Flag or IsUse.
                case "Flag"://标记删除

                    #region
                    foreach (string value in list)
                    {
                        string strSql = string.Empty; ;
                        try
                        {
                            // When type matches none of the cases, strSql stays empty and is still
                            // passed to ExecuteNonQuery; whatever that throws is caught below.
                            switch (type)
                            {
                                case "MT_GeRenInfo":
                                    strSql = string.Format("Update {0} set Flag=1 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_Company":
                                    strSql = string.Format("Update {0} set isPass=1 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_OrganInfo":
                                    strSql = string.Format("Update {0} set MT_Flag=1 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_InforChannel":
                                    strSql = string.Format("Update {0} set IsUse=1 where MT_ID={1}", type, int.Parse(value));
                                    break;

                            }
                            // Any error here, including a non-numeric ID, is caught and discarded,
                            // leaving success true.
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, null);
                        }
                        catch
                        { }
                    }

                    #endregion
                    break;
                // Writes 0 to the same table-specific column that the Flag branch sets to 1.
                case "NoFlag"://取消删除标记
                    #region
                     foreach (string value in list)
                    {
                        string strSql=string.Empty;
                        try
                        {
                            switch (type)
                            {
                                case "MT_GeRenInfo":
                                    strSql = string.Format("Update {0} set Flag=0 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_Company":
                                    strSql = string.Format("Update {0} set isPass=0 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_OrganInfo":
                                    strSql = string.Format("Update {0} set MT_Flag=0 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_InforChannel":
                                    strSql = string.Format("Update {0} set IsUse=0 where MT_ID={1}", type, int.Parse(value));
                                    break;
                            
                            }
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, null);
                        }
                        catch
                        { }
                    }
                    #endregion
                    break;
                // Only three tables are handled; for any other type, including MT_InforChannel,
                // strSql stays empty as in the Flag branch.
                case "TJ":   //标记推荐
                   #region
                    foreach (string value in list)
                    {
                        string strSql=string.Empty;
                        try
                        {
                            switch (type)
                            {
                                case "MT_GeRenInfo":
                                    strSql = string.Format("Update {0} set IsTJ=1 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_Company":
                                    strSql = string.Format("Update {0} set TuiJian=1 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_OrganInfo":
                                    strSql = string.Format("Update {0} set TuiJian=1 where MT_ID={1}", type, int.Parse(value));
                                    break;

                            }
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, null);
                        }
                        catch
                        { }
                    }
                    #endregion
                    break;
                // Writes 0 to the same columns that the TJ branch sets to 1.
                case "NoTJ":  //取消标记推荐
                   #region
                    foreach (string value in list)
                    {
                        string strSql = string.Empty; ;
                        try
                        {
                            switch (type)
                            {
                                case "MT_GeRenInfo":
                                    strSql = string.Format("Update {0} set IsTJ=0 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_Company":
                                    strSql = string.Format("Update {0} set TuiJian=0 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_OrganInfo":
                                    strSql = string.Format("Update {0} set TuiJian=0 where MT_ID={1}", type, int.Parse(value));
                                    break;

                            }
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, null);
                        }
                        catch
                        { }
                    }
                    #endregion
                    break;
                // Only MT_Company (isMQ) and MT_OrganInfo (IsGood) are handled; any other type
                // leaves strSql empty.
                case "MQ":  //标记抵用券

                    #region
                    foreach (string value in list)
                    {
                        string strSql=string.Empty;
                        try
                        {
                            switch (type)
                            {
                                case "MT_Company":
                                    strSql = string.Format("Update {0} set isMQ=1 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_OrganInfo":
                                    strSql = string.Format("Update {0} set IsGood=1 where MT_ID={1}", type, int.Parse(value));
                                    break;

                            }
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, null);
                        }
                        catch
                        { }
                    }
                    #endregion
                    break;
                // Clears the same two columns that the MQ branch sets.
                case "NoMQ":  //取消标记抵用券
                    #region
                    foreach (string value in list)
                    {
                        string strSql = string.Empty;
                        try
                        {
                            switch (type)
                            {
                                case "MT_Company":
                                    strSql = string.Format("Update {0} set isMQ=0 where MT_ID={1}", type, int.Parse(value));
                                    break;

                                case "MT_OrganInfo":
                                    strSql = string.Format("Update {0} set IsGood=0 where MT_ID={1}", type, int.Parse(value));
                                    break;

                            }
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, null);
                        }
                        catch
                        { }
                    }
                    #endregion
                    break;
                // An unrecognized CommandName changes nothing and the method returns true.
                default:
                    break;
            }
         return success;
        }


        /// <summary>
        /// 彻底删除
        /// </summary>
        /// <param name="valueList">要删除的ID集合</param>
        /// <param name="sender">事件</param>
        /// <param name="type">库名</param>
        /// <param name="key">主键字段名</param>
        public static bool Operation(HiddenField valueList, object sender, string type,string key)
        {
            // This overload handles only DelAll with a caller-supplied key column; any other
            // CommandName returns true without touching the database.
            bool success = true;
            string tagCustomer = ((Button)sender).CommandName;   //控制执行哪种批处理标记
            if (String.IsNullOrEmpty(valueList.Value)) return true;    //标记一定要有
            string[] list = valueList.Value.Split(',');
            switch (tagCustomer)
            {
                case "DelAll":  //彻底删除
                    foreach (string value in list)
                    {
                        try
                        {
                            // Table and key names are formatted into the text, while the ID goes
                            // in as the @value parameter, so it is not parsed as an integer here
                            // and reaches the server as a string.
                            string strSql = string.Format("Delete {0} where {1}=@value", type, key);
                            SqlParameter[] parms = { new SqlParameter("@value", value) };
                            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, parms);
                        }
                        catch
                        { success = false; }
                    }
                    break;
              
            }
            // Returns false if at least one delete threw, true otherwise, including when the list
            // was empty.
            return success;
        }
    }
}
