/*
 * Lists the MT_Config rows other than id 1 in pages of 15 through a Pager, binds them to the
 * userlist repeater, and deletes a row when the query string carries cid together with action=del.
 * Page_Load sets pageIndexNow from the page query value before calling BindData, because BindData
 * reads that field to pick the page. ShowPageText ends up holding the pager links, an empty string
 * when there is only one page, or a status message.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.admin.Config
{
    public partial class condfiglist : PageBase
    {
        /// <summary>
        /// Row 1 is left out of the list; UserScore reads and writes its score text from the row
        /// with id=1.
        /// </summary>
        public string strWhere = "id<>1";
        public int pageIndexNow = 1;
        public string ShowPageText = string.Empty;


        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A value that is not a number makes Convert.ToInt32 throw, so "page=abc"
                    // falls back to page 1.
                    this.pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {
                    this.pageIndexNow = 1;
                }
            }
            else
            {
                pageIndexNow = 1;
            }


            if (!this.Page.IsPostBack)
            {
                // The list is bound before the delete check, so a delete request still binds once
                // before it redirects.
                BindData(strWhere);
                if (!string.IsNullOrEmpty(Request["cid"]) && Request["action"] == "del")
                {
                    try
                    {
                        int _id = Util.GetStringToInt32(Request["cid"]);
                        User_Del(Request["cid"]);
                        // Returning to the referring URL keeps the admin on the same list page;
                        // without a referrer it goes back to the first page.
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "condfiglist.aspx");
                    }
                    catch
                    {
                    }
                }

            }
        }

        public void BindData(string Where)
        {
            try
            {
                Pager page = new Pager();
                DataSet data = new DataSet();
                // Asks for page pageIndexNow with 15 rows a page, filtered by Where.
                data = page.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Config", "*", "id", 15, this.pageIndexNow, 1, Where);

                userlist.DataSource = data;
                userlist.DataBind();

                if (data.Tables[0].Rows.Count>0)
                {
                    ShowPageText = page.PageText("condfiglist.aspx");
                    // When all rows fit on one page, the link text is cleared so no pager is
                    // shown.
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
                // Any exception while reading or binding replaces the pager text with this
                // message.
                ShowPageText = "数据读取失败";
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="_id"></param>
        public void User_Del(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                // The id is converted to an integer before it is joined into the delete statement.
                SqlHelper.ExecuteNonQuery("delete from MT_Config where id=" + Util.GetStringToInt32(_id));
            }
        }
    }
}
