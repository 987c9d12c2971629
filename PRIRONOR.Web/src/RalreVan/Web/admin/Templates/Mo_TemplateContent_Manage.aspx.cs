/*
 * Lists MT_Templates records twenty to a page, filtered by scheme, channel, type and default flag
 * from the query string. The list is bound only on a first request with a non-empty TP_ID. Each
 * numeric filter is added only when it parses as an integer, and the scheme and channel filters
 * also pick the sort column. The copy and delete handlers take the record id from the clicked
 * LinkButton, call TemplateDo, and rebind with the same query values.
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
using PRIRONOR.TemplateAction;


namespace RalreVan.Web.admin.Templates
{
    public class Mo_TemplateContent_Manage : PRIRONOR.Web.admin.PageBase
    {
        protected HtmlForm form1;
        protected Repeater Templates_List;

        /// <summary>
        /// One-based page number; it is 1 unless the page value converts to an integer.
        /// </summary>
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {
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

            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["TP_ID"]))
                {
                    BindData(Request["TP_ID"], Request["Channel_ID"], Request["Type_ID"], Request["IsDefault"]);
                }
            }
        }
        public void BindData(string _tp_Id, string _channelId, string _type, string _isDefault)
        {
            // The base condition lets every later filter be appended with "and".
            string condition = " Mo_ID<>0 ";
            string dataClumnName = "";
            int tpId;
            // int.TryParse skips the clause for empty or non-numeric text such as "abc". A scheme
            // sets the order to Mo_Channel, and a valid channel then overrides it with Mo_Type.
            // Example: TP_ID=3 and Channel_ID="x" give "Mo_ID<>0 and Mo_Tp=3" ordered by
            // Mo_Channel.
            if (int.TryParse(_tp_Id, out tpId))
            {
                condition+= "  and   Mo_Tp=" + tpId;
                dataClumnName = "Mo_Channel";
            }
            int channelId;
            if (int.TryParse(_channelId, out channelId))
            {
                condition+= "  and   Mo_Channel=" + channelId;
                dataClumnName = "Mo_Type";
            }
            int typeId;
            if (int.TryParse(_type, out typeId))
            {
                condition+= "  and   Mo_Type=" + typeId;
            }
            // Only the exact value "1" restricts the list to default templates.
            if (_isDefault == "1")
            {
                condition += "  and   Mo_IsDefault=1";
            }
            DataSelect ds = new DataSelect();

            Templates_List.DataSource = ds.GetData("MT_Templates", pageIndexNow, 20, "Mo_ID,Mo_Name,Mo_Tp,Mo_Channel,Mo_Type,Mo_Content,Mo_IsDefault", "Mo_ID", condition, dataClumnName);
            Templates_List.DataBind();
            // The pager links carry the raw request values, so paging keeps the same filters.
            ShowPageText = ds.PageText("?TP_ID=" + Request["TP_ID"] + "&Channel_ID=" + Request["Channel_ID"] + "&Type_ID=" + Request["Type_ID"] + "&IsDefault=" + Request["IsDefault"]);
        }

        protected void copyBTN_OnClick(object sender, EventArgs e)
        {
            string _id = ((LinkButton)(sender)).CommandArgument;
            // int.Parse throws on a non-numeric CommandArgument, and in that case the copy and the
            // rebind do not happen.
            TemplateDo.CopyTemplateContent(int.Parse(_id));
            BindData(Request["TP_ID"], Request["Channel_ID"], Request["Type_ID"], Request["IsDefault"]);
        }
        protected void delBtn_OnClick(object sender, EventArgs e)
        {
            string _id = ((LinkButton)(sender)).CommandArgument;
            // The list is rebound after the delete so the removed record disappears from the
            // current page.
            TemplateDo.DelTemplateContent(int.Parse(_id));
            BindData(Request["TP_ID"], Request["Channel_ID"], Request["Type_ID"], Request["IsDefault"]);
        }
    }
}
