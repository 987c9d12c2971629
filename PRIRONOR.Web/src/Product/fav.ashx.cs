/*
 * Handles a request that adds a product to the current user's favourites. ProcessRequest checks
 * that pid, pname, price and vipprice are all present in the request and that a userid value comes
 * back from Cookie.getCookie, then hands them to FavAction. FavAction passes each value through
 * WebUtility cleaning helpers, inserts one MT_Fav row with parameters and reports the outcome
 * through alert.showOnly. A missing field or user id ends the request without calling FavAction.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Services;
using PRIRONOR.BLL;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
using PRIRONOR.Web;
namespace PRIRONOR.Web.Product
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
   
    public class fav : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            // All four fields must be non-empty; if any one is missing, the insert is skipped and
            // no message is shown.
            if (!string.IsNullOrEmpty(context.Request["pid"]) && !string.IsNullOrEmpty(context.Request["pname"]) && !string.IsNullOrEmpty(context.Request["price"]) && !string.IsNullOrEmpty(context.Request["vipprice"]))
            {
                // The user id comes from the cookie, not the request, so only a request carrying
                // that cookie value can save a favourite.
                if (!string.IsNullOrEmpty(Cookie.getCookie(0,"userid")))
                {
                    FavAction(context.Request["pid"],context.Request["pname"],context.Request["price"],context.Request["vipprice"], Cookie.getCookie(0,"userid"));
                }
            }
        }
        public void FavAction(string pid, string pname, string price, string vipprice, string uid)
        {
                pid = WebUtility.replaceStr(pid);
                pname = WebUtility.replaceTextareaStr(pname);
                price = WebUtility.replaceTextareaStr(price);
                vipprice = WebUtility.replaceTextareaStr(vipprice);
                string sqlstr = "insert into MT_Fav(pid,uid,pname,adddate,price,vipprice)values(@pid,@uid,@pname,@adddate,@price,@vipprice)";
                SqlParameter[] param = new SqlParameter[] {
            new SqlParameter("@pid", SqlDbType.Int),
    new SqlParameter("@uid", SqlDbType.Int),
    new SqlParameter("@pname", SqlDbType.VarChar,30),
    new SqlParameter("@adddate", SqlDbType.DateTime),
    new SqlParameter("@price", SqlDbType.VarChar),
    new SqlParameter("@vipprice", SqlDbType.VarChar)};
                // int.Parse throws FormatException on a non-numeric pid or uid such as "12a", and
                // nothing here catches it.
                param[0].Value = int.Parse(pid);
                param[1].Value = int.Parse(uid);
                param[2].Value = pname;
                // The date is sent as the server culture's short date string, so the time of day
                // is dropped.
                param[3].Value = DateTime.Now.ToShortDateString();
                param[4].Value = price;
                param[5].Value = vipprice;
                int result = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sqlstr, param);
                // ExecuteNonQuery returns the affected row count, so a one-row insert gives 1 and
                // passes this check.
                if (result > -1)
                {
                    alert.showOnly("添加入收藏夹成功！");
                }
                else
                {
                    alert.showOnly("添加入收藏夹失败！");
                }
        }
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
