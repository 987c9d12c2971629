/*
 * Lists MT_Templates records twenty to a page, filtered by scheme, channel, type and default flag
 * from the query string. Page_Load reads the page number. The list is bound only on a first
 * request that has a non-empty TP_ID; without it the repeater stays empty. The copy and delete
 * link handlers act on the id in the clicked LinkButton's CommandArgument and then rebind with the
 * same query values. The pager links repeat those values too.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;

namespace RalreVan.Web.admin.Templates
{
    public class Mo_TemplateContent_Manage : PRIRONOR.Web.admin.PageBase
    {
        protected HtmlForm form1;
        protected Repeater Templates_List;

        /// <summary>
        /// One-based page number for DataSelect.GetData. It falls back to 1 when page is absent or
        /// not an integer.
        /// </summary>
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    pageIndexNow = System.Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {
                    pageIndexNow = 1;
                }
            }
            else
                pageIndexNow = 1;
            if (!IsPostBack)
            {
                //设置默认级联菜单
                if (!string.IsNullOrEmpty(Request["TP_ID"]))//判断参数
                {
                    BindData(Request["TP_ID"], Request["Channel_ID"], Request["Type_ID"],Request["IsDefault"]);
                }
            }
        }

        /// <summary>
        /// 取内容页面模版
        /// </summary>
        /// <param name="_tp_Id">所属模版</param>
        /// <param name="_channelId">方道</param>
        /// <param name="_type">类别(内容页,首页,搜索页等)</param>
        public void BindData(string _tp_Id, string _channelId, string _type,string _isDefault)
        {
            #region 绑定页面
            // Mo_ID<>0 gives the later clauses a predicate to attach to with "and".
            string strwhere = " Mo_ID<>0 ";
            // The sort column depends on which filters are present, and the later filter wins. A
            // scheme alone sorts by Mo_Channel, a channel sorts by Mo_Type, and no filter leaves
            // it empty. Example: TP_ID=3 and Channel_ID=2 give "Mo_ID<>0 and Mo_Tp=3 and
            // Mo_Channel=2" ordered by Mo_Type.
            string strorder = "";
            //栏目
            if (!string.IsNullOrEmpty(_tp_Id))
            {
                // Each id goes through Util.GetStringToInt32, and whatever that returns is written
                // into the clause.
                strwhere =strwhere+ "  and   Mo_Tp=" + Util.GetStringToInt32(_tp_Id);
                strorder = "Mo_Channel";
            }
            //方道
            if (!string.IsNullOrEmpty(_channelId))
            {
                strwhere = strwhere + "  and   Mo_Channel=" + Util.GetStringToInt32(_channelId);
                strorder = "Mo_Type";
            }
            //类别
            if (!string.IsNullOrEmpty(_type))
            {
                // The type filter narrows the rows but does not change the sort column.
                strwhere = strwhere + "  and   Mo_Type=" + Util.GetStringToInt32(_type);

            }

            //默认模版
            if (_isDefault == "1")
            {
                strwhere = strwhere + "  and   Mo_IsDefault=1";

            }

            
            DataSelect page = new DataSelect();
            this.Templates_List.DataSource = page.GetData("MT_Templates", pageIndexNow, 20, "Mo_ID,Mo_Name,Mo_Tp,Mo_Channel,Mo_Type,Mo_Content,Mo_IsDefault", "Mo_ID", strwhere, strorder);
            this.Templates_List.DataBind();
            // The pager query string is rebuilt from the raw request values without URL-encoding.
            this.ShowPageText = page.PageText("?TP_ID=" + Request["TP_ID"] + "&Channel_ID=" +Request["Channel_ID"]+ "&Type_ID=" +Request["Type_ID"]+"&IsDefault="+ Request["IsDefault"]);
            #endregion
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void copyBTN_OnClick(object sender, EventArgs e)
        {
            // CommandArgument holds the record id of the clicked row. The list is rebound
            // afterwards so the page reflects the change right away.
            string id = ((LinkButton)sender).CommandArgument;
            TemplateDo.CopyTemplateContent(Util.GetStringToInt32(id));
            BindData(Request["TP_ID"], Request["Channel_ID"], Request["Type_ID"],Request["IsDefault"]);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void delBtn_OnClick(object sender, EventArgs e)
        {
            string id = ((LinkButton)sender).CommandArgument;
            TemplateDo.DelTemplateContent(Util.GetStringToInt32(id));
            BindData(Request["TP_ID"], Request["Channel_ID"], Request["Type_ID"],Request["IsDefault"]);
        }

    }
}
