/*
 * Records each visitor by IP address in MT_Counter, keeping a visit count, the last visit time and
 * the last referring URL. The handler calls counts, which first runs a lookup for the IP and then
 * either increments the existing row or inserts a new one. The lookup reader is closed before the
 * write is issued. The handler writes no response body.
 */
using System.Web;
using System.Data.SqlClient;//用于sql数据库
using System.Data;
using System.Web.Services;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.Counters
{
    /// <summary>
    /// Counter1 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Counter1 : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            counts();
        }
        #region 访问计数
        public void counts()
        {

            // The address is passed through replaceTextareaStr before use, so the stored and
            // compared IP is that transformed string.
            string ip = WebUtility.replaceTextareaStr(System.Web.HttpContext.Current.Request.UserHostAddress.ToString());//获取访问者ip
            string from = "";
            try
            {
                // UrlReferrer is null when the browser sends no referrer; ToString then throws,
                // and the catch leaves from as an empty string.
                from = System.Web.HttpContext.Current.Request.UrlReferrer.ToString();//上一跳
            }
            catch
            {
            }
            string ip_exit = "select top 1  id from MT_Counter where [ip]=@ip";
            bool IsExit = false;
            SqlDataReader odr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, ip_exit, new SqlParameter[] { new SqlParameter("@ip", ip) });
            // Any row at all marks the IP as known; top 1 limits the read to one row.
            while (odr.Read())
            {
                IsExit = true;
            }
            odr.Close();//一定要关闭，不然后面会有其他操作该表
            string sql_c; string sql_i;
            if (IsExit)//由于sql server不像access一样，两个datareader可以并行，因此分段写sql语句，而不是
            //放到一个datareader中执行
            {
                // The update matches every row with this IP, so duplicate rows for one IP would
                // all be incremented.
                sql_c = " update MT_Counter set counts=counts+1,lasttime=@lasttime,fromlink=@fromlink where [ip]=@ip";
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql_c,
                    new SqlParameter[] { new SqlParameter("@lasttime", System.DateTime.Now.ToString()), new SqlParameter("@fromlink", from), new SqlParameter("@ip", ip) });
            }
            else
            {

                // New visitors start at a count of 1; the time is put into the SQL text as the
                // server's local DateTime string.
                sql_i = " insert into MT_Counter(ip,counts,lasttime,fromlink) values(@ip,1,'" + System.DateTime.Now.ToString() + "',@fromlink)";
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql_i,
                    new SqlParameter[] { new SqlParameter("@ip", ip), new SqlParameter("@fromlink", from) });
            }
        }
        #endregion
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
