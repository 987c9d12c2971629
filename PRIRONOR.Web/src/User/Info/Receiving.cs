/*
 * Lists the signed-in user's saved delivery addresses from the escdress table, 15 per page, and
 * handles deleting them. The user is identified only by the "userid" cookie. A delete request
 * (dsid plus action=del) runs first and redirects back to the referring page, so the listing is
 * rebuilt on the next request. Otherwise BindData fills the orderlist repeater, and sets
 * ShowPageText to pager links, to nothing for a single page, or to an empty-list message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using PRIRONOR.Model;

namespace PRIRONOR.Web.User.Info
{
    public class Receiving : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected userhead head;
        protected userLift lefts;
        protected Repeater orderlist;
        protected PRIRONOR.Web.controls.allBottom allBottom1;
        public string strWhere = "";
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        public string username = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 分页
            // A non-numeric page value falls back to page 1. Zero or negative numbers pass through
            // unchanged to the pager.
            if (Request.QueryString["page"] != null)
            {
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
            if (Util.GetStringToInt32(Util.GetCookie("userid")) > 0)
            {
                username = Util.ClearUnSafeString(Util.GetCookie("username"));
            }
            // This is handled before binding because Response.Redirect ends the request, so
            // nothing below runs on a delete.
            if (!string.IsNullOrEmpty(Request["dsid"]) && Request["action"] == "del")
            {
                DelAction(Request["dsid"]);
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "Receiving.aspx");
            }
            // Every query on this page is limited to the cookie's user id. With no valid cookie,
            // the converted id is expected to be 0, and the list is then expected to show no rows.
            strWhere = " uid=" + Util.GetStringToInt32(Util.GetCookie("userid"));
            if (!Page.IsPostBack)
            {
                BindData(strWhere);
            }
        }
        public void BindData(string Where)
        {
            try
            {
                DBUtility.Pager objPager = new DBUtility.Pager();
                DataSet ds = new DataSet();
                // The arguments name the table, all columns, the key column id, a page size of 15,
                // the current page, the literal 1 and the filter built in Page_Load.
                ds = objPager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "escdress", "*", "id", 15, pageIndexNow, 1, Where);
                orderlist.DataSource = ds;
                orderlist.DataBind();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ShowPageText = objPager.PageText("Receiving.aspx");
                    // One page or fewer needs no navigation, so the links are cleared.
                    if (objPager.PageCount <= 1)
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                {
                    ShowPageText = "您还没有添加收货地址";
                }
            }
            catch
            {
            }
        }
        public void DelAction(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                try
                {
                    // The uid condition lets a user delete only their own rows. An id that belongs
                    // to someone else matches nothing. Errors are swallowed, so a failed delete
                    // still redirects as if it had worked.
                    SqlHelper.ExecuteNonQuery("delete from escdress where id=" + Util.GetStringToInt32(_id) + " and uid=" + Util.GetStringToInt32(Util.GetCookie("userid")));
                }
                catch
                { }
            }
        }
    }
}
