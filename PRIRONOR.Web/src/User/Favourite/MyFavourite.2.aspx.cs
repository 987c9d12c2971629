/*
 * Shows the logged-in user's favourites from table MT_Fav, 15 rows per page, and deletes a single
 * favourite when asked. Page_Load reads the user name from a cookie and the page number from the
 * query string. It runs any requested deletion through DelAction and redirects, then builds the
 * uid filter and binds the list on the first load only. BindData fills the repeater and sets
 * ShowPageText to pager links or a notice. GetPath turns a product id into a relative link.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using PRIRONOR.Web.controls;
using PRIRONOR.Model;
namespace PRIRONOR.Web.User.Favourite
{
    /// <summary>
    /// 我的收藏夹
    /// </summary>
    public class MyFavourite : PageBase
    {
        protected HtmlForm Form1;
        protected userhead head;
        protected userLift lefts;
        protected Repeater orderlist;
        protected allBottom allBottom1;

        /// <summary>
        /// 用户
        /// </summary>
        public string username = string.Empty;
        /// <summary>
        /// 查询条件
        /// </summary>
        public string strWhere = string.Empty;
        /// <summary>
        /// 当前页数
        /// </summary>
        public int pageIndexNow = 1;
        /// <summary>
        /// 显示控制文本
        /// </summary>
        public string ShowPageText = string.Empty; 

        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 是否登陆
            // username is set only when the userid cookie converts to a positive number; otherwise
            // it stays empty.
            if (Util.GetStringToInt32(Util.GetCookie("userid")) > 0)
            {
                username = Util.ClearUnSafeString(Util.GetCookie("username"));
            }
            #endregion

            #region 分页
            //定义新页（分页）
            if (Request.QueryString["page"] != null)
            {
                // A non-numeric page value such as "abc" makes Convert.ToInt32 throw, and the
                // catch falls back to page 1.
                try
                {
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {
                    pageIndexNow = 1;
                }
            }
            else
            {
                pageIndexNow = 1;
            }
            #endregion

            // Request["..."] searches the query string, form, cookies and server variables, so
            // either source can trigger deletion; both a non-empty id and action=del are required.
            if (!string.IsNullOrEmpty(Request["id"]) && Request["action"] == "del")
            {
                DelAction(Request["id"]);
                // Response.Redirect with a URL only ends the response, so the filter and binding
                // below never run for a delete request.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "MyFavourite.aspx");
            }
            // The filter text is built from the converted cookie value, e.g. cookie "42" gives "
            // uid=42".
            this.strWhere = " uid="+Util.GetStringToInt32(Util.GetCookie("userid"));
            // The query runs only on the first request; postbacks do not re-query the list.
            if (!Page.IsPostBack)
            {
                BindData(strWhere);
            }
        }

        /// <summary>
        /// 信息显示
        /// </summary>
        /// <param name="Where"></param>
        public void BindData(string Where)
        {
            try
            {
                Pager page = new Pager();
                DataSet orders = new DataSet();
                // Arguments are connection, table MT_Fav, all columns, key id, 15 rows per page,
                // the current page, 1 and the uid filter.
                orders = page.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Fav", "*", "id", 15, pageIndexNow, 1, Where);
                orderlist.DataSource = orders;
                orderlist.DataBind();
                // Any exception in paging or binding, including a missing Tables[0], is swallowed,
                // leaving ShowPageText empty.
                if (orders.Tables[0].Rows.Count > 0)
                {
                    ShowPageText = page.PageText("MyFavourite.aspx");
                    // Pager links are cleared when there is a single page, e.g. PageCount 1 gives
                    // empty text.
                    if (!(page.PageCount > 1))
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                {
                    // An empty result replaces the pager text with a notice that nothing has been
                    // favourited.
                    ShowPageText = "你还未收藏任何商品";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 产品网址
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetPath(string id)
        {
            string strPath = string.Empty;
            if (!string.IsNullOrEmpty(id))
            {
                // An empty or null id gives an empty string; id "7" gives "ProInfo.aspx?id=7".
                strPath = "ProInfo.aspx?id=" + id;
            }
            return strPath;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void DelAction(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                // Matching on both id and the cookie's uid limits the delete to the current user's
                // rows; an id owned by another uid matches nothing.
                SqlHelper.ExecuteNonQuery("delete from MT_Fav where id=" + Util.GetStringToInt32(_id) + " and uid=" + Util.GetStringToInt32(Util.GetCookie("userid")));
            }
        }
    }
}
