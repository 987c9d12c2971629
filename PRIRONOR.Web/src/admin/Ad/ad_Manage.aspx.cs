/*
 * Pages through the MT_Ad table six rows at a time and deletes an ad named in the query string.
 * The page number from ?page= is stored in pageIndexNow before any binding happens. BindData then
 * fills both the repeater and ShowPageText, the pager text exposed to the markup. After a deletion
 * the list is bound again, so the current page reflects the removal.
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

namespace PRIRONOR.Web.admin.Ad
{
    /// <summary>
    /// 广告-管理
    /// </summary>
    public partial class ad_Manage : PageBase
    {
        public string strWhere = "";
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected global::System.Web.UI.WebControls.Repeater adlist;

        protected void Page_Load(object sender, EventArgs e)
        {

            //获取当前页数
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A non-numeric page value falls back to 1; zero or negative numbers pass
                    // through unchanged to the pager.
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

            if (!Page.IsPostBack)
            {
                // The list is bound once before any deletion and again after it, so a request that
                // deletes runs the paging query twice.
                BindData(strWhere);

                if (!string.IsNullOrEmpty(Request["delid"]) && Request["action"] == "del")
                {
                    try
                    {
                        // The parsed value is never used; parsing here only makes a non-numeric
                        // delid skip the delete through the catch.
                        int _delid = int.Parse(Request["delid"]);
                        Ad_Del(Request["delid"]);
                        BindData(strWhere);
                    }
                    catch
                    { }
                }
            }
        }

        //绑定数据
        public void BindData(string Where)
        {
            try
            {
                Pager page = new Pager();
                // PageSelect receives the table MT_Ad, all columns, key ad_ID, 6 rows per page and
                // the current page, then 1 and the filter; strWhere stays empty, so every ad is
                // listed.
                adlist.DataSource = page.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Ad", "*", "ad_ID", 6, pageIndexNow, 1, Where);
                adlist.DataBind();

                // PageText is given this page's own file name.
                ShowPageText = page.PageText("ad_Manage.aspx");
            }
            catch
            {
                PRIRONOR.Common.alert.showOnly("数据加载失败");
            }
        }

        //广告信息删除
        public void Ad_Del(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    // int.Parse keeps only a number in the SQL; a bad id throws into the catch and
                    // raises the failure alert.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Ad where ad_ID=" + int.Parse(_id));
                }
            }
            catch
            {
                PRIRONOR.Common.alert.showOnly("删除失败");
            }
        }
    }
}
