/*
 * Admin page that lists MT_Counter records twenty per page in the counterist repeater and deletes
 * them one at a time or in bulk. Page_Load reads the page number from the query string and binds
 * the list on first load. When delid and action=del are present, it deletes that id and binds
 * again. delBtn_OnClick reads a comma-separated id list from the hidden field valuelist, deletes
 * each id, then redirects back. BindData sets ShowPageText to pager links, to nothing for a single
 * page, or to a message when nothing is found or loading fails.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using PRIRONOR.Web.admin;
using PRIRONOR.Common;
using PRIRONOR.Web;
using PRIRONOR.Model;
namespace PRIRONOR.Web.admin.Counter
{
    /// <summary>
    /// 计数器管理
    /// </summary>
    public class Counters : PageBase
    {
        protected HtmlForm form1;
        protected Repeater counterist;
        protected HtmlInputHidden valuelist;
        protected Button delBtn;

        /// <summary>
        /// 查询条件
        /// </summary>
        public string strWhere = " id<>0";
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

            #region 分页
            //定义新页（分页）
            if (Request.QueryString["page"] != null)
            {
                // Non-numeric or overflowing page values fall back to 1. Numeric values are used
                // as given, including zero and negative numbers.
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

            if (!Page.IsPostBack)
            {
                // The list is bound before the delete check; after a delete it is bound again so
                // the removed row disappears.
                BindData(strWhere);
                if (!string.IsNullOrEmpty(Request["delid"]) && Request["action"] == "del")
                {
                    try
                    {
                        int num= Util.GetStringToInt32(Request["delid"]);
                        Counter_Del(Request["delid"]);
                        BindData(strWhere);
                    }
                    catch
                    {
                    }
                }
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
                System.Data.DataSet Counters = new System.Data.DataSet();
                // Selects all columns of MT_Counter keyed on id, with 20 rows on page
                // pageIndexNow, filtered by Where.
                Counters = page.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Counter", "*", "id", 20, pageIndexNow, 1, Where);
                counterist.DataSource = Counters;
                counterist.DataBind();
                if (Counters.Tables[0].Rows.Count > 0)
                {
                    ShowPageText = page.PageText("Counters.aspx");
                    // Pager links are kept only when there is more than one page.
                    if (!(page.PageCount > 1))
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                {
                    ShowPageText = "未找到相关记录";
                }
            }
            catch
            {
                ShowPageText = "数据加载失败";
            }

        }
        
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Counter_Del(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    // The id goes into the SQL text only after integer conversion. An empty id
                    // does nothing.
                    SqlHelper.ExecuteNonQuery("delete from MT_Counter where id=" + Util.GetStringToInt32(_id));
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 删除批量删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void delBtn_OnClick(object sender, EventArgs e)
        {
            try
            {
                #region 删除批量记录
                string id = valuelist.Value;
                string sid;

                // TrimEnd removes the trailing comma, so "3,7," yields ids 3 and 7.
                string[] strIDs = id.TrimEnd(',').Split(',');
                foreach (string strID in strIDs)
                {
                    sid = strID;
                    SqlHelper.ExecuteNonQuery("delete from MT_Counter where id=" + Util.GetStringToInt32(sid));
                    BindData(strWhere);
                }
                #endregion
                // With a referrer, the browser returns to the same list URL, including its page
                // query. Without one, Request.Path is used, which drops the query string.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
            }
            catch
            {
            }
        }
    }
}
