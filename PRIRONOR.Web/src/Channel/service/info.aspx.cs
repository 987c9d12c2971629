/*
 * Shows one MT_Notice record, chosen by the notice request value, through the renewdateil control,
 * and exposes the site name for the page. A missing or non-positive id shows an alert instead. The
 * user is then sent back to the referring page, or to the application root when there is no
 * referrer.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.Channel.service
{
    public partial class info : System.Web.UI.Page
    {
        public string webname = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // GetSysInfo runs on every request, including postbacks, and must come before WebName
            // is read.
            SystemLabel.GetSysInfo();
            webname = SystemLabel.WebName;
            if (!IsPostBack)
            {
                if (Util.GetStringToInt32(Request["notice"]) > 0)
                {
                    BindData(Util.GetStringToInt32(Request["notice"]));
                }
                else
                {
                    PRIRONOR.Common.alert.showAndGo("此信息不存在！", Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : ResolveUrl("~/"));
                }
            }
        }

        /// <summary>
        /// aid arrives already converted to an int, and the query returns at most the row with that
        /// MT_ID.
        /// </summary>
        public void BindData(int aid)
        {
            renewdateil.DataSource = SqlHelper.ExecuteDataTable("select MT_ID,MT_Title,MT_Content,MT_Date from MT_Notice where MT_ID=" + aid);
            renewdateil.DataBind();
        }
    }
}
