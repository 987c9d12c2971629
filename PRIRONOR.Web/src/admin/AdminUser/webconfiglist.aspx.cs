/*
 * Shows a paged list of rows from the syswebconfig table in a grid and answers a client callback
 * that checks whether an admin user name is taken. Each request reads the page number from the
 * query string and then calls Bind, which loads that page and builds the pager text shown with the
 * grid. GetJJ turns a row's flag into display text. Deleting a row runs a delete by the row's data
 * key and rebinds the grid when the call does not return -1.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using PRIRONOR.BLL;
using PRIRONOR.Model;


namespace PRIRONOR.Web.admin.AdminUser
{
    /// <summary>
    /// 管理员列表管理
    /// </summary>
    public class webconfiglist : PageBase
    {
        protected HtmlForm form1;
        protected GridView GridView1;

        /// <summary>
        /// Stays empty in this class, so Bind pages through the whole table with no filter.
        /// </summary>
        public string strWhere = string.Empty;
        public int pageIndexNow = 1;
        /// <summary>
        /// Holds pager links, a no-records message or a load-failure message, depending on how Bind
        /// ends.
        /// </summary>
        public string ShowPageText = string.Empty;
        /// <summary>
        /// Set by RaiseCallbackEvent and read by GetCallbackResult, so the raise call must come
        /// first for the result to be current.
        /// </summary>
        protected string ReturnValue;

        #region Method

        protected void Page_Load(object sender, EventArgs e)
        {
            //获取当前页数
            if (Request.QueryString["page"] != null)
            {
                // A page value that is not numeric falls back to page 1 instead of failing the
                // request.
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
            Bind();
        }

        #region
        public string GetCallbackResult()
        {
            return ReturnValue;
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            PRIRONOR.BLL.AdminManager bll = new BLL.AdminManager();
            // "no" tells the caller the name is already used; "ok" means it is free.
            if (bll.IsUserNameExists(eventArgument))
            {
                ReturnValue = "no";
            }
            else
            {
                ReturnValue = "ok";
            }
        }
        #endregion



        //绑定列表
        public void Bind()
        {
            try
            {
                DBUtility.Pager pager = new DBUtility.Pager();
                DataSet ds = new DataSet();
                // Fetches 15 rows per page from syswebconfig, all columns, keyed on ID, for the
                // page read in Page_Load.
                ds = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "syswebconfig", "*", "ID", 15, this.pageIndexNow, 1, strWhere);
                GridView1.DataSource = ds;
                GridView1.DataBind();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ShowPageText = pager.PageText("webconfiglist.aspx");
                    // With a single page the links are cleared, so pager text only appears when
                    // there are at least two pages.
                    if (pager.PageCount <= 1)
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                {
                    ShowPageText = "未找到相关记录"; ;
                }
            }
            catch
            {
                // Any error, including a failed query, leaves this message in place of the pager
                // links.
                ShowPageText = "数据加载失败";
            }
        }

        //显示有效
        public string GetJJ(bool flag)
        {
            if (flag == true)
            {
                return "允许多人登陆";
            }
            else
            {
                return "不允许多人登陆";
            }
        }

        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The key comes from GridView1.DataKeys for the clicked row.
            int ret = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, string.Format("delete MT_admin where id={0}", GridView1.DataKeys[e.RowIndex].Value), new SqlParameter[0]);
            if (ret != -1)
            {
                Bind();
            }
        }
        #endregion  成员方法
    }
}
