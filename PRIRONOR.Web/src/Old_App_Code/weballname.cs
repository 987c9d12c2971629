/*
 * Static lookups that turn a numeric id into one value from a table: a product's classID or Stock,
 * a class name, a product type name, a member grade name or a scroll ad group name. Public methods
 * that take the id as a string convert it with Util.GetStringToInt32 first. Every lookup then runs
 * one parameterised select through Scalar, which binds the id as @id. When no row matches,
 * Convert.ToString returns an empty string, except in GetproNo, which maps a missing value to 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.Old_App_Code
{
    /// <summary>
    /// 按 ID 取名称等的数据库查询
    /// </summary>
    public class weballname
    {
        /// <summary>
        /// 商品所属的(一级)分类ID(MT_Pro.classID)，没有该商品时返回空字符串
        /// </summary>
        public static string GetClassid(string proid)
        {
            return Convert.ToString(Scalar("select top 1 classID from MT_Pro where pro_id=@id", Util.GetStringToInt32(proid)));
        }

        /// <summary>
        /// 分类名称(Class，各频道的分类)
        /// </summary>
        public static string ClassName(int classid)
        {
            return Convert.ToString(Scalar("select top 1 Class_Name from Class where Class_ID=@id", classid));
        }

        /// <summary>
        /// 商品类型名称(MT_type)
        /// </summary>
        public static string GettypeName(string typeid)
        {
            return Convert.ToString(Scalar("select top 1 typename from MT_type where id=@id", Util.GetStringToInt32(typeid)));
        }

        /// <summary>
        /// 会员等级名称(MT_grade)
        /// </summary>
        public static string getlever(string gradeid)
        {
            return Convert.ToString(Scalar("select top 1 gradeName from MT_grade where id=@id", Util.GetStringToInt32(gradeid)));
        }

        /// <summary>
        /// 商品库存(MT_Pro.Stock)，没有该商品时为 0
        /// </summary>
        public static int GetproNo(string proid)
        {
            object stock = Scalar("select top 1 Stock from MT_Pro where pro_id=@id", Util.GetStringToInt32(proid));
            // A missing product gives null and a NULL Stock column gives DBNull; both map to 0
            // here, since Convert.ToInt32 would throw on DBNull.
            return stock == null || stock == DBNull.Value ? 0 : Convert.ToInt32(stock);
        }

        /// <summary>
        /// 滚动广告组名称(MT_webscrolladlist)
        /// </summary>
        public static string GetScrollItemNameByID(int id)
        {
            return Convert.ToString(Scalar("select top 1 scrollname from MT_webscrolladlist where id=@id", id));
        }

        // 以 @id 为参数执行查询，返回第一行第一列
        private static object Scalar(string sql, int id)
        {
            // Every lookup shares the local-transaction connection string and one int parameter,
            // so each query text must name its placeholder @id.
            return SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, new SqlParameter("@id", id));
        }
    }
}
