/*
 * Manages label categories and the labels inside them through SqlHelper calls that share one
 * connection string. Categories live in MT_CusLabelKind and labels in MT_CusLabels, linked by
 * CusLabel_Kind holding the category ID. Every method takes IDs as strings and parses them with
 * int.Parse inside a try, so a non-numeric ID ends in the same fallback as a database error: -1,
 * 1 (the two Check methods, read as a duplicate), an empty string, an empty DataSet or nothing done;
 * DelCusLabel passes the error on to its page. Duplicate names are detected by the two
 * Check methods; the add and update methods write whatever name they get.
 */
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;

namespace PRIRONOR.TemplateAction
{
    /// <summary>
    /// 自定义标签扩展
    /// </summary>
    public class CusLabelDo
    {
        /// <summary>
        /// 添加标签类别
        /// </summary>
        /// <param name="_kindName"></param>
        /// <returns></returns>
        public static int CusLabelKind_Add(string _kindName)
        {
            // A null or empty name is rejected with -1 before any database call, the same value
            // returned when the insert throws.
            if (!string.IsNullOrEmpty(_kindName))
            {
                try
                {
                    string _sqlstr = "insert into MT_CusLabelKind(CusLabelKind_Name,CusLabelKind_Date)values(@_kindName,getdate())";
                    SqlParameter p = new SqlParameter("@_kindName",SqlDbType.NVarChar);
                    p.Value = _kindName;
                    // Returns what SqlHelper.ExecuteNonQuery reports for the single-row insert;
                    // the creation time comes from the server's getdate(), not the client clock.
                    return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, _sqlstr, p);
                }
                catch
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 返回所有的标签类型信息
        /// </summary>
        /// <returns></returns>
        public static DataSet GetLabelKindName()
        {
            // Starts as an empty DataSet so that a failed query still returns a non-null object
            // with no tables; callers should check Tables.Count before reading Tables[0].
            DataSet _ds = new DataSet();
            try
            {
                // Sorting by CusLabelKind_Date descending puts the most recently added or renamed
                // kind first, because UpdateLabelKindName also resets that date.
                _ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select CusLabelKind_ID,CusLabelKind_Name,CusLabelKind_Date from MT_CusLabelKind order by CusLabelKind_Date desc");
            }
            catch
            { }

            return _ds;
        }
        /// <summary>
        /// 删除类别
        /// </summary>
        /// <param name="_id"></param>
        public static void DelLabelKindName(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                // The kind row is removed first, then its labels, each in its own try, so the
                // label delete still runs if the kind delete throws. A non-numeric _id makes
                // int.Parse throw in both blocks, and nothing is deleted.
                try
                {
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_CusLabelKind where CusLabelKind_ID=" + int.Parse(_id));
                }
                catch
                { }

                try
                {
                    // Removes every label whose CusLabel_Kind equals the deleted ID, so no label
                    // is left pointing at a kind that no longer exists.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_CusLabels where CusLabel_Kind=" + int.Parse(_id));
                }
                catch
                { }
               

            }

        }

        /// <summary>
        /// 更新类别名称
        /// </summary>
        public static void UpdateLabelKindName(string _id, string _name)
        {
            if (!string.IsNullOrEmpty(_id) && !string.IsNullOrEmpty(_name))
            {
                try
                {
                    SqlParameter p = new SqlParameter("@KindName", SqlDbType.NVarChar);
                    p.Value = _name;
                    // Besides the name, the date is reset to getdate(), which moves the kind to
                    // the top of GetLabelKindName's list. An empty _id or _name, a non-numeric _id
                    // or a database error leaves the row unchanged and gives the caller no signal.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_CusLabelKind set CusLabelKind_Name=@KindName,CusLabelKind_Date=getdate() where CusLabelKind_ID=" + int.Parse(_id), p);
                }
                catch
                { }
            }   
        }

