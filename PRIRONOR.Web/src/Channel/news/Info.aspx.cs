/*
 * Shows one channel 3 article chosen by the artid parameter and counts the view. Page_Load binds
 * it only when the parsed id is above zero; otherwise it calls alert.showAndGo with a not-found
 * message and the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.Web.controls;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.Channel.news
{
    public partial class info : System.Web.UI.Page
    {
        public string webname = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            SystemLabel.GetSysInfo();
            webname = SystemLabel.WebName;
            if (!IsPostBack)
            {
                if (Util.GetStringToInt32(Request["artid"]) > 0)
                {
                    BindData(Util.GetStringToInt32(Request["artid"]));
                }
                else
                {
                    PRIRONOR.Common.alert.showAndGo("此信息已不存在！", "/");
                }
            }
        }
        /// <summary>
        /// 新闻详细
        /// </summary>
        /// <param name="aid"></param>
        public void BindData(int aid)
        {
            renewdateil.DataSource = DBUtility.SqlHelper.ExecuteDataTable("select articleID,title,content,createTime from MT_Article where articleID=" + aid + " and channelID=3");
            renewdateil.DataBind();
            // The hit count is raised after binding on each first-load request. This update
            // filters on articleID alone, not on the channel.
            DBUtility.SqlHelper.ExecuteNonQuery("update MT_Article set hits=hits+1  where articleID=" + aid);
        }
    }
}
