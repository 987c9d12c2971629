/*
 * Admin list of MT_Counter records, paged 20 rows per page by id. It supports deleting a single
 * row through the delid and action query values, and bulk deletion of the ids collected in a
 * hidden field. Page_Load resolves the page number into pageIndexNow before any bind, because
 * BindData reads that field. Each delete is followed by a rebind or a redirect so the list no
 * longer shows the removed rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.Counter
{
    public partial class Counters : PageBase
    {
        /// <summary>
        /// Filter handed to the pager; it is never set here, so every row is listed.
        /// </summary>
        public string strWhere = "";
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            #region  分页传参处理
            // A non-numeric page value makes Convert throw, and the page falls back to 1.
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    pageIndexNow = System.Convert.ToInt32(Request.QueryString["page"]);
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

            if (!this.Page.IsPostBack)
            {
                BindData(strWhere);
                // The list is bound before the delete check and again after a successful delete.
                // Parsing delid first sends a non-numeric id into the empty catch, so nothing is
                // deleted.
                if (!string.IsNullOrEmpty(Request["delid"]) && Request["action"]=="del")
                {
                    try
                    {
                        int _id = int.Parse(Request["delid"]);
                        Counter_Del(Request["delid"]);
                        BindData(strWhere);
                    }
                    catch
                    {
                    }
                }
            }
        }

        #region 数据绑定
        public void BindData(string Where)
        {
            try
            {
                Pager objPage = new Pager();
                // Reads page pageIndexNow of MT_Counter, keyed and ordered on id, with 20 rows per
                // page and Where as the filter.
                counterist.DataSource = objPage.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Counter", "*", "id", 20, pageIndexNow, 1, Where);
                counterist.DataBind();
                // The paging text is built against Counters.aspx, so its links reload this page.
                ShowPageText = objPage.PageText("Counters.aspx");
            }
            catch
            {
                alert.showOnly("数据加载失败");
            }
        }

        #endregion

        #region 计数器记录删除处理
        public void Counter_Del(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    // int.Parse throws on a non-numeric id, and the catch turns that into the
                    // failure alert.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Counter where id=" + int.Parse(_id));
                }
            }
            catch
            {
                alert.showOnly("删除失败");
            }
        }
        #endregion
        public void delBtn_OnClick(object sender, EventArgs e)
        {
            try
            {
                string idArrayStr = valuelist.Value;
                // valuelist holds comma-separated ids; for example "3,7,9" deletes three rows one
                // by one. An empty value or a trailing comma makes int.Parse throw partway
                // through: rows already deleted stay deleted, and the redirect is skipped.
                string[] idArray = idArrayStr.Split(',');
                foreach (string id in idArray)
                {
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Counter where id=" + int.Parse(id));
                    BindData(strWhere);
                }
                // Goes back to the referring page, or to this page when there is no referrer, so
                // the list reloads with a fresh request.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

            }
            catch
            {
                alert.showOnly("删除失败");
            }
        }
    }
}