        /// <summary>
        /// 验证该修改的类型名称和数据库中是否重复
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_val"></param>
        /// <returns></returns>
        public static int CheckLabelKindNameSame(string _id, string _val)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id) && !string.IsNullOrEmpty(_val))
                {
                    int _tn = 0;
                    SqlParameter p = new SqlParameter("@KindName", SqlDbType.NVarChar);
                    p.Value = _val;
                    // Looks for any other kind with the same name, excluding the row being edited:
                    // with _id "3" and _val "Finance", a row 5 named Finance gives 1, while a
                    // match only on row 3 itself gives 0.
                    SqlDataReader _rd = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 CusLabelKind_ID from MT_CusLabelKind where CusLabelKind_Name=@KindName and CusLabelKind_ID<>" + int.Parse(_id), p);
                    // Top 1 returns at most one row, so the loop just sets _tn to 1 when a match
                    // exists.
                    while (_rd.Read())
                    {
                        _tn = 1;
                    }//end while
                    _rd.Close();
                    return _tn;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                // Errors, including a non-numeric _id, report 1, the same as a duplicate, so a
                // failed check is never taken for a free name.
                return 1;           
            }
        }
        /// <summary>
        /// 返回单条的标签类型
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public static string GetSingleLabelKindName(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                try
                {
                    object _scal = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 CusLabelKind_Name from MT_CusLabelKind where CusLabelKind_ID=" + int.Parse(_id));
                    // A value that is not a string makes the cast throw, which the catch turns
                    // into an empty string, the same result as an empty _id.
                    return (string)_scal;
                }
                catch
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 添加自定义标签
        /// </summary>
        /// <param name="_name"></param>
        /// <param name="_kind"></param>
        /// <param name="_des"></param>
        /// <param name="_content"></param>
        /// <returns></returns>
        public static int AddCusLabel(string _name, string _kind, string _des, string _content)
        {
            if (!string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(_kind) && !string.IsNullOrEmpty(_content))
            {
                try
                {
                    SqlParameter p = new SqlParameter("@LabelContent", SqlDbType.NText);
                    p.Value = _content;
                    SqlParameter pName = new SqlParameter("@LabelName", SqlDbType.NVarChar);
                    pName.Value = _name;
                    SqlParameter pDes = new SqlParameter("@LabelDes", SqlDbType.NVarChar);
                    // A null description is stored as an empty string; _des is the one argument
                    // allowed to be empty.
                    pDes.Value = _des ?? "";
                    SqlParameter pKind = new SqlParameter("@LabelKind", SqlDbType.Int);
                    // The kind ID is parsed before the insert, so a non-numeric _kind throws here
                    // and the method returns -1 without writing anything.
                    pKind.Value = int.Parse(_kind);
                    return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "insert into MT_CusLabels(CusLabel_Name,CusLabel_Des,CusLabel_Content,CusLabel_Date,CusLabel_Kind)values(@LabelName,@LabelDes,@LabelContent,getdate(),@LabelKind)", p, pName, pDes, pKind);
                }
                catch
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// 验证该修改的标签名称和数据库中是否重复
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_val"></param>
        /// <returns></returns>
        public static int CheckLabelNameSame(string _id, string _val)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id) && !string.IsNullOrEmpty(_val))
                {
                    int _tn = 0;
                    SqlParameter p = new SqlParameter("@LabelName", SqlDbType.NVarChar);
                    p.Value = _val;
                    // Same test as CheckLabelKindNameSame, applied to label names across all kinds
                    // rather than within one kind.
                    SqlDataReader _rd = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 CusLabel_ID from MT_CusLabels where CusLabel_Name=@LabelName and CusLabel_ID<>" + int.Parse(_id), p);
                    while (_rd.Read())
                    {
                        _tn = 1;
                    }//end while
                    _rd.Close();
                    return _tn;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// 返回所有的标签信息
        /// </summary>
        /// <returns></returns>
        public static DataSet GetCusLabel()
        {
            DataSet _ds = new DataSet();
            try
            {
                // Ordered by CusLabel_ID descending, so the newest inserted label comes first;
                // unlike the kind list, editing a label does not change its position.
                _ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select CusLabel_ID,CusLabel_Name,CusLabel_Des,CusLabel_Content,CusLabel_Date,CusLabel_Kind from MT_CusLabels order by CusLabel_ID desc");
            }
            catch
            { }

            return _ds;
        }

        /// <summary>
        /// 返回某个标签信息
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public static DataSet GetCusLabel(string _id)
        {
            DataSet _ds = new DataSet();
            if (!string.IsNullOrEmpty(_id))
            {
                try
                {
                    // Returns every column of one label; an empty or non-numeric _id yields an
                    // empty DataSet with no tables.
                    _ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select CusLabel_ID,CusLabel_Name,CusLabel_Des,CusLabel_Content,CusLabel_Date,CusLabel_Kind from MT_CusLabels  where  CusLabel_ID=" + int.Parse(_id));
                }
                catch
                { }
            }
            return _ds;
        }

       /// <summary>
       /// 删除标签
       /// </summary>
       /// <param name="_id"></param>
        public static void DelCusLabel(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                // Removes only the label row; its kind row stays in MT_CusLabelKind.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_CusLabels where CusLabel_ID=" + int.Parse(_id));
            }

        }

        /// <summary>
        /// 更新自定义标签
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_name"></param>
        /// <param name="_kind"></param>
        /// <param name="_des"></param>
        /// <param name="_content"></param>
        /// <returns></returns>
        public static int UpdateCusLabel(string _id, string _name, string _kind, string _des, string _content)
        {
            // _id is not part of this check, but an empty or non-numeric _id makes int.Parse in
            // the statement throw, which still ends in -1.
            if (!string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(_kind)  && !string.IsNullOrEmpty(_content))
            {
                try
                {
                    SqlParameter p = new SqlParameter("@LabelContent", SqlDbType.NText);
                    p.Value = _content;
                    SqlParameter pName = new SqlParameter("@LabelName", SqlDbType.NVarChar);
                    pName.Value = _name;
                    SqlParameter pDes = new SqlParameter("@LabelDes", SqlDbType.NVarChar);
                    pDes.Value = _des ?? "";
                    SqlParameter pKind = new SqlParameter("@LabelKind", SqlDbType.Int);
                    pKind.Value = int.Parse(_kind);
                    // The four values go in as parameters, CusLabel_Date is reset to the server
                    // time, and the result is whatever ExecuteNonQuery reports.
                    return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_CusLabels set CusLabel_Name=@LabelName,CusLabel_Des=@LabelDes,CusLabel_Content=@LabelContent,CusLabel_Date=getdate(),CusLabel_Kind=@LabelKind where CusLabel_ID=" + int.Parse(_id), p, pName, pDes, pKind);
                }
                catch
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }

    }//end class CusLabelDo
}
