/*
 * Lists custom labels from MT_CusLabels in the CusLabel_List repeater, 20 per page, optionally
 * filtered by the LabelKindID request value. On the first load it can also delete one label when
 * action is "del" and LabelID is given, and it does this before binding. pageIndexNow comes from
 * the page query value, and BindData fills ShowPageText with the pager links. CutString and
 * GetKindName format single values while the list is shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction; 
using PRIRONOR.Model;

namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_CusLabelManage : PageBase
    {
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A page value that is not a number throws and falls back to 1; zero or
                    // negative numbers are kept as they are.
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                { pageIndexNow = 1; }
            }
            else
            { pageIndexNow = 1; }
            
            if (!IsPostBack)
            {
                //如果有传递要删除的ID
                if (Request["LabelID"] != null && !string.IsNullOrEmpty(Request["LabelID"])
                    && Request["action"] == "del"
                    )
                {
                    try
                    {
                        // Deleting before BindData means the list that follows no longer contains
                        // the deleted label.
                        CusLabelDo.DelCusLabel(Request["LabelID"]);
                    }
                    catch
                    {
                        // A failed delete shows an alert, and the list below is still bound.
                        PRIRONOR.Common.alert.showOnly("删除失败");
                    }
                }
                //只有传递了指定的标签类型，则选择标签列表
                if (Request["LabelKindID"] != null && !string.IsNullOrEmpty(Request["LabelKindID"]))
                {
                    //绑定数据
                    BindData(Request["LabelKindID"]);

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
                // With no kind, strWhere stays empty and PageSelect gets no filter.
                strWhere = " CusLabel_Kind=" + Util.GetStringToInt32(_where);
            }

            try
            {
                DBUtility.Pager pager = new DBUtility.Pager();
                // PageSelect returns one page: table, columns, key column CusLabel_ID, page size
                // 20 and the current page, plus the filter built above.
                CusLabel_List.DataSource = pager.PageSelect(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, "MT_CusLabels", "CusLabel_ID,CusLabel_Name,CusLabel_Des,CusLabel_Content,CusLabel_Date,CusLabel_Kind", "CusLabel_ID", 20, pageIndexNow, 1, strWhere);
                CusLabel_List.DataBind();
                // The pager links carry the URL-encoded LabelKindID, so moving between pages keeps
                // the same kind filter; with no kind the parameter is empty.
                ShowPageText = pager.PageText("Mo_CusLabelManage.aspx?LabelKindID="+HttpUtility.UrlEncode(Request["LabelKindID"]));
            }
            catch { } 

        }

        public string CutString(string str)
        {
            // ".." is appended every time, even when the text is already 12 or fewer long.
            string _content = WebUtility.GetLengthAll(str, 12) + "..";

            return _content;
        }
        /// <summary>
        /// 获得标签类型的中文名称
        /// </summary>
        /// <param name="_kindId"></param>
        /// <returns></returns>
        public string GetKindName(string _kindId)
        {
            // An empty kind id gets a red marker instead of a lookup.
            if (!String.IsNullOrEmpty(_kindId))
            {
                return CusLabelDo.GetSingleLabelKindName(_kindId);
            }
            else
            {
                return "<font color='red'>不详</font>";
            }
        }
    }
}
