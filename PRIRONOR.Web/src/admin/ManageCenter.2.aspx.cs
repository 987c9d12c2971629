/*
 * Builds the admin frame's left-hand channel menu as an HTML string from MT_InforChannel, looks up
 * the default template id, and clears the admin login state on logout. On the first request
 * Page_Load fills channelMenu and then defaultTemplateID. GetChannelMenu also sets
 * defaultChannelID as a side effect, so that field only holds a real channel after the menu has
 * been built. On postbacks none of the three public fields are refilled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
using PRIRONOR.TemplateAction;
using PRIRONOR.Web.Old_App_Code;
using System.Text;

namespace PRIRONOR.Web.admin
{
    public partial class ManageCenter : PageBase
    {
        /// <summary>
        /// Stays empty on postbacks, since it is only assigned on the first request.
        /// </summary>
        public string channelMenu = string.Empty;
        /// <summary>
        /// The fallback "1" remains when no channel passes the filter in GetChannelMenu.
        /// </summary>
        public string defaultChannelID = "1";
        /// <summary>
        /// Replaced on the first request by DefaultTemplateID's result, which is itself "1" when no
        /// default row is found.
        /// </summary>
        public string defaultTemplateID = "1";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                try
                {                 
                }
                catch
                {
                    Response.Redirect("index.aspx");
                }
                // GetChannelMenu updates defaultChannelID while it builds the menu string.
                channelMenu = GetChannelMenu();
                defaultTemplateID = DefaultTemplateID();
            }
        }

        public string DefaultTemplateID()
        {
            int returnValue = 1;

            try
            {
                // When no template has TP_IsDefault=1, ExecuteScalar yields null and the int cast
                // throws. The empty catch then keeps returnValue at 1.
                returnValue = (int)SqlHelper.ExecuteScalar("select top 1 TP_ID  from MT_TemplateProgramme where TP_IsDefault=1 ");
            }
            catch
            {

            }
            return returnValue.ToString();
        }

        /// <summary>
        /// 取得频道菜单
        /// </summary>
        /// <returns></returns>
        protected string GetChannelMenu()
        {
            StringBuilder channelMenuStr = new StringBuilder();
            try
            {
                string strSql = "Select MT_ID,MT_Name,bz,MT_DirName from MT_InforChannel"; //取得主栏目菜单
                // Joined with the channel id to form each submenu element id: channel 7 gives
                // "sub99997", the id that SwitchMenu receives.
                string inputstr = "9999";
                // Counts listed channels so that only the first one sets defaultChannelID.
                int i = 0;
                string bianqian = string.Empty;
                // Set to "yes" once any channel is listed. If it is still empty after the loop,
                // the placeholder is appended.
                string xianshi = string.Empty;
                // The using block closes the reader even when building the menu throws.
                using (SqlDataReader dr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader(strSql))
                {
                    while (dr.Read())
                    {
                        // Channels with MT_ID 1, 2 and 5 are left out of the menu and do not
                        // advance i.
                        if (dr["MT_ID"].ToString() != "1" && dr["MT_ID"].ToString() != "2" && dr["MT_ID"].ToString() != "5")
                        {
                            if (!string.IsNullOrEmpty(dr["bz"].ToString()))
                            {
                                bianqian = dr["bz"].ToString();
                            }
                            else
                            {
                                // An empty bz falls back to a default label in the add and manage
                                // link texts.
                                bianqian = "信息";
                            }
                            xianshi = "yes";
                            if (i == 0) //设置默认第一个频道
                            {
                                defaultChannelID = dr["MT_ID"].ToString();
                            }

                            channelMenuStr.Append("<div class='menutitle' onclick=\"SwitchMenu('sub" + inputstr + dr["MT_ID"].ToString() + "')\">" + dr["MT_Name"].ToString() + "</div><ul class='submenu' id='sub" + inputstr + dr["MT_ID"].ToString() + "'>");
                            channelMenuStr.Append("<li><img src='image/arrow.gif' border='0' /><a href='Article/Add_Article.aspx?channelID=" + dr["MT_ID"].ToString() + "' target='rightframe' >添加" + bianqian + "</a>&nbsp;&nbsp;|&nbsp;&nbsp;<a href='Article/Article_Manage.aspx?channelID=" + dr["MT_ID"].ToString() + "' target='rightframe' >" + bianqian + "管理</a>");
                            channelMenuStr.Append("</li><li><img src='image/arrow.gif' border='0'/><a href='Class/Channel_Class_Add.aspx?channelID=" + dr["MT_ID"].ToString() + "' target='rightframe' >添加类别</a>&nbsp;&nbsp;|&nbsp;&nbsp;<a href='Class/Channel_Class_Manage.aspx?channelID=" + dr["MT_ID"].ToString() + "' target='rightframe' >类别管理</a>");
                            // MT_DirName is passed as _pathFront to the thumbnail page, and this
                            // append also closes the channel's submenu list.
                            channelMenuStr.Append("</li><li><img src='image/arrow.gif' border='0'/><a href='Article/Article_Pic.aspx?_pathFront=" + dr["MT_DirName"].ToString() + "' target='rightframe' >" + dr["MT_Name"].ToString() + "缩略图管理</a></li></ul>");
                            i++;
                        }
                    }
                }
                if (string.IsNullOrEmpty(xianshi))
                {
                    channelMenuStr.Append("<div class='menutitle' ><font color='#FF6600'>暂无任何频道</a>【<a href='InforChannel/ChannelAnd.aspx' x target='rightframe'>添加</a>】</div>");
                }
            }
            catch
            {
            }
            // If a query fails, the empty catch returns whatever HTML was built up to that point,
            // which may be an empty string.
            return channelMenuStr.ToString();
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void goOutBtn_Click(object sender, EventArgs e)
        {
            // Logout clears the two admin cookies, the CX_Diction session value and the cached
            // admin role entry. This handler does not redirect.
            Util.ClearCookie("admin");
            Util.ClearCookie("adminID");
            Session.Remove("CX_Diction");
            Cache.Remove("COMADMINMEMBERROLEINFO");//清除ADMIN角色

        }
    }
}
