/*
 * Builds the admin frame page: its title and company name come from application state, its
 * left-hand menu from the MT_InforChannel table, and it also sets a default template id and
 * handles logout. GetChannelMenu returns the menu HTML and, as a side effect, sets
 * defaultChannelID to the first channel it lists. The public fields channelMenu, defaultChannelID
 * and defaultTemplateID are filled only on the first request, for the markup to use.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using System.Text;
namespace PRIRONOR.Web.admin
{
    public partial class ManageCenter : PageBase
    {
        protected Label title;
        protected LinkButton goOutBtn;
        protected Label copyname;

        public string channelMenu="";
        public string defaultChannelID = "1";
        public string defaultTemplateID = "1";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                try {
                    this.Page.Title = Application["WebName"].ToString() + "后台管理系统";
                    title.Text = Application["WebName"].ToString() + "管理系统";
                    this.copyname.Text = Application["companyName"].ToString();
                }
                catch
                {
                    // When the application values are missing, ToString throws and the admin is
                    // sent back to index.aspx.
                    Response.Redirect("index.aspx");
                }
                channelMenu = GetChannelMenu();
                defaultTemplateID = DefaultTemplateID();
            }
        }
        /// <summary>
        /// 获得默认模板
        /// </summary>
        /// <returns></returns>
        public string DefaultTemplateID()
        {
            int tempID = 1;
            try
            {
                // With no default template row, ExecuteScalar returns null and the cast throws.
                // The catch then keeps the fallback 1.
                tempID = (int)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 TP_ID  from MT_TemplateProgramme where TP_IsDefault=1");

            }
            catch
            { }
            return tempID.ToString();
        }
        /// <summary>
        /// 绑定程序频道目录树
        /// </summary>
        /// <returns></returns>

        protected string GetChannelMenu()
        {
            StringBuilder xmlOut = new StringBuilder();
            try
            {
                string mCommand = "Select MT_ID,MT_Name,bz,MT_DirName from MT_InforChannel";
                SqlDataReader mRd = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, mCommand);
                // This prefix is joined with the channel id to make each submenu's element id:
                // channel 7 gives "sub99997", the id that SwitchMenu receives.
                string subID = "9999";

                int mCount = 0;
                string bzValue = "";
                string GetChannelValue = "";//存储是否有频道
                while (mRd.Read())
                {

                    // Channels 1, 2 and 5 get no menu group here.
                    if (mRd["MT_ID"].ToString() != "1" && mRd["MT_ID"].ToString() != "2" && mRd["MT_ID"].ToString() != "5")
                    {

                        if (!string.IsNullOrEmpty(mRd["bz"].ToString()))
                        {
                            bzValue = mRd["bz"].ToString();
                        }
                        else
                        {
                            // With an empty bz, a default label is used in the "add" and "manage"
                            // link texts.
                            bzValue = "信息";
                        }

                        GetChannelValue = "yes";

                        // The first channel that passes the filter becomes defaultChannelID.
                        if (mCount == 0)
                        {
                            defaultChannelID = mRd["MT_ID"].ToString();
                        }
                        xmlOut.Append("<div class='menutitle' onclick=\"SwitchMenu('sub" + subID + mRd["MT_ID"].ToString() + "')\">" + mRd["MT_Name"].ToString() + "</div><ul class='submenu' id='sub" + subID + mRd["MT_ID"].ToString() + "'>");

                        xmlOut.Append("<li><img src='image/arrow.gif' border='0' /><a href='Article/Add_Article.aspx?channelID=" + mRd["MT_ID"].ToString() + "' target='rightframe' >添加" + bzValue + "</a>&nbsp;&nbsp;|&nbsp;&nbsp;<a href='Article/Article_Manage.aspx?channelID=" + mRd["MT_ID"].ToString() + "' target='rightframe' >" + bzValue + "管理</a>");

                        xmlOut.Append("</li><li><img src='image/arrow.gif' border='0'/><a href='Class/Channel_Class_Add.aspx?channelID=" + mRd["MT_ID"].ToString() + "' target='rightframe' >添加类别</a>&nbsp;&nbsp;|&nbsp;&nbsp;<a href='Class/Channel_Class_Manage.aspx?channelID=" + mRd["MT_ID"].ToString() + "' target='rightframe' >类别管理</a>");

                        // The channel's MT_DirName is passed as _pathFront to the thumbnail page.
                        xmlOut.Append("</li><li><img src='image/arrow.gif' border='0'/><a href='Article/Article_Pic.aspx?_pathFront=" + mRd["MT_DirName"].ToString() + "' target='rightframe' >" + mRd["MT_Name"].ToString() + "缩略图管理</a>");

                        xmlOut.Append("</li></ul>");

                        mCount++;
                    }
                }
                mRd.Close();

                // GetChannelValue is set only when some channel was listed, so an empty value
                // means this placeholder with an add link is shown instead.
                if (string.IsNullOrEmpty(GetChannelValue))
                {
                    xmlOut.Append("<div class='menutitle' ><font color='red'>暂无任何频道</a>【<a href='InforChannel/ChannelAnd.aspx' x target='rightframe'>添加</a>】</div>");
                }
            }
            catch
            { }
            // If a query fails, the empty catch returns whatever menu HTML was built up to that
            // point.
            return xmlOut.ToString();
        }
        protected void goOutBtn_Click(object sender, EventArgs e)
        {
            //退出     
            Session["admin"] = null;
            // Clearing the three admin session values logs the admin out before the redirect.
            Session["adminID"] = null;
            Session["roleList"] = null;
            Response.Redirect("Index.aspx");
        }
    }
}
