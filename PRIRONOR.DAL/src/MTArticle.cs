/*
 * Reads and writes articles through stored procedures, plus one text query for channel column
 * names. Add and update take every field as a string, convert each into a typed parameter at a
 * fixed array index, and return the procedure's return value, or 0 when validation fails or
 * anything throws. Delete and the list read also catch every exception. Action_Article and the
 * single-article read let exceptions reach the caller. The single-article read still closes its
 * reader first. GetCusColName swaps a failed lookup for a fixed label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.Model;
using PRIRONOR.DBUtility;

namespace PRIRONOR.DAL
{
    /// <summary>
    /// C#类说明：MT_Article的数据访问类
    /// </summary>
    public class MTArticle : PRIRONOR.IDAL.IMTArticle
    {
        #region 新增文章
        /// <summary>
        /// 新增文章
        /// </summary>
        /// <param name="_channelID"></param>
        /// <param name="_classID"></param>
        /// <param name="_title"></param>
        /// <param name="_subTitle"></param>
        /// <param name="_author"></param>
        /// <param name="_copyFrom"></param>
        /// <param name="_linkUrl"></param>
        /// <param name="_inputer"></param>
        /// <param name="_cusCol1"></param>
        /// <param name="_keyWord"></param>
        /// <param name="_hits"></param>
        /// <param name="_articleInstr"></param>
        /// <param name="_createTime"></param>
        /// <param name="_updateTime"></param>
        /// <param name="_onTop"></param>
        /// <param name="_elite"></param>
        /// <param name="_content"></param>
        /// <param name="_isPic"></param>
        /// <param name="_cusCol2"></param>
        /// <param name="_cusCol3"></param>
        /// <param name="_stateNow"></param>
        /// <param name="_picPath"></param>
        /// <returns></returns>
        public override int AddArticle(
            string _channelID,
            string _classID,
            string _title,
            string _subTitle,
            string _author,
            string _copyFrom,
            string _linkUrl,
            string _inputer,
            string _cusCol1, 
            string _keyWord,
            string _hits,
            string _articleInstr,
            string _createTime,
            string _updateTime, 
            string _onTop,
            string _elite,
            string _content, 
            string _isPic, 
            string _cusCol2,
            string _cusCol3, 
            string _stateNow,
            string _picPath)
        {
            // Failed conversions, a database error and an unset return slot all end in the catch
            // below as 0, so a 0 result does not say which one happened.
            try
            {
                // Only these four arguments are checked for content. The others are still
                // converted below, so an empty _hits, _onTop, _elite, _isPic or _stateNow throws a
                // FormatException and the method returns 0.
                if (!string.IsNullOrEmpty(_channelID) && !string.IsNullOrEmpty(_classID) && !string.IsNullOrEmpty(_title) && !string.IsNullOrEmpty(_content))
                {
                    // Each parameter's position must match the assignments below by index, and the
                    // last slot (index 22) holds the procedure's return value.
                    SqlParameter[] paras = new SqlParameter[]{
                    new SqlParameter("@_channelID",SqlDbType.Int),
                    new SqlParameter("@_classID",SqlDbType.Int),
                    new SqlParameter("@_title",SqlDbType.VarChar,100),
                    new SqlParameter("@_subTitle",SqlDbType.VarChar,100),
                    new SqlParameter("@_author",SqlDbType.VarChar,50),
                    new SqlParameter("@_copyFrom",SqlDbType.VarChar,50),
                    new SqlParameter("@_linkUrl",SqlDbType.VarChar,100),
                    new SqlParameter("@_inputerl",SqlDbType.VarChar,50),
                    new SqlParameter("@_cusCol1",SqlDbType.VarChar,50),
                    new SqlParameter("@_keyWord",SqlDbType.VarChar,200),
                    new SqlParameter("@_hits",SqlDbType.Int),
                    new SqlParameter("@_articleInstr",SqlDbType.NText),
                    new SqlParameter("@_createTime",SqlDbType.DateTime),
                    new SqlParameter("@_updateTime",SqlDbType.DateTime),
                    new SqlParameter("@_onTop",SqlDbType.Bit),
                    new SqlParameter("@_elite",SqlDbType.Bit),
                    new SqlParameter("@_content",SqlDbType.NText),
                    new SqlParameter("@_isPic",SqlDbType.Bit),
                    new SqlParameter("@_cusCol2",SqlDbType.NVarChar,50),
                    new SqlParameter("@_cusCol3",SqlDbType.NVarChar,50),
                    new SqlParameter("@_stateNow",SqlDbType.SmallInt),
                    new SqlParameter("@_picPath",SqlDbType.VarChar,100),
                    new SqlParameter("@RetVal",SqlDbType.Int)
                    };
                    // Convert.ToInt32 parses the text: "12" gives 12, and "abc" throws, which the
                    // catch turns into 0.
                    paras[0].Value = Convert.ToInt32(_channelID);
                    paras[1].Value = Convert.ToInt32(_classID);
                    paras[2].Value = _title;
                    paras[3].Value = _subTitle;
                    paras[4].Value = _author;
                    paras[5].Value = _copyFrom;
                    paras[6].Value = _linkUrl;
                    paras[7].Value = _inputer;
                    paras[8].Value = _cusCol1;
                    paras[9].Value = _keyWord;
                    // Unlike the IDs, _hits is not checked for emptiness first, so "" throws here
                    // and null becomes 0.
                    paras[10].Value = Convert.ToInt32(_hits);
                    paras[11].Value = _articleInstr;
                    // Convert.ToDateTime parses with the current culture's date format, so the
                    // same text can give different dates, or fail, on machines set to different
                    // cultures.
                    paras[12].Value = Convert.ToDateTime(_createTime);
                    paras[13].Value = Convert.ToDateTime(_updateTime);
                    // Convert.ToInt16 only accepts numeric text, so the bit flags must come as "0"
                    // or "1". The text "True" throws and the method returns 0.
                    paras[14].Value = Convert.ToInt16(_onTop);
                    paras[15].Value = Convert.ToInt16(_elite);
                    paras[16].Value = _content;
                    paras[17].Value = Convert.ToInt16(_isPic);
                    paras[18].Value = _cusCol2;
                    paras[19].Value = _cusCol3;
                    paras[20].Value = Convert.ToInt16(_stateNow);
                    paras[21].Value = _picPath;
                    // Marking this slot as ReturnValue makes ADO.NET fill it with the procedure's
                    // RETURN value after the call.
                    paras[22].Direction = ParameterDirection.ReturnValue;
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Article_Insert", paras);
                    // A 0 here can come from the procedure itself, from the validation branch or
                    // from the catch.
                    return (int)paras[22].Value;//返回值小于0 编辑信息失败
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
        #endregion

        #region 文章动作
        /// <summary>
        /// 文章动作
        /// </summary>
        /// <param name="articleId"></param>
        /// <param name="action"></param>
        /// <param name="typeId"></param>
        public override void Action_Article(string articleId, string action, string typeId)
        {
            // typeId is matched exactly and case-sensitively, and only the three cases below pick
            // a procedure.
            string spName = "";
            // If any argument is empty nothing runs, and the method returns nothing that tells the
            // caller the call was skipped.
            if (!string.IsNullOrEmpty(articleId) && !string.IsNullOrEmpty(action) && !string.IsNullOrEmpty(typeId))
            {
                SqlParameter[] paras;
                switch (typeId)
                {
                    case "onTop":
                        spName = "sp_Article_onTop";
                        break;
                    case "TJ":
                        spName = "sp_Article_TJ";
                        break;
                    case "pass":
                        spName = "sp_Article_Pass";
                        break;
                    default:
                        break;
                }
                paras = new SqlParameter[]{ 
                    new SqlParameter("@articleId",SqlDbType.Int),
                    new SqlParameter("@action",SqlDbType.Int)
                };
                // articleId and action go in as strings to Int parameters. They are converted when
                // the command runs, so non-numeric text raises an exception, and with no try here
                // it reaches the caller.
                paras[0].Value = articleId;           //文章ID
                paras[1].Value = action;              //动作
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, spName, paras);
            }
        } 
        #endregion

        #region 删除文章
        /// <summary>
        /// 删除文章
        /// </summary>
        /// <param name="articleId">文章ID</param>
        /// <returns>成功返回1，不成功返回0</returns>
        public override int Del_Article(string articleId)
        {
            // Every exception, including a non-numeric articleId that fails when the Int parameter
            // is converted, becomes 0.
            try
            {
                if (!string.IsNullOrEmpty(articleId))
                {
                    SqlParameter[] paras = new SqlParameter[]{ 
                        new SqlParameter("@articleId",SqlDbType.Int),
                        new SqlParameter("@RetVal",SqlDbType.Int)
                    };
                    paras[0].Value = articleId;                     //文章ID
                    paras[1].Direction = ParameterDirection.ReturnValue;
                    // This result is what SqlHelper.ExecuteNonQuery returns, unlike AddArticle and
                    // UpdateArticle, which read the return-value slot.
                    return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Article_Del", paras);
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
        #endregion

        #region 获取信息列表
        /// <summary>
        ///  获取文章列表
        /// </summary>
        /// <param name="topItem">获取条数</param>
        /// <param name="classId">栏目ID</param>
        /// <param name="WordCount">截取字符数</param>
        /// <param name="channelId">频道ID</param>
        /// <returns></returns>
        public override IList<MT_Article> GetInfos(int topItem, int classId, int WordCount, int channelId)//获取ID标题列表list
        {
            // The list is created before the try, so callers always get a list. After a failure it
            // holds only the rows read so far.
            IList<MT_Article> __list = new List<MT_Article>();
            SqlDataReader rdr = null;
            try
            {
                // getParas returns the parameters in the order classID, channelID, topID, so these
                // indices must follow that order.
                SqlParameter[] paras = getParas();
                paras[0].Value = classId;
                paras[1].Value = channelId;
                paras[2].Value = topItem;
                rdr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sql_getArticleList", paras);
                while (rdr.Read())
                {
                    // The length check uses the safe title read, but the text comes from column
                    // ordinal 1, so title must be the second column. Trace with WordCount 10:
                    // "Hello world again" (17 chars) becomes "Hello worl...". With WordCount 0
                    // every non-empty title becomes "...". A NULL title makes GetString throw, and
                    // the loop stops there.
                    MT_Article temModel = new MT_Article(GetSafeData.ValidateDataReader_N(rdr, "articleID"), GetSafeData.ValidateDataReader_S(rdr, "title").Length > WordCount ? rdr.GetString(1).Substring(0, WordCount) + "..." : rdr.GetString(1));
                    __list.Add(temModel);
                }
            }
            catch
            {
            }
            finally
            {
                // Closing in finally releases the reader even when a row fails part way through
                // the loop.
                if (rdr != null) rdr.Close();
            }
            return __list;
        }

        /// <summary>
        /// Builds a new array on each call, so values set for one query never carry into another.
        /// </summary>
        internal SqlParameter[] getParas()
        {
            return new SqlParameter[]{
                new SqlParameter("@classID",SqlDbType.Int),
                    new SqlParameter("@channelID",SqlDbType.Int),
                        new SqlParameter("@topID",SqlDbType.Int)};
        }
        #endregion

        #region 根据文章ID获取文章对象信息
        /// <summary>
        /// 根据文章ID获取文章对象信息
        /// </summary>
        /// <param name="_articleID">文章ID</param>
        /// <returns>文章实体对象</returns>
        public override MT_Article GetSingleArticleInfo(string _articleID)
        {
            // This default object is returned when the id is empty or no row comes back, so the
            // result is never null.
            MT_Article temModel = new MT_Article();
            SqlDataReader rdr = null;
            // There is no catch here, so conversion, cast and database errors reach the caller
            // after the finally closes the reader.
            try
            {
                if (!string.IsNullOrEmpty(_articleID))
                {
                    SqlParameter para = new SqlParameter("@articleId", SqlDbType.Int);
                    // A non-numeric id throws here, before any database call.
                    para.Value = Convert.ToInt32(_articleID);
                    rdr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Article_SingleSelect", para);
                    // Each row replaces temModel, so with several rows the last one wins.
                    while (rdr.Read())
                    {
                        // onTop, elite and isPic are unboxed directly, unlike the other columns. A
                        // NULL in any of them throws an InvalidCastException that escapes the
                        // method.
                        temModel = new MT_Article(
                            GetSafeData.ValidateDataReader_N(rdr, "articleID"),
								GetSafeData.ValidateDataReader_N(rdr, "channelID"),
								GetSafeData.ValidateDataReader_N(rdr, "classID"),
								GetSafeData.ValidateDataReader_S(rdr, "title"),
								GetSafeData.ValidateDataReader_S(rdr, "subTitle"),
								GetSafeData.ValidateDataReader_S(rdr, "author"),
								GetSafeData.ValidateDataReader_S(rdr, "copyFrom"),
								GetSafeData.ValidateDataReader_S(rdr, "linkUrl"),
								GetSafeData.ValidateDataReader_S(rdr, "inputer"),
								GetSafeData.ValidateDataReader_S(rdr, "cusCol1"),
								GetSafeData.ValidateDataReader_S(rdr, "keyWord"),
								GetSafeData.ValidateDataReader_N(rdr, "hits"),
								GetSafeData.ValidateDataReader_S(rdr, "articleInstr"),
								GetSafeData.ValidateDataReader_T(rdr, "createTime"),
								GetSafeData.ValidateDataReader_T(rdr, "updateTime"),
								(bool)rdr["onTop"],
								(bool)rdr["elite"],
								GetSafeData.ValidateDataReader_S(rdr, "content"),
								(bool)rdr["isPic"],
								GetSafeData.ValidateDataReader_S(rdr, "cusCol2"),
								GetSafeData.ValidateDataReader_S(rdr, "cusCol3"),
								GetSafeData.ValidateDataReader_N(rdr, "stateNow"),
								GetSafeData.ValidateDataReader_S(rdr, "picPath")
                            );
                    }
                }
            }
            finally
            {
                if (rdr != null) rdr.Close();
            }
            return temModel;
        }
        #endregion

        #region 修改文章
        /// <summary>
        /// 修改文章
        /// </summary>
        /// <param name="_articleID"></param>
        /// <param name="_channelID"></param>
        /// <param name="_classID"></param>
        /// <param name="_title"></param>
        /// <param name="_subTitle"></param>
        /// <param name="_author"></param>
        /// <param name="_copyFrom"></param>
        /// <param name="_linkUrl"></param>
        /// <param name="_inputer"></param>
        /// <param name="_cusCol1"></param>
        /// <param name="_keyWord"></param>
        /// <param name="_hits"></param>
        /// <param name="_articleInstr"></param>
        /// <param name="_createTime"></param>
        /// <param name="_updateTime"></param>
        /// <param name="_onTop"></param>
        /// <param name="_elite"></param>
        /// <param name="_content"></param>
        /// <param name="_isPic"></param>
        /// <param name="_cusCol2"></param>
        /// <param name="_cusCol3"></param>
        /// <param name="_stateNow"></param>
        /// <param name="_picPath"></param>
        /// <returns>成功 1 不成功返回0</returns>
        public override int UpdateArticle(string _articleID,
            string _channelID,
            string _classID,
            string _title,
            string _subTitle,
            string _author,
            string _copyFrom,
            string _linkUrl,
            string _inputer,
            string _cusCol1, 
            string _keyWord,
            string _hits,
            string _articleInstr,
            string _createTime,
            string _updateTime, 
            string _onTop,
            string _elite,
            string _content, 
            string _isPic, 
            string _cusCol2,
            string _cusCol3, 
            string _stateNow,
            string _picPath)
        {
            // As in AddArticle, every failure, including failed string conversions, returns 0.
            try
            {
                // The article ID is required here as well as the four fields AddArticle requires.
                if (!string.IsNullOrEmpty(_articleID) && !string.IsNullOrEmpty(_channelID) && !string.IsNullOrEmpty(_classID) && !string.IsNullOrEmpty(_title) && !string.IsNullOrEmpty(_content))
                {
                    // The layout matches AddArticle's array, with @_articleID added at index 22
                    // and the return-value slot moved to index 23.
                    SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@_channelID",SqlDbType.Int),
                new SqlParameter("@_classID",SqlDbType.Int),
                new SqlParameter("@_title",SqlDbType.VarChar,100),
                new SqlParameter("@_subTitle",SqlDbType.VarChar,100),
                new SqlParameter("@_author",SqlDbType.VarChar,50),
                new SqlParameter("@_copyFrom",SqlDbType.VarChar,50),
                new SqlParameter("@_linkUrl",SqlDbType.VarChar,100),
                new SqlParameter("@_inputerl",SqlDbType.VarChar,50),
                new SqlParameter("@_cusCol1",SqlDbType.VarChar,50),
                new SqlParameter("@_keyWord",SqlDbType.VarChar,200),
                new SqlParameter("@_hits",SqlDbType.Int),
                new SqlParameter("@_articleInstr",SqlDbType.NText),
                new SqlParameter("@_createTime",SqlDbType.DateTime),
                new SqlParameter("@_updateTime",SqlDbType.DateTime),
                new SqlParameter("@_onTop",SqlDbType.Bit),
                new SqlParameter("@_elite",SqlDbType.Bit),
                new SqlParameter("@_content",SqlDbType.NText),
                new SqlParameter("@_isPic",SqlDbType.Bit),
                new SqlParameter("@_cusCol2",SqlDbType.NVarChar,50),
                new SqlParameter("@_cusCol3",SqlDbType.NVarChar,50),
                new SqlParameter("@_stateNow",SqlDbType.SmallInt),
                new SqlParameter("@_picPath",SqlDbType.VarChar,100),
                new SqlParameter("@_articleID",SqlDbType.Int),
                new SqlParameter("@RetVal",SqlDbType.Int)
                    };
                    paras[0].Value = Convert.ToInt32(_channelID);
                    paras[1].Value = Convert.ToInt32(_classID);
                    paras[2].Value = _title;
                    paras[3].Value = _subTitle;
                    paras[4].Value = _author;
                    paras[5].Value = _copyFrom;
                    paras[6].Value = _linkUrl;
                    paras[7].Value = _inputer;
                    paras[8].Value = _cusCol1;
                    paras[9].Value = _keyWord;
                    paras[10].Value = Convert.ToInt32(_hits);
                    paras[11].Value = _articleInstr;
                    paras[12].Value = Convert.ToDateTime(_createTime);
                    paras[13].Value = Convert.ToDateTime(_updateTime);
                    paras[14].Value = Convert.ToInt16(_onTop);
                    paras[15].Value = Convert.ToInt16(_elite);
                    paras[16].Value = _content;
                    paras[17].Value = Convert.ToInt16(_isPic);
                    paras[18].Value = _cusCol2;
                    paras[19].Value = _cusCol3;
                    paras[20].Value = Convert.ToInt16(_stateNow);
                    paras[21].Value = _picPath;
                    // The ID is converted last, so a bad ID is only found after all the other
                    // conversions have passed.
                    paras[22].Value = Convert.ToInt32(_articleID);
                    paras[23].Direction = ParameterDirection.ReturnValue;
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.StoredProcedure, "sp_Article_Update", paras);
                    // As with insert, 0 can mean bad input, an exception or the procedure's own
                    // result.
                    return (int)paras[23].Value;//返回值小于0 编辑信息失败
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
        #endregion

        #region 获取自定义类型1、2、3的名称
        /// <summary>
        /// 获取自定义类型1、2、3的名称
        /// </summary>
        /// <param name="_channelID"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        public override string GetCusColName(string _channelID, string colName)
        {
            // Starts as an empty string, which is what is returned when the lookup fails and
            // colName contains none of the digits 1, 2 or 3.
            string result = "";
            try
            {
                // colName goes inside brackets with each ] doubled, so it stays a single
                // identifier. The channel ID is put through int.Parse, so only an integer reaches
                // the SQL text. If no row matches, the scalar is null and the cast gives null, not
                // a fallback label. A DBNull or non-string value fails the cast and falls to the
                // catch.
                result = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select [" + colName.Replace("]", "]]") + "] from MT_InforChannel where  MT_ID=" + int.Parse(_channelID), new SqlParameter[0]);
            }
            catch
            {
                // The checks run in order and a later match wins: "cusCol1" gets the first label,
                // and "cusCol12" matches both 1 and 2 and ends with the second.
                if(colName.Contains("1"))
                    result = "自定义类型1";
                if(colName.Contains("2"))
                    result = "自定义类型2";
                if(colName.Contains("3"))
                    result = "自定义类型3";
            }
            // The result is the column text, null when no channel row matched, a fallback label,
            // or the empty string.
            return result;
        } 
        #endregion
    }
}
