/*
 * Adds one to an article's hit count when the handler is requested with an id query value, and
 * writes no response body.
 */
using System.Web;
using System.Data.SqlClient;//用于sql数据库
using System.Data;
using System.Web.Services;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.Channel.news
{
    /// <summary>
    /// news1 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class news1 : IHttpHandler
    {
       
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // A missing id arrives as null and is ignored by UpdateTimes.
            UpdateTimes(context.Request["id"]);
        }

        #region 点击率+1
        /// <summary>
        /// 点击率+1
        /// </summary>
        /// <param name="_times"></param>
        public void UpdateTimes(string _times)
        {
            // Empty or absent ids skip the database call entirely.
            if (!string.IsNullOrEmpty(_times))
            {
                try
                {
                    // int.Parse means only an integer reaches the SQL text; a non-numeric id
                    // throws and the empty catch drops it, so nothing is updated and no error is
                    // returned.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Article set " +
                        "  hits=hits+1" + "  where articleID=" + int.Parse(_times));
                }
                catch
                {
                }
            }
        }

        #endregion

        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET build a new handler instance for each request.
                return false;
            }
        }
    }
}
