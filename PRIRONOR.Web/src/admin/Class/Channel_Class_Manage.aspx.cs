/*
 * Admin page that lists the classes of one channel as an HTML table and deletes a class when the
 * request carries Class_ID and action=del. Page_Load reads channelID first and maps 3 and 4 to a
 * label in classname, which InitBindData puts into the table header. InitBindData also fills
 * channelBar and builds every row into allstr. On a first-load delete, the class is removed
 * through the business layer and the table is rebuilt; for channel 5, MT_Pro rows of that class
 * are also cleared once the Class row is gone. Empty catch blocks swallow errors in these steps.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;


using PRIRONOR.TemplateAction;


using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Class
{
    /// <summary>
    /// 添加频道类别管理页面
    /// </summary>
    public class Channel_Class_Manage : PageBase
    {
        protected HtmlForm form1;

        /// <summary>
        /// 频道ID
        /// </summary>
        public string channelID = string.Empty;
        /// <summary>
        /// 记录存放字符串
        /// </summary>
        public string allstr = string.Empty;
        /// <summary>
        /// 频道导航栏
        /// </summary>
        public string channelBar = string.Empty;
        /// <summary>
        /// 频道名称
        /// </summary>
        public string classname = string.Empty;
        /// <summary>
        /// 页面载入触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 判断频道ID是否存在
            // Request[] searches the query string, then form fields, cookies and server variables.
            // Any channel value other than 3 or 4 leaves classname empty.
            if (!string.IsNullOrEmpty(Request["channelID"]))
            {
                channelID = Request["channelID"].ToString();
                if (Util.GetStringToInt32(channelID) == 3)
                {
                    classname = "新闻";
                }
                else if (Util.GetStringToInt32(channelID) == 4)
                {
                    classname = "帮助中心";
                }
            }
            else
            {
                // Nothing in this method returns after the alert, so the code below still runs
                // with channelID empty.
                Common.alert.show("提供的频道ID有误！");
            }
            #endregion
            if (!Page.IsPostBack)
            {
                #region 根据频道显示
                try
                {
                    // The list is built before the delete check, so it shows even when no delete
                    // is requested. A failure leaves allstr and channelBar as they were when the
                    // exception occurred.
                    InitBindData(channelID);
                }
                catch
                {
                    
                }
                if (!string.IsNullOrEmpty(Request["Class_ID"]) && Request["action"] == "del")
                {
                    #region 删除类别
                    try
                    {
                        int num = Util.GetStringToInt32(Request["Class_ID"]);
                        Delete_Class(Request["Class_ID"]);
                        // Rebuilding after the delete keeps the removed class out of allstr.
                        InitBindData(channelID);
                    }
                    catch
                    {

                    }
                    #endregion
                    try
                    {
                        // For channel 5 only, MT_Pro rows whose pro_kind equals the class ID are
                        // removed. This happens only after a count confirms that the Class row no
                        // longer exists, so a refused delete keeps them. channelID is read
                        // straight from Request here, so a missing value throws into the empty
                        // catch.
                        if (Request["channelID"].ToString() == "5" && Convert.ToInt32(SqlHelper.ExecuteScalar(System.Data.CommandType.Text, "select count(*) from Class where Class_ID=@Class_ID", new SqlParameter("@Class_ID", Util.GetStringToInt32(Request["Class_ID"])))) == 0)
                        {
                            SqlHelper.ExecuteNonQuery("delete from MT_Pro where pro_kind=" + Util.GetStringToInt32(Request["Class_ID"]));
                        }
                    }
                    catch
                    {
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 通过频道ID绑定数据说
        /// </summary>
        /// <param name="channelId"></param>
        public void InitBindData(string channelId)
        {
            // channelBar comes from MT_Channel.ChannelNavigation for this channel, called with the
            // argument "class".
            BLL.MT_Channel bllChannel = new BLL.MT_Channel();
            channelBar = bllChannel.ChannelNavigation(channelId, "class");
            string bz = string.Empty;
            try
            {
                // bz is the noun used in the delete confirmation text. It falls back to 信息 when
                // the stored value is empty, or when the scalar is null and ToString throws.
                bz = SqlHelper.ExecuteScalar("Select bz from MT_InforChannel where MT_ID=" + Util.GetStringToInt32(channelId)).ToString();
                if (string.IsNullOrEmpty(bz))
                {
                    bz = "信息";
                }
            }
            catch
            {
                bz = "信息";
            }

            string modulename = string.Empty;//系列功能
            // Rows arrive in Class_Order order. Columns are read both by index (0 Class_ID, 1
            // Class_Name, 6 mt_order) and by name, so the select list must keep this order.
            string strSql = "SELECT Class_ID,Class_Name,Class_Depth,Class_Path,Parent_ID,Channel_ID,mt_order FROM Class WHERE Channel_ID=" + Util.GetStringToInt32(channelId) + "  ORDER BY Class_Order ";
            using (SqlDataReader dr = SqlHelper.ExecuteReader(strSql))
            {
                StringBuilder temp = new StringBuilder();
                temp.Append("<table width='100%' border='1' bordercolor='#DEE7F6'  style=' border-collapse:collapse'  cellpadding='0' cellspacing='1'    id='classdrag'><tbody><tr id='0' title='0'  name='0'  bgcolor='#DFEEFD' height='30px'><td width='60%' style='padding-left:10px;' >" + classname + "类别列表：</td><td colspan='2' align='center'></td></tr><tr id='0' title='0' name='0'   ><td height=2 collspan='3'><!--<font color='#6BC5E7'>作为顶级</font>--></td></tr>");
                while (dr.Read())
                {
                    temp.Append("<tr onmouseover=\"this.style.backgroundColor='#F9F9F9'\" onmouseout=\"this.style.backgroundColor='#ffffff'\"  id='" + dr[0].ToString() + "' style='background-color:#ffffff;'  channelId='" + dr["Channel_ID"].ToString() + "'   name='" + dr["Class_Path"].ToString() + "'  height='30px' ><td height=20    style='cursor:hand' >");

                    // Indentation grows with depth: depth 1 gets none, and depth 3 gets two groups
                    // of four non-breaking spaces.
                    for (int i = 1; i < Convert.ToInt32(dr["Class_Depth"]); i++)
                    {
                        temp.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                    }
                    string tc = string.Empty;
                    // Depth-1 rows get more.gif and deeper rows get less.gif.
                    if (dr["Class_Depth"].ToString() == "1")
                    {
                        tc = "<img src='../image/more.gif'>";
                    }
                    else
                    {
                        tc = "<img src='../image/less.gif'>";
                    }
                        // mt_order values 1, 2 and 3 pick a red series label; the else branch
                        // clears modulename, which is declared outside the loop and would
                        // otherwise carry over to the next row. A null mt_order gives empty text,
                        // so int.Parse throws and the build stops before allstr is set.
                        if (int.Parse(dr[6].ToString()) == 1)
                        {
                            modulename = "推车系列";
                        }

                        else if (int.Parse(dr[6].ToString()) == 2)
                        {
                            modulename = "摇椅系列";
                        }
                        else if (int.Parse(dr[6].ToString()) == 3)
                        {
                            modulename = "婴儿床系列";
                        }
                        else
                        {
                            modulename = string.Empty;
                        }
                    temp.Append(tc + dr[1].ToString() + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                    // The type link is added only when channelId equals the string "5" exactly, so
                    // "05" does not get it.
                    temp.Append("<font style='font-size:12px; color:red'>" + modulename + "</font></td><td align='center'><a href='Channel_Class_Modify.aspx?Class_ID=" + dr[0].ToString() + "' title='修改类别名称和描述'>修改类名</a>&nbsp;" + (channelId == "5" ? "<a href='Pro_Class__Modify.aspx?Class_ID=" + dr[0].ToString() + "' title='修改类别的商品类型'>修改类型</a>&nbsp;" : "") + "<font color='#4C799D'>编号</font>&nbsp;" + dr[0].ToString() + "&nbsp;");
                    temp.Append("</td><td  align='center'>");
                    // The delete link passes the row's own Channel_ID, so Page_Load rebuilds the
                    // same channel after the delete.
                    temp.Append("&nbsp;<a href='Channel_Class_Manage.aspx?Class_ID=" + dr[0].ToString() + "&action=del&channelID=" + dr["Channel_ID"].ToString() + "'  onclick='javascript:if(confirm(\"确定要删除吗？此操作将删除属于该分类的所有" + bz + "！此操作不可恢复！\"))return true;else return false;'>");
                    temp.Append("删除");
                    temp.Append("</a>");
                    temp.Append("</td></tr>");
                }
                temp.Append("</tbody></table>");
                // allstr is assigned only after all rows are read, so an exception inside the loop
                // leaves its earlier value in place.
                allstr = temp.ToString();
            }
        }

        /// <summary>
        /// 删除栏目类别
        /// </summary>
        /// <param name="ClassId"></param>
        public void Delete_Class(string ClassId)
        {
            // A result of 0 shows no message, 1 shows a refusal, and any other value shows an
            // error. Exceptions are swallowed, so the caller cannot tell a thrown failure from
            // success.
            try
            {
                BLL.MT_ChannelClass bllChannelClass = new BLL.MT_ChannelClass();
                int result = bllChannelClass.DeleteChannelClass(ClassId);
                if (result != 0)
                {
                    if (result == 1)
                    {
                        Common.alert.show("对不起！不能删除，删除失败！");
                    }
                    else
                    {
                        Common.alert.show("出现异常！删除失败！");
                    }
                }

            }
            catch
            {

            }
        }
    }
}
