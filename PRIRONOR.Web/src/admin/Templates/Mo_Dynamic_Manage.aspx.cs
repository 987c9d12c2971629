/*
 * Shows the admin a paged list of MT_DynamicPage rows and handles deletion requested through the
 * query string. On the first request, a dyID together with delaction=del deletes that page through
 * TemplateDo. BindData then reads the page number and binds the list through Pager.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Templates
{
    public class Mo_Dynamic_Manage :PageBase
    {
        protected HtmlForm form1;
        protected Repeater DynamicPage_List;

        public int pageIndexNow = 1;

        //显示页面文本
        public string ShowPageText = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Runs only on requests that are not postbacks, so deletion is triggered by a
                // link. The list is bound afterwards whether or not the deletion failed.
                if (!string.IsNullOrEmpty(Request["dyID"]) && Request["delaction"] == "del")
                {
                    try
                    {
                        TemplateDo.DelDynamicPage(Request["dyID"]);
                    }
                    catch
                    {
                        PRIRONOR.Common.alert.showOnly("删除失败");
                    }
                }
                BindData();
            }
        }


        public void BindData()
        {
            // A missing or non-numeric page value falls back to page 1.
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

            try
            {
                Pager pager = new Pager();
                DynamicPage_List.DataSource = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_DynamicPage", "*", "DynamicPage_ID", 20, pageIndexNow, 1, "");
                DynamicPage_List.DataBind();
                // PageText is called on the same Pager after PageSelect, with this page's address
                // as the base for paging links. Any failure is swallowed and leaves the list
                // unbound.
                ShowPageText = pager.PageText("Mo_Dynamic_Manage.aspx");
                
            }
            catch
            {
            }
        }
    }
}
