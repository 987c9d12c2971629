/*
 * Lists the logged-in user's MT_Fav favourites 15 per page and deletes one on request. Page_Load
 * parses the page number from the query string. A delete request, identified by id and action=del,
 * is handled and then redirected. Otherwise the uid filter is built from the userid cookie, and
 * BindData binds on the first load only.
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
using PRIRONOR.BLL;

namespace PRIRONOR.Web.User.Favourite
{
    public class MyFavourite : PageBase
    {
        protected HtmlForm form1;
        protected Repeater orderlist;

        public string strWhere = "";
        public int pageIndexNow = 1;
        public string ShowPageText = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A non-numeric page value makes Convert.ToInt32 throw and falls back to page
                    // 1.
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
            if (!String.IsNullOrEmpty(Request["id"]) && Request["action"] == "del")
            {
                DelAction(Request["id"]);
                // The redirect ends the response, so no filter is built or data bound after a
                // delete.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "MyFavourite.aspx");
            }
             
            // int.Parse throws on a null or non-numeric cookie value, and nothing in Page_Load
            // catches it.
            strWhere=" uid="+int.Parse(Cookie.getCookie(0,"userid"));
            if (!Page.IsPostBack)
            {
                BindData(strWhere);
            }
        }

        public void BindData(string Where)
        {
            Pager pager = new Pager();
            DataSet ds = new DataSet();
            ds = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Fav", "*", "id", 15, pageIndexNow, 1, Where);
            // Pager text is set even when the query returns no rows.
            ShowPageText = pager.PageText("MyFavourite.aspx");
            orderlist.DataSource = ds;
            orderlist.DataBind();

        }

        public string GetPath(string id)
        {
            string bb = "";
            if (!string.IsNullOrEmpty(id))
            {
                // An empty or null id yields an empty string; otherwise a relative ProInfo.aspx
                // link.
                bb = "ProInfo.aspx?id=" + id;
            }
            return bb;
        }

        public void DelAction(string _id)
        {
            if (!String.IsNullOrEmpty(_id))
            {
                try
                {
                    // A non-numeric id or cookie makes int.Parse throw; the empty catch swallows
                    // it, so nothing is deleted but the caller still redirects.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Fav where id=" + int.Parse(_id) + " and uid=" + int.Parse(Cookie.getCookie(0, "userid")), null);

                }
                catch
                {

                }
            }
        }

    }
}
