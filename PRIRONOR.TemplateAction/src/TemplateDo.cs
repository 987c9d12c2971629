/*
 * Keeps the site's template data in SQL Server through SqlHelper: template schemes in
 * MT_TemplateProgramme, templates in MT_Templates grouped by scheme, channel and type, and dynamic
 * pages in MT_DynamicPage. Writers keep one default per group by clearing the old flag before
 * setting a new one. Rendering reads the default template under the default scheme, or a channel
 * template found by directory name, and passes its text to GetStringData.GetResultStr.
 * GetUrlChannel extracts that directory name from a path. Most methods swallow exceptions and
 * return an empty value or -1.
 */
using System;
using System.Web;
using PRIRONOR.DBUtility;
using System.Data;
using System.Data.SqlClient;

namespace PRIRONOR.TemplateAction
{
    public class TemplateDo
    {
        #region 模板方案

        #region 获取模板方案
        /// <summary>
        /// Reads every scheme into TemplateModel objects, highest TP_ID first. If a row fails to
        /// parse or the query throws, the rows already read are still returned. On total failure
        /// the list is empty rather than null.
        /// </summary>
        public static System.Collections.Generic.List<TemplateModel> GetTemplateList()
        {
            System.Collections.Generic.List<TemplateModel> _List = new System.Collections.Generic.List<TemplateModel>();
            try
            {
                string sql = "select * from MT_TemplateProgramme order by TP_ID desc";
                SqlDataReader dr;
                dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql);
                while (dr.Read())
                {
                    TemplateModel mObj = new TemplateModel((int.Parse(dr["TP_ID"].ToString())), dr["TP_Name"].ToString(), dr["TP_Des"].ToString(),                        int.Parse(dr["TP_IsDefault"].ToString()));
                    _List.Add(mObj);
                }
                dr.Close();
            }
            catch
            {
            }
            return _List;
        }

        // 获取模板方案单条数据的名称和描述
        public static TemplateModel GetTemplateSingleNameDes(string _mid)
        {
            // This default-constructed model is returned unchanged when _mid is empty or
            // non-numeric, or when no row matches. TP_ID is never filled in; only the name,
            // description and default flag are.
            TemplateModel _Info = new TemplateModel();
            if (!string.IsNullOrEmpty(_mid))
            {
                try
                {
                    SqlDataReader dr;
                    dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select TP_Name,TP_Des,TP_IsDefault from MT_TemplateProgramme where TP_ID=" + int.Parse(_mid));
                    while (dr.Read())
                    {
                        _Info.TP_Name = dr["TP_Name"].ToString();
                        _Info.TP_Des = dr["TP_Des"].ToString();
                        _Info.TP_IsDefault = int.Parse(dr["TP_IsDefault"].ToString());
                    }
                    dr.Close();
                }
                catch
                {
                }
            }
            return _Info;
        }
        #endregion

