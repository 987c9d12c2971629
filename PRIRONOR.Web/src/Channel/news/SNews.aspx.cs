/*
 * Shows a paged, searchable list of articles from channel 3, excluding class 6. Page_Load reads
 * the page number and adds keyword and category conditions to strWhere. On first load it fills the
 * category drop-down and binds the repeater. The search button does not filter on postback; it
 * redirects to this page with keywords and kind in the query string, so every filtered view is
 * driven by the URL. BindData fetches 15 rows per page through Pager and builds paging links that
 * carry the same query values forward.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.Web.controls;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.Channel.news
{
    public partial class SNews : System.Web.UI.Page
    {
        /// <summary>
        /// Base filter for the list; the keyword and category clauses are appended to it with " and
        /// ".
        /// </summary>
        public string strWhere = "stateNow=1  and  channelID=3 and ClassID<>6";
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A non-numeric page value lands in the catch and falls back to page 1.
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
            if (!string.IsNullOrEmpty(Request["keywords"]))
            {
                // The label shows the raw keyword HTML-encoded for display, while the SQL below
                // uses a separately cleaned copy.
                getkey.Text = Server.HtmlEncode(Request["keywords"]);
                string keywords = WebUtility.replaceStr(Request["keywords"]);
                // Single quotes are doubled so the keyword stays inside the SQL string literal,
                // e.g. O'Neil becomes O''Neil; a null from UrlDecode becomes an empty string.
                string keywordsSql = (Server.UrlDecode(keywords) ?? "").Replace("'", "''");
                strWhere = strWhere + " and (keyWord like '%" + keywordsSql + "%'  or title like '%" + keywordsSql + "%' or articleInstr like '%" + keywordsSql + "%')";
            }
            if (!string.IsNullOrEmpty(Request["kind"]))
            {
                string kind = WebUtility.replaceStr(Request["kind"]);
                // "0" is the value of the 不限 item added in BindDataNewsKind and means no category
                // filter.
                if (kind != "0")
                {
                    // int.Parse makes sure only an integer is appended to the SQL clause.
                    strWhere = strWhere + " and classID=" + int.Parse(kind);
                }
            }
            // A postback only comes from the search button, whose handler redirects, so binding
            // happens on GET requests.
            if (!IsPostBack)//首次加载时绑定数据
            {
                WebUtility.WebControlOnblur(keywords);
                BindDataNewsKind(Request["kind"]);
                BindData(strWhere);
            }
        }

        public void BindData(string Where)//根据栏目ID绑定文章列表
        {
            try
            {
                Pager pager = new Pager();
                DataSet ds = new DataSet();
                // Requests page pageIndexNow of MT_Article, 15 rows per page, keyed on articleID,
                // filtered by Where.
                ds = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Article", "*", "articleID", 15, pageIndexNow, 1, Where);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The paging links repeat keywords and kind so that every page of the result
                    // applies the same filter.
                    ShowPageText = pager.PageText("SNews.aspx?keywords=" + Server.UrlEncode(Request["keywords"]) + "&kind=" + Server.UrlEncode(Request["kind"]) + "&come=yes");
                }
                else
                {
                    ShowPageText = "<font color='red' >提示：暂无任何信息！</font>";
                }
                num.Text = pager.RecordCount.ToString();
                newslist.DataSource = ds;
                newslist.DataBind();
            }
            catch
            {
                // Any failure leaves the repeater unbound and shows only this message in place of
                // the paging text.
                ShowPageText = "<font color='red' >提示：数据加载失败，请稍后再试！</font>";
            }
        }
        public void BindDataNewsKind(string _id)//绑定文章栏目
        {
            try
            {
                // Uses the same channel 3 and class 6 exclusion as strWhere, so the drop-down
                // offers only classes the list can show.
                SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_ID,Class_Name,Class_Depth from  Class where Channel_ID=3 and Class_ID<>6", null);
                newsKind.Items.Clear();
                newsKind.Items.Add(new ListItem("不限", "0"));
                while (dr.Read())
                {
                    string kindArrow = "";
                    string kindBlank = "";
                    // Adds one padding character per depth level below 1, so depth 1 gets none and
                    // depth 3 gets two before the ┝ marker.
                    for (int i = 1; i < Convert.ToInt32(dr["Class_Depth"]); i++)
                    {
                        kindBlank = kindBlank + "\uE800";
                    }
                    kindArrow = kindBlank + "┝" + dr[1].ToString();

                    newsKind.Items.Add(new ListItem(kindArrow, dr[0].ToString()));
                }
                dr.Close();
                if (!string.IsNullOrEmpty(_id))
                {
                    // Restores the selection from the kind query value after a search redirect.
                    newsKind.SelectedValue = _id;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Truncates str to num via WebUtility.InputText; if that throws, the input is returned
        /// unchanged.
        /// </summary>
        public string GetDes(string str, int num)
        {
            try
            {
                str = WebUtility.InputText(str,num);//截取字符串
            }
            catch { }
            return str;
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // kind is not URL-encoded because it comes from the drop-down values, which are class
            // IDs or "0".
            Response.Redirect("SNews.aspx?keywords=" + Server.UrlEncode(keywords.Text) + "&kind=" + newsKind.SelectedValue + "&come=yes");
        }
    }
}
