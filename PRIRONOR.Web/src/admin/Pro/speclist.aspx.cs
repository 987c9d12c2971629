/*
 * Lists the rows of MT_standard twenty per page in a Repeater and deletes them, one at a time from
 * query values or in bulk from a comma-separated list of ids held in a hidden field. Page_Load
 * first reads the page number into pageIndexNow, which InitBindData passes to Pager.PageSelect. On
 * a first request it either runs the single delete named by spaceid and then binds, or only binds.
 * The bulk button deletes each posted id and redirects, so the list is rebuilt by a new request.
 * CutString builds anchor markup from a name and an optional second value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.Pro
{
    public class speclist : PRIRONOR.Web.admin.PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Repeater respce;
        protected HtmlInputHidden valuelist;
        protected Button delBtn;

        public string classID = string.Empty;
        public string channelBar = string.Empty;
        /// <summary>
        /// Starts at 1 and is overwritten by Page_Load before any binding.
        /// </summary>
        public int pageIndexNow = 1;
        /// <summary>
        /// Set by InitBindData to the pager markup, to an empty string when there is only one page,
        /// or to a status message.
        /// </summary>
        public string ShowPageText = string.Empty;
        public string action = string.Empty;
        public string caseName = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // Non-numeric text such as "abc" throws and falls back to 1. Zero or negative
                    // numbers are passed on unchanged.
                    pageIndexNow = System.Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {
                    pageIndexNow = 1;
                }
            }
            else
                pageIndexNow = 1;
            if (!Page.IsPostBack)
            {
                #region 单条删除
                // Both values are required. A spaceid without actionDel=del only lists the rows.
                if (!string.IsNullOrEmpty(Request["spaceid"]) && (Request["actionDel"] == "del"))
                {
                    try
                    {
                        int id = Util.GetStringToInt32(Request["spaceid"]);
                        // delspaceone catches its own exceptions, so the list is still rebound
                        // after a failed delete.
                        this.delspaceone(Request["spaceid"]);
                        InitBindData();
                    }
                    catch
                    {
                    }
                }
                #endregion
                else
                {
                   
                    InitBindData();
                }

            }
        }
        public void InitBindData()
        {
            try
            {
                Pager page = new Pager();
                string strwhere = string.Empty;
                DataSet ds = new DataSet();
                // An empty strwhere means no filter. The call asks for every column of
                // MT_standard, keyed on id, 20 rows per page, at pageIndexNow.
                ds = page.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_standard", "*", "id", 20, pageIndexNow, 1, strwhere);
                respce.DataSource = ds;
                respce.DataBind();
                // If PageSelect returns a DataSet without tables, this throws and the catch below
                // shows the load-failure text.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ShowPageText = page.PageText("speclist.aspx");
                    // A result that fits on one page shows no pager links.
                    if (page.PageCount <= 1)
                    {
                        ShowPageText =string.Empty;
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
        /// 截取字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string CutString(string str, string id,string sprc)
        {
            string str_out = string.Empty;
            // When sprc is given, the anchor has no href and shows both values, cut by
            // GetLengthAll to 15 and 10. Otherwise it has an empty href and shows only str. Either
            // way, the full str goes into the title attribute.
            if (!string.IsNullOrEmpty(sprc))
            {
                str_out = "<a style=\"margin-left:10px;\"  title='" + str + "'>" + WebUtility.GetLengthAll(str,15) + "(" + WebUtility.GetLengthAll(sprc,10) + ")</a>";
            }
            else
            {
                str_out = "<a style=\"margin-left:10px;\"  href='' title='" + str + "'>" + WebUtility.GetLengthAll(str,15) + "</a>";
            }
            return str_out;
        }

        /// <summary>
        /// 删除规格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void delBtn_OnClick(object sender, EventArgs e)
        {
            try
            {
                char[] a = { ',' };//以为分割符
                string strvalue = valuelist.Value;
                // TrimEnd removes trailing commas, so "3,5," splits into "3" and "5" with no empty
                // last element. An empty field still yields one empty element.
                string[] value = strvalue.TrimEnd(a).Split(a);
                for (int i = 0; i < value.Length; i++)
                {
                    string val = value[i];
                    // Each id runs as its own statement, with no shared transaction. If one fails,
                    // the earlier deletes stay done and control jumps to the general catch.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_standard where id=" + Util.GetStringToInt32(val) + "", null);
                }
                // Response.Redirect ends the response by throwing ThreadAbortException. The next
                // catch rethrows it, so a successful delete is not reported as a failure.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch
            {
                alert.show("出现异常！删除失败！");
                InitBindData();
            }
        }
        /// <summary>
        /// 单条删除
        /// </summary>
        /// <param name="articleId"></param>
        public void delspaceone(string articleId)
        {
            try
            {
                if (!string.IsNullOrEmpty(articleId))
                {
                    // ExecuteNonQuery returns the affected row count. Anything other than 1, such
                    // as 0 for an id with no row, raises the alert.
                    if (SqlHelper.ExecuteNonQuery("delete from MT_standard where id=" + Util.GetStringToInt32(articleId) + "") != 1)
                    {
                        alert.show("出现异常！删除失败！");
                    }

                }
            }
            catch
            {
            }
        }
    }
}