        //修改模板方案名称、描述
        public static int UpdateTemplateSingleNameDes(string _mid, string _name, string _des)
        {
            // Both the id and a non-empty name are required, and a null description is stored as
            // the empty string. Returns the ExecuteNonQuery result, or -1 when a check fails or
            // anything throws, including a non-numeric _mid.
            if (!string.IsNullOrEmpty(_mid) && !string.IsNullOrEmpty(_name))
            {
                try
                {
                    SqlParameter[] ps ={
                                   new SqlParameter("@TP_Name",SqlDbType.VarChar),
                                   new SqlParameter("@TP_Des",SqlDbType.VarChar)
                               };
                    ps[0].Value = _name;
                    ps[1].Value = _des ?? "";
                    return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_TemplateProgramme set TP_Name=@TP_Name,TP_Des=@TP_Des where TP_ID=" + int.Parse(_mid), ps);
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

        //添加模板方案
        public static int AddTemplate(TemplateModel templateObj)
        {
            // Returns -1 on any failure, including a null templateObj. Name and description are
            // bound as VarChar(50) parameters.
            string strSql = "insert into MT_TemplateProgramme(TP_Name,TP_Des,TP_IsDefault) values(@TP_Name,@TP_Des,@TP_IsDefault)";
            try
            {
                SqlParameter[] ps ={
                                   new SqlParameter("@TP_Name",SqlDbType.VarChar,50),
                                   new SqlParameter("@TP_Des",SqlDbType.VarChar,50),
                                   new SqlParameter("@TP_IsDefault",SqlDbType.Int)
                               };
                ps[0].Value = templateObj.TP_Name;
                ps[1].Value = templateObj.TP_Des;
                ps[2].Value = templateObj.TP_IsDefault;
                return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, ps);
            }
            catch
            {
                return -1;
            }
        }

        //修改模板使用状态
        public static void UpdateTemplateStatus(int _status, int _Mo_id)
        {
            try
            {
                // Clearing every scheme first leaves the second statement as the only source of a
                // set flag. With _status 1, only scheme _Mo_id (if it exists) ends up default;
                // with _status 0, none does. The two updates run separately, so if the second
                // throws, the clear has already taken effect.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_TemplateProgramme set TP_IsDefault=0");//先清除所有使用状态
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_TemplateProgramme set TP_IsDefault=" + _status + " where TP_ID=" + _Mo_id);//只更改单条使用状态
            }
            catch
            { }
        }

        //获取模板使用状态
        public static string GetTemplateUseStatus()
        {
            try
            {
                // Returns the TP_ID of the default scheme as text; any exception is swallowed and
                // gives the empty string.
                string sql = "Select TP_ID from MT_TemplateProgramme where TP_IsDefault=1";
                return SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql).ToString();
            }
            catch
            {
                return "";
            }
        }

        //删除模板
        public static void DelTemplate(int _id)
        {
            try
            {
                // The scheme row is removed first, then every template whose Mo_Tp points to it.
                // If the first delete throws, the second never runs and the templates stay.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_TemplateProgramme where TP_ID=" + _id);
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Templates where Mo_Tp=" + _id);
            }
            catch
            { }
        }

        //复制模板方案
        public static void CopyTemplate(int _id)
        {
            try
            {
                // The copy keeps the description and gets the source name with '副本' appended. Its
                // TP_IsDefault is 0 because the CASE maps both 1 and 0 to 0, so copying never
                // changes which scheme is default. An _id with no row inserts nothing.
                string sqlStr = "INSERT INTO [MT_TemplateProgramme]( [TP_Name], [TP_Des], [TP_IsDefault]) select [TP_Name]+'副本' as TP_Name, [TP_Des], case [TP_IsDefault] when 1 then 0 when 0 then 0 end   from [MT_TemplateProgramme] where TP_ID=" + _id;
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sqlStr);
            }
            catch
            { }
        }
        #endregion

