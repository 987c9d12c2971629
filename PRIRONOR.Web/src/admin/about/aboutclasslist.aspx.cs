/*
 * Admin page that lists the classes of one channel as an HTML table and can delete a class named
 * in the query string. Page_Load picks the channel, defaulting to "6", and InitBindData builds the
 * table into allstr and the navigation into channelBar. With action=del, Delete_Class records its
 * outcome in classDeleted and shows an alert on failure. The table is then rebuilt, and in channel
 * 5 the matching MT_Pro rows are deleted. All of this runs only when the request is not a
 * postback.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using Util = PRIRONOR.TemplateAction.Util;

namespace PRIRONOR.Web.admin.about
{
    public partial class aboutclasslist : PageBase
    {
         public string channelID = string.Empty;
         /// <summary>
         /// Filled by InitBindData; if that call throws, Page_Load catches the exception and the
         /// field stays empty.
         /// </summary>
         public string allstr = string.Empty;
         public string channelBar = string.Empty;
         /// <summary>
         /// Set by Delete_Class and true only when DeleteChannelClass returned 0; it gates the
         /// MT_Pro deletion.
         /// </summary>
         private bool classDeleted = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request["channelID"]))
            {
                channelID = Request["channelID"].ToString();
            }
            else
            {
                channelID = "6"; //默认为帮助中心的类别6．信息编辑类
            }      
            if (!this.Page.IsPostBack)
            {
                
                   
                try
                {
                    InitBindData(channelID);
                }
                catch { }



                if (!string.IsNullOrEmpty(Request["Class_ID"]) && Request["action"] == "del")
                {
                    try
                    {

                        int ciid = Util.GetStringToInt32(Request["Class_ID"]);
                        //判断是否存在二级子类别,存在则弹出提示信息
                        Delete_Class(Request["Class_ID"]);
                        // The table is bound before the delete and again after it, so the second
                        // bind replaces allstr with the list after the removal.
                        InitBindData(channelID);
                    }
                    catch { }
                    #region 删除栏目下的产品
                    try
                    {
                        // Tests the request's own channelID value, not the defaulted field; only
                        // channel 5 also removes products whose pro_kind equals the class id.
                        if (classDeleted && Request["channelID"].ToString() == "5")
                        {
                            SqlHelper.ExecuteNonQuery("delete from MT_Pro where pro_kind=" + Util.GetStringToInt32(Request["Class_ID"]));
                        }
                    }
                    catch { }
                    #endregion


                }
            }

        }
        /// <summary>
        /// 初始化绑定数据
        /// </summary>
        public void InitBindData(string channelId)
        {
            PRIRONOR.BLL.MT_Channel bll = new PRIRONOR.BLL.MT_Channel();
            channelBar = bll.ChannelNavigation(channelId, "class");
            StringBuilder sb = new StringBuilder();


            string pshu = string.Empty;

            // Rows are ordered by Class_Order and read by position below: 0 id, 1 name, 2 depth, 3
            // path, 5 channel.
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "SELECT Class_ID,Class_Name,Class_Depth,Class_Path,Parent_ID,Channel_ID FROM Class WHERE Channel_ID=" + Util.GetStringToInt32(channelId) + " ORDER BY Class_Order ", new SqlParameter[0]))
            {
                sb.Append("<table width='100%' border='1' bordercolor='#DEE7F6'  style=' border-collapse:collapse'  cellpadding='0' cellspacing='1'    id='classdrag'><tbody><tr id='0' title='0'  name='0'  bgcolor='#DFEEFD' height='30px'><td width='60%' height=20>类别列表：</td><td colspan='2' align='center'></td></tr><tr id='0' title='0' name='0'><td height=2 collspan='3'><!--<font color='#6BC5E7'>作为顶级</font>--></td></tr>");
                while (dr.Read())
                {
                    sb.Append(
                        "<tr      onmouseover=\"this.style.backgroundColor='#F9F9F9'\" onmouseout=\"this.style.backgroundColor=''\"  id='" + dr[0].ToString() + "'  channelId='" + dr[5].ToString() + "'   name='" + dr[3].ToString() + "' height='30px'  ><td height=20    style='cursor:hand' >");
                    // Depth d gives d-1 groups of four non-breaking spaces: depth 1 has none,
                    // depth 3 has eight.
                    for (int i = 1; i < Convert.ToInt32(dr[2]); i++)
                    {
                        sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                    }
                    string sign = string.Empty;
                    // Top-level rows (depth 1) show more.gif and all deeper rows show less.gif.
                    if (dr[2].ToString() == "1")
                    {
                        sign = "<img src='../image/more.gif'>";
                    }
                    else
                    {
                        sign = "<img src='../image/less.gif'>";
                    }
                    sb.Append(sign + dr[1].ToString() + "&nbsp;</td><td align='center'><a href='aboutclass.aspx?id=" + dr[0].ToString() + "' title='修改类别名称和描述'>修改类名</a>&nbsp;<font color='#4C799D'>编号</font>&nbsp;" + dr[0].ToString() + "&nbsp;");

                    // Rows of channel 5 get no management link.
                    if (dr[5].ToString() != "5")//企业档案子栏目保留不启用
                    {
                        sb.Append("&nbsp;&nbsp;<a href='../about/abouts.aspx?Class_ID=" + dr[0].ToString() + "&classid=" + dr[5].ToString() + "'  title='管理属于该类别的信息'>" + pshu + "管理</a>");
                    }




                    sb.Append("</td><td  align='center'>");
                    // The delete link goes to Channel_Class_Manage.aspx, not to this page, and a
                    // confirm dialog can cancel it; pshu is always empty, so it adds nothing to
                    // the text.
                    sb.Append("&nbsp;<a href='../Class/Channel_Class_Manage.aspx?Class_ID=" + dr[0].ToString() + "&action=del&channelID=" + dr[5].ToString() + "'  " +
                        "onclick='javascript:if(confirm(\"确定要删除吗？此操作将删除属于该分类的所有" + pshu + "！此操作不可恢复！\"))return true;else return false;'>");

                    // For class id 6 the anchor is still written but has no text, so no delete
                    // link shows.
                    if (dr[0].ToString() != "6")//主类不能删
                    {
                        sb.Append("删除");
                    }
                    sb.Append("</a>");

                    sb.Append("</td></tr>");
                }
                sb.Append("</tbody></table>");
                allstr = sb.ToString();

            }
        }




        //删除分类
        public void Delete_Class(string ClassId)
        {
            try
            {
                PRIRONOR.BLL.MT_ChannelClass cc = new PRIRONOR.BLL.MT_ChannelClass();
                var result = cc.DeleteChannelClass(ClassId);
                // Result 0 means the class was deleted, 1 shows the alert that the class has child
                // classes, and any other value shows the general failure alert.
                classDeleted = result == 0;
                if (result != 0)
                {
                    if (result == 1)
                    {
                        PRIRONOR.Common.alert.show("对不起！该分类下有子分类，不能删除，删除失败！");
                    }
                    else
                    {
                        PRIRONOR.Common.alert.show("出现异常！删除失败！");
                    }
                }

            }
            catch
            {
                // An exception also counts as a failed delete, so no products are removed.
                classDeleted = false;
                PRIRONOR.Common.alert.show("出现异常！删除失败！");
            }

        }
    }
}
