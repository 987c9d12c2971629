/*
 * Shows a paged list of custom labels from MT_CusLabels in the CusLabel_List repeater, 20 rows per
 * page, optionally limited to one kind by LabelKindID. On the first load, a request with action
 * "del" and a LabelID deletes that label before the list is bound. BindData also builds
 * ShowPageText, the pager links, which always carry the current kind id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Templates
{
    public class Mo_CusLabelManage : PageBase
    {
        protected HtmlForm form1;
        protected Repeater CusLabel_List;

        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // Text that is not a number throws here and the page falls back to 1; zero or
                    // negative values are not adjusted.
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

            if (!IsPostBack)
            {
                // The delete runs before binding, so the list shown afterward already excludes the
                // removed label.
                if (!string.IsNullOrEmpty(Request["LabelID"]) && Request["action"] == "del")
                {
                    try
                    {
                        CusLabelDo.DelCusLabel(Request["LabelID"]);
                    }
                    catch
                    {
                        PRIRONOR.Common.alert.showOnly("删除失败");
                    }
                }


                // An empty or missing LabelKindID lists labels of every kind.
                if (!string.IsNullOrEmpty(Request["LabelKindID"]))
                {
                    BindData(
                        Request["LabelKindID"]);
                }
                else
                {
                    BindData("");
                }

            }

        }
        public void BindData(string _where)
        {
            string strWhere = "";
            if (!string.IsNullOrEmpty(_where))
            {
                int kindId;
                // A kind id that is not a number returns early: the repeater stays unbound and
                // ShowPageText stays empty, so the page shows no rows and no pager.
                if (!int.TryParse(_where, out kindId))
                {
                    return;
                }
                // Only the parsed integer goes into the filter text.
                strWhere = " CusLabel_Kind=" + kindId;
            }

            try
            {

                DBUtility.Pager _p = new DBUtility.Pager();
                // Arguments in order: connection, table, columns, key column CusLabel_ID, 20 rows
                // per page, the current page, and the filter, which is empty for no filter.
                CusLabel_List.DataSource =
                    _p.PageSelect(DBUtility.SqlHelper.ConnectionStringLocalTransaction, "MT_CusLabels",
                    "CusLabel_ID,CusLabel_Name,CusLabel_Des,CusLabel_Content,CusLabel_Date,CusLabel_Kind", "CusLabel_ID",
                    20, pageIndexNow, 1, strWhere);
                CusLabel_List.DataBind();


                // Pager links keep LabelKindID, so page changes stay inside the same kind.
                ShowPageText = _p.PageText("Mo_CusLabelManage.aspx?LabelKindID=" + Request["LabelKindID"]);

            }
            catch
            {
                // Any query failure replaces the pager with an error notice.
                ShowPageText = "<font color='red'>数据加载失败</font>";
            }
        }
        public string CutString(string str)
        {
            // The text is cut by GetLengthAll with 12 as the limit, and ".." is always added.
            return WebUtility.GetLengthAll(str, 12) + "..";
        }
        public string GetKindName(string _kindId)
        {
            // The lookup runs only for a non-empty kind id; otherwise a red marker string is
            // returned.
            if (!string.IsNullOrEmpty(_kindId))
            { return CusLabelDo.GetSingleLabelKindName(_kindId); }
            else
            { return "<font color='red'>不详</font>"; }
        }
    }
}