        #region 动态页
        //添加动态页
        public static int AddDynamicPage(string _name, string _text, string _content)
        {
            // DynamicPage_Date comes from the database server clock through getdate(), not from
            // the web server. Returns the ExecuteNonQuery result, or -1 on failure.
            string sql = "insert into MT_DynamicPage(DynamicPage_Name,DynamicPage_Text,DynamicPage_Content,DynamicPage_Date)values(@DynamicPage_Name,@DynamicPage_Text,@DynamicPage_Content,getdate())";
            try
            {
                SqlParameter[] parameters ={
                    new SqlParameter("@DynamicPage_Name",SqlDbType.VarChar,50),
                    new SqlParameter("@DynamicPage_Text",SqlDbType.Text),
                    new SqlParameter("@DynamicPage_Content",SqlDbType.Text)
                                         };
                parameters[0].Value = _name;
                parameters[1].Value = _text;
                parameters[2].Value = _content;
                return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, parameters);
            }
            catch
            {
                return -1;
            }
        }
        //获取动单个数据
        public static System.Data.DataSet GetDynamicPage(string _colNames, string _id)
        {
            // An empty _id returns this empty DataSet. A non-numeric _id or a null column list
            // throws inside the try and also yields an empty DataSet. _colNames is a
            // comma-separated list passed through QuoteColumnList, so "*" selects all columns.
            System.Data.DataSet ds = new System.Data.DataSet();
            if (!string.IsNullOrEmpty(_id))
            {
                try
                {
                    ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select " + QuoteColumnList(_colNames) + " from MT_DynamicPage where   DynamicPage_ID=" + int.Parse(_id));
                }
                catch
                {
                }
            }
            return ds;
        }


        //删除动态页
        public static void DelDynamicPage(string _id)
        {
            // A null or non-numeric _id throws, and nothing is deleted.
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_DynamicPage where DynamicPage_ID=" + int.Parse(_id));
        }

        //修改动态页
        public static int UpdateDynamicPage(string _id, string _name, string _text, string _val)
        {
            // Name, content and id are required; text may be null and is then stored as empty. The
            // update also resets DynamicPage_Date to the server's current time. Returns -1 when a
            // check fails or on any exception.
            if (!string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(_val) && !string.IsNullOrEmpty(_id))
            {
                try
                {
                    SqlParameter mObjParam;
                    mObjParam = new SqlParameter("@Val", SqlDbType.Text);
                    mObjParam.Value = _val;
                    SqlParameter mNameParam = new SqlParameter("@Name", SqlDbType.VarChar);
                    mNameParam.Value = _name;
                    SqlParameter mTextParam = new SqlParameter("@Text", SqlDbType.Text);
                    mTextParam.Value = _text ?? "";
                    return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_DynamicPage set DynamicPage_Name=@Name,DynamicPage_Text=@Text, DynamicPage_Content=@Val,DynamicPage_Date=getdate()  where DynamicPage_ID=" + int.Parse(_id), mNameParam, mTextParam, mObjParam);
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

        //添加动态页(含所属分类、关键字、动态名称)
        public static int AddDynamicPage(string _name, string _text, string _content, string _kindid, string _key, string _dyname)
        {
            // Same as the three-argument overload, plus the page's class (Dykindid), keywords
            // (Dynamekey) and dynamic name (Dyname_Name). Returns the ExecuteNonQuery result, or -1
            // on failure.
            string sql = "insert into MT_DynamicPage(DynamicPage_Name,DynamicPage_Text,DynamicPage_Content,DynamicPage_Date,Dykindid,Dynamekey,Dyname_Name)values(@DynamicPage_Name,@DynamicPage_Text,@DynamicPage_Content,getdate(),@Dykindid,@Dynamekey,@Dyname_Name)";
            try
            {
                SqlParameter[] parameters ={
                    new SqlParameter("@DynamicPage_Name",SqlDbType.VarChar,50),
                    new SqlParameter("@DynamicPage_Text",SqlDbType.Text),
                    new SqlParameter("@DynamicPage_Content",SqlDbType.Text),
                    new SqlParameter("@Dykindid",SqlDbType.Int),
                    new SqlParameter("@Dynamekey",SqlDbType.NVarChar),
                    new SqlParameter("@Dyname_Name",SqlDbType.NVarChar)
                                         };
                parameters[0].Value = _name;
                parameters[1].Value = _text ?? "";
                parameters[2].Value = _content;
                parameters[3].Value = Util.GetStringToInt32(_kindid);
                parameters[4].Value = _key ?? "";
                parameters[5].Value = _dyname ?? "";
                return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, parameters);
            }
            catch
            {
                return -1;
            }
        }

        //修改动态页(含所属分类、关键字、动态名称)
        public static int UpdateDynamicPage(string _id, string _name, string _text, string _val, string _kindid, string _key, string _dyname)
        {
            // Same checks and date reset as the four-argument overload, and also writes Dykindid,
            // Dynamekey and Dyname_Name. Returns -1 when a check fails or on any exception.
            if (!string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(_val) && !string.IsNullOrEmpty(_id))
            {
                try
                {
                    SqlParameter[] ps ={
                        new SqlParameter("@Name",SqlDbType.VarChar),
                        new SqlParameter("@Text",SqlDbType.Text),
                        new SqlParameter("@Val",SqlDbType.Text),
                        new SqlParameter("@Dykindid",SqlDbType.Int),
                        new SqlParameter("@Dynamekey",SqlDbType.NVarChar),
                        new SqlParameter("@Dyname_Name",SqlDbType.NVarChar),
                        new SqlParameter("@ID",SqlDbType.Int)
                                       };
                    ps[0].Value = _name;
                    ps[1].Value = _text ?? "";
                    ps[2].Value = _val;
                    ps[3].Value = Util.GetStringToInt32(_kindid);
                    ps[4].Value = _key ?? "";
                    ps[5].Value = _dyname ?? "";
                    ps[6].Value = int.Parse(_id);
                    return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_DynamicPage set DynamicPage_Name=@Name,DynamicPage_Text=@Text,DynamicPage_Content=@Val,DynamicPage_Date=getdate(),Dykindid=@Dykindid,Dynamekey=@Dynamekey,Dyname_Name=@Dyname_Name where DynamicPage_ID=@ID", ps);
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
        #endregion

        #region 模板
        //添加模板
        public static int AddTemplate(string _name, string _TP, string _channel, string _type, string _content, string _isDefault)
        {
            // Adds a template to MT_Templates and returns the ExecuteNonQuery result, or -1 on any
            // failure.
            string sql = "insert into MT_Templates(Mo_Name,Mo_Tp,Mo_Channel,Mo_Type,Mo_Content,Mo_IsDefault)values(@Mo_Name,@Mo_Tp,@Mo_Channel,@Mo_Type,@Mo_Content,@Mo_IsDefault)";
            try
            {
                SqlParameter[] ps ={
                    new SqlParameter("@Mo_Name",SqlDbType.VarChar,50),
                    new SqlParameter("@Mo_Tp",SqlDbType.Int),
                    new SqlParameter("@Mo_Channel",SqlDbType.Int),
                    new SqlParameter("@Mo_Type",SqlDbType.Int),
                    new SqlParameter("@Mo_Content",SqlDbType.Text),
                    new SqlParameter("@Mo_IsDefault",SqlDbType.Int)
                                   };
                ps[0].Value = _name;
                ps[1].Value = _TP;
                ps[2].Value = _channel;
                ps[3].Value = _type;
                ps[4].Value = _content;
                ps[5].Value = _isDefault;
                if (!string.IsNullOrEmpty(_isDefault))
                {
                    // Only the literal "1" triggers the reset. The old default for the same
                    // scheme, channel and type is cleared before the insert, so the new row
                    // becomes the single default of its group. If the reset throws, the insert is
                    // skipped and -1 is returned.
                    if (_isDefault == "1")
                    {
                        //先清除同类模板的默认状态
                        SqlParameter[] resetPs ={
                            new SqlParameter("@Mo_Tp",SqlDbType.Int),
                            new SqlParameter("@Mo_Channel",SqlDbType.Int),
                            new SqlParameter("@Mo_Type",SqlDbType.Int)
                                               };
                        resetPs[0].Value = _TP;
                        resetPs[1].Value = _channel;
                        resetPs[2].Value = _type;
                        string resetSql = " update   MT_Templates   set Mo_IsDefault =0  where Mo_ID=(select Mo_ID from MT_Templates where Mo_Tp=@Mo_Tp and Mo_Channel=@Mo_Channel and Mo_Type=@Mo_Type  and  Mo_IsDefault=1)";
                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, resetSql, resetPs);
                    }
                }
                return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, ps);
            }
            catch
            {
                return -1;
            }
        }

        //获取模板指定列的值
        public static System.Data.DataSet GetColVal(string _mid, string _colName)
        {
            // Mo_StyleName is always selected in front of the requested columns, so asking for
            // "Mo_Content" gives a table with Mo_StyleName and Mo_Content. Empty arguments, a
            // non-numeric _mid or a failing query give an empty DataSet.
            System.Data.DataSet ds = new System.Data.DataSet();
            if (!string.IsNullOrEmpty(_colName) && !string.IsNullOrEmpty(_mid))
            {
                try
                {
                    ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select Mo_StyleName," + QuoteColumnList(_colName) + " from MT_Templates where Mo_ID=" + int.Parse(_mid));
                }
                catch
                {
                }
            }
            return ds;
        }

        //修改模板
        public static int UpdateTemplate(string _id, string _name, string _TP, string _channel, string _type, string _content, string _isDefault)
        {
            // _id is parsed here, before the try, so a null or non-numeric id throws to the caller
            // instead of returning -1.
            string sql = "update MT_Templates set Mo_Name=@Mo_Name,Mo_Tp=@Mo_Tp,Mo_Channel=@Mo_Channel,Mo_Type=@Mo_Type,Mo_Content=@Mo_Content,Mo_IsDefault=@Mo_IsDefault where Mo_ID=" + int.Parse(_id);
            try
            {
                SqlParameter[] ps ={
                    new SqlParameter("@Mo_Name",SqlDbType.VarChar,50),
                    new SqlParameter("@Mo_Tp",SqlDbType.Int),
                    new SqlParameter("@Mo_Channel",SqlDbType.Int),
                    new SqlParameter("@Mo_Type",SqlDbType.Int),
                    new SqlParameter("@Mo_Content",SqlDbType.Text),
                    new SqlParameter("@Mo_IsDefault",SqlDbType.Int)
                                   };
                ps[0].Value = _name;
                ps[1].Value = _TP;
                ps[2].Value = _channel;
                ps[3].Value = _type;
                ps[4].Value = _content;
                ps[5].Value = _isDefault;
                if (!string.IsNullOrEmpty(_isDefault))
                {
                    if (_isDefault == "1")
                    {
                        //先清除同类其他模板的默认状态
                        SqlParameter[] resetPs ={
                            new SqlParameter("@Mo_Tp",SqlDbType.Int),
                            new SqlParameter("@Mo_Channel",SqlDbType.Int),
                            new SqlParameter("@Mo_Type",SqlDbType.Int)
                                               };
                        resetPs[0].Value = _TP;
                        resetPs[1].Value = _channel;
                        resetPs[2].Value = _type;
                        // The extra Mo_ID<> condition leaves the row being updated out of the
                        // reset. Saving a template that is already the default therefore does not
                        // clear its own flag before the update writes it again.
                        string resetSql = " update   MT_Templates   set Mo_IsDefault =0  where Mo_ID=(select Mo_ID from MT_Templates where Mo_Tp=@Mo_Tp and Mo_Channel=@Mo_Channel and Mo_Type=@Mo_Type  and  Mo_IsDefault=1 and Mo_ID<>" + int.Parse(_id) + ")";
                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, resetSql, resetPs);
                    }
                }
                return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, ps);
            }
            catch
            {
                return -1;
            }
        }

        //复制模板
        public static void CopyTemplateContent(int _id)
        {
            try
            {
                // Copies a template within its scheme, channel and type and appends '副本' to the
                // name. The CASE sets Mo_IsDefault to 0, so the group's current default is kept.
                string sqlStr = "INSERT INTO [MT_Templates]( [Mo_Name], [Mo_Tp], [Mo_Channel],[Mo_Type],[Mo_Content],[Mo_IsDefault]) select [Mo_Name]+'副本' as Mo_Name,[Mo_Tp],[Mo_Channel],[Mo_Type] ,[Mo_Content],case [Mo_IsDefault] when 1 then 0 when 0 then 0 end   from [MT_Templates] where Mo_ID=" + _id;
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sqlStr);
            }
            catch
            { }
        }

        //删除模板
        public static void DelTemplateContent(int _id)
        {
            try
            {
                // Removes only this template row; its scheme in MT_TemplateProgramme is untouched.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Templates where Mo_ID=" + _id);
            }
            catch
            { }
        }

        //获取当前方案下默认模板解析后的内容
        public static string GetAnalysisContent(int _channelId, int _type)
        {
            string _content = "";
            try
            {
                // Both flags must hold: the scheme must be the default one, and the template must
                // be the default for this channel and type. If several rows match, the loop keeps
                // the last one read.
                string sql = "select Mo_Content from MT_templates mo ,MT_TemplateProgramme tp where mo.Mo_Tp=tp.TP_ID and tp.TP_IsDefault=1 and mo.Mo_Channel=" + _channelId + " and mo.Mo_Type=" + _type + " and mo.Mo_IsDefault=1";
                SqlDataReader dr;
                dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql);
                while (dr.Read())
                {
                    _content = dr[0].ToString();
                }
                dr.Close();
            }
            catch
            {
            }
            // Only non-empty content goes to GetStringData.GetResultStr. If no template matched or
            // the query failed, the empty string is returned without that call.
            if (!string.IsNullOrEmpty(_content))
            {
                GetStringData gsd = new GetStringData();
                _content = gsd.GetResultStr(_content);
            }
            return _content;
        }

        //静态生成的固定页(admin/Templates/mainpage.aspx)及其动态页所显示模板的频道、类型:
        //index.aspx 1/1、User/Login1.aspx 7/3、User/Reg.aspx 7/1、积分商城 integral.html 3/1;其余键(news、newsinfo)在本版没有模板
        private static readonly string[] FixedPageKeys = { "index", "Login", "Reg", "integral" };
        private static readonly int[,] FixedPageTemplates = { { 1, 1 }, { 7, 3 }, { 7, 1 }, { 3, 1 } };

        //模板的频道、类型所对应的固定页键,没有时为 ""
        public static string GetFixedPageKey(int _channelId, int _type)
        {
            for (int i = 0; i < FixedPageKeys.Length; i++)
            {
                if (FixedPageTemplates[i, 0] == _channelId && FixedPageTemplates[i, 1] == _type)
                {
                    return FixedPageKeys[i];
                }
            }
            return "";
        }

        //获取当前方案下固定页(如 "index"、"Login")默认模板解析后的内容,没有模板的键为 ""
        public static string GetAnalysisContents(string _type)
        {
            int i = Array.IndexOf(FixedPageKeys, _type);
            return i < 0 ? "" : GetAnalysisContent(FixedPageTemplates[i, 0], FixedPageTemplates[i, 1]);
        }

        //根据栏目目录获取栏目模板解析后的内容
        public static string getCT(string DirName, string type)
        {
            if (!string.IsNullOrEmpty(DirName))
            {
                string sql = null;
                // The directory is bound as a parameter, and only channels with IsUse=1 are found.
                string channelSql = "Select MT_ID,type from MT_InforChannel where MT_DirName=@DirName and IsUse=1";
                try
                {
                    SqlDataReader dr;
                    dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, channelSql, new SqlParameter("@DirName", DirName));
                    while (dr.Read())
                    {
                        int tplType;
                        // Maps the requested page kind to a template type. "index" gives 4 when
                        // the channel's type column is "1" and 1 otherwise; "list" gives 2,
                        // "detail" gives 3, and any other value gives 1. For example, a channel of
                        // type 1 asked for "index" makes the query below look for an active type 4
                        // template.
                        switch (type)
                        {
                            case "index":
                                tplType = dr["type"].ToString() == "1" ? 4 : 1;
                                break;
                            case "list":
                                tplType = 2;
                                break;
                            case "detail":
                                tplType = 3;
                                break;
                            default:
                                tplType = 1;
                                break;
                        }
                        // When several channels share the directory, each row overwrites sql, so
                        // the last one read decides which channel's template is used.
                        sql = "Select Content from MT_ChannelTemplates where IsUse=1 and type=" + tplType + " and ChannelID=" + dr["MT_ID"].ToString();
                    }
                    // The reader is closed before the template query runs. Its value is converted
                    // by GetStringData.GetResultStr, and any exception along the way returns the
                    // empty string.
                    dr.Close();
                    return new GetStringData().GetResultStr(SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql).ToString());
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

        //从地址中获取栏目目录
        public static string GetUrlChannel(string _url)
        {
            string _channel = "";
            try
            {
                if (!string.IsNullOrEmpty(_url))
                {
                    // LastIndexOf picks the last "Channel/" in the path. Example:
                    // "/site/Channel/news/index.aspx" gives part "Channel/news/index.aspx", start
                    // 8 and end 12, so the result is "news".
                    int pos = _url.LastIndexOf("Channel/");
                    if (pos != -1)
                    {
                        string part = _url.Substring(pos);
                        int start = part.IndexOf("/") + 1;
                        // Because end is the last slash, deeper paths return every segment in
                        // between: "Channel/a/b/x.aspx" gives "a/b".
                        int end = part.LastIndexOf("/");
                        if (start != -1)
                        {
                            if (end >= start)
                            {
                                _channel = part.Substring(start, end - start);
                            }
                            else
                            {
                                // With no slash after the directory, as in "Channel/news", end is
                                // 7, which is below start 8, so everything after "Channel/" is
                                // returned.
                                _channel = part.Substring(start);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return _channel;
        }

        //将逗号分隔的列名转为带方括号的标识符列表
        private static string QuoteColumnList(string _cols)
        {
            // Turns a comma-separated column list into bracketed SQL Server identifiers. Each
            // entry is trimmed, and one outer pair of brackets is removed with its doubled "]]"
            // undone. The name is then wrapped in brackets with any "]" doubled, while "*" passes
            // through bare. Example: "Name, [A]]B], *" becomes "[Name],[A]]B],*". A null list
            // throws, and both callers run this inside a try.
            string[] parts = _cols.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                string col = parts[i].Trim();
                if (col.Length > 1 && col.StartsWith("[") && col.EndsWith("]"))
                {
                    col = col.Substring(1, col.Length - 2).Replace("]]", "]");
                }
                parts[i] = col == "*" ? col : "[" + col.Replace("]", "]]") + "]";
            }
            return string.Join(",", parts);
        }

        //HTML转为普通文本
        public static string HtmlToString(string strHtml)
        {
            // Undoes only these five forms: "<br />" becomes a CRLF and the four entities become
            // their characters, while others such as "&amp;" stay. A null argument throws, since
            // there is no check or catch.
            string str = strHtml;
            str = str.Replace("<br />", "\r\n");
            str = str.Replace("&lt;", "<");
            str = str.Replace("&gt;", ">");
            str = str.Replace("&quot;", "\"");
            str = str.Replace("&#39;", "'");
            return str;
        }
        #endregion
    }
}
