/*
 * Lists articles from MT_Article a page at a time, optionally filtered by a keyword. Page_Load
 * reads the page number and, when a keywords value is present, extends the base filter in strWhere
 * with a LIKE match on keyWord, title or articleInstr. On first load, BindData passes that filter
 * to Pager.PageSelect with a page size argument of 10 and the current page index. It then binds
 * the result to newslist and fills the record count and the pager HTML. GetDes is a
 * text-shortening helper built on WebUtility.InputText.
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
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.Channel.news
{
    public partial class news : System.Web.UI.Page
    {
        /// <summary>
        /// Base filter shared by Page_Load and BindData; Page_Load appends the keyword condition to
        /// it before binding, so it must run first.
        /// </summary>
        public string strWhere = "stateNow=1  and  channelID=3  and ClassID<>6";
        public int pageIndexNow = 1;
        public string ShowPageText = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 获取页码
            // A page value that is not a number makes Convert.ToInt32 throw, and the catch falls
            // back to page 1; a missing value also means page 1.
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

            #region  查询带关键字
            if (!string.IsNullOrEmpty(Request["keywords"]))
            {
                // The text box shows the HTML-encoded raw keyword, while the query uses the
                // URL-decoded value passed through WebUtility.replaceStr.
                getkey.Text = Server.HtmlEncode(Request["keywords"]);
                string keyword = WebUtility.replaceStr(Server.UrlDecode(Request["keywords"]));
                strWhere = strWhere + " and (keyWord like '%" + keyword + "%'  or title like '%" + keyword + "%' or articleInstr like '%" + keyword + "%')";
            }
            #endregion

            #region 填充搜索框
            // Binding runs only when the request is not a postback.
            if (!Page.IsPostBack)
            {
                BindData(strWhere);
            }
            #endregion

        }

        #region 绑定数据
        public void BindData(string Where)
        {
            // If anything in the paging or binding throws, the catch leaves the list unbound and
            // the count label untouched.
            try
            {
                Pager p_sel = new Pager();
                DataSet ds = new DataSet();
                ds = p_sel.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Article", "*", "articleID", 10, pageIndexNow, 1, Where);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Pager links repeat the keywords value so paging keeps the same filter; with
                    // no keywords the link ends in an empty keywords parameter.
                    this.ShowPageText = p_sel.PageText("news.aspx?keywords=" + Server.UrlEncode(Request["keywords"]));
                }
                else
                {
                    // With no rows, the pager text is replaced by a red notice linking to
                    // SNews.aspx.
                    ShowPageText = "<font color='red' >提示：暂无任何信息！【<a href='SNews.aspx'>高级搜索</a>】</font>";
                }
                // RecordCount is filled by the PageSelect call above, so it is read only after
                // that call.
                num.Text = p_sel.RecordCount.ToString();
                newslist.DataSource = ds;
                newslist.DataBind();
            }
            catch { }
        }
        #endregion

        #region 内容
        /// <summary>
        /// Returns str shortened by WebUtility.InputText with the limit num; if that call throws,
        /// the original string is returned unchanged.
        /// </summary>
        public string GetDes(string str, int num)
        {
            try
            {
                str = WebUtility.InputText(str, num);

            }
            catch
            { }
            return str;
        }
        #endregion
    }
}
