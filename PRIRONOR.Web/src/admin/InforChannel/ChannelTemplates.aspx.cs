/*
 * Admin page that lists the templates of one channel, given by the id query value, with per-row
 * delete and set-default actions and a batch action. Page_Load binds rptChannelT on the first
 * request. Row link buttons go through Operate_OnClick, which picks the action by CommandName and
 * reloads the page on success. TypeName turns the stored type code into a display label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.InforChannel
{
    public partial class ChannelTemplates : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                (Master.FindControl("lblName") as Label).Text = "频道模板管理&nbsp;&nbsp;&nbsp;<a href='CTAdd.aspx?channelID=" + Server.UrlEncode(Request["id"]) + "'>[添加频道模板]</a>";
                try
                {
                    // Without an id the user is sent to ChannelManage.aspx. A non-numeric id makes
                    // int.Parse throw, and the repeater stays unbound.
                    if (string.IsNullOrEmpty(Request.QueryString["id"])) Response.Redirect("ChannelManage.aspx");
                    string sql = "Select * from MT_ChannelTemplates where ChannelID=" + int.Parse(Request.QueryString["id"]);
                    rptChannelT.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql);
                    rptChannelT.DataBind();
                }
                catch { }

            }
        }

        protected void Operate_OnClick(object sender, EventArgs e)
        {

            try
            {
                // "Del" and "Use" are the only handled commands; any other name does nothing.
                string commandName = (sender as LinkButton).CommandName; //CommandName为操作命令
                // For "Use" the argument is "templateId,type"; for "Del" it is just the template
                // id.
                string tempID = (sender as LinkButton).CommandArgument; //CommandArgument为模板ID
                switch (commandName)
                {
                    case "Del":
                        if (Del(tempID))
                        {
                            // Going to the current URL again runs Page_Load as a first request, so
                            // the repeater shows the change.
                            ClientScript.RegisterStartupScript(this.GetType(), "OK", "alert('删除成功');location.href='" + Request.Url.AbsoluteUri + "'", true);
                        }
                        else
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "OK", "alert('删除失败');", true);
                        }
                        break;
                    case "Use":
                        if (Use(tempID))
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "OK", "alert('设置成功');location.href='" + Request.Url.AbsoluteUri + "'", true);
                        }
                        else
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "OK", "alert('设置失败');", true);
                        }
                        break;

                }
            }
            catch { }


        }

        protected void BatchOperation_OnClick(object sender, EventArgs e)
        {
            try
            {
                // Passes the hidden valuelist field, the clicked control and the table name, then
                // redirects to the same page so the list is bound again.
                BatchOperation.Operation(valuelist, sender, "MT_ChannelTemplates");
                Response.Redirect(Request.Url.AbsoluteUri);
            }
            catch { }
        }




        //模板类型
        protected string TypeName(string value)
        {
            // Type codes "1" to "4" map to home, list, detail and single-page labels; any other
            // value shows as blank.
            switch (value)
            {
                case "1":
                    return "首页";
                case "2":
                    return "列表页";
                case "3":
                    return "详细页";
                case "4":
                    return "单页";
                default:
                    return "";
            }

        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">ID</param>
        private bool Del(string id)
        {
            try
            {
                string sql = "Delete MT_ChannelTemplates where MT_ID=" + int.Parse(id);
                // Returns true only if at least one row was deleted. An unknown id gives false,
                // and a non-numeric id throws, which also gives false.
                return (SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql) > 0) ? true : false;
            }
            catch { return false; }
        }

        /// <summary>
        /// 设置模板默认使用
        /// </summary>
        /// <param name="list">批量页面传来的模板ID和Type</param>
        /// <returns></returns>
        private bool Use(string list)
        {
            try
            {
                // Example: "12,2" gives template 12 and type "2". A value without a comma makes
                // list1[1] throw, so the method returns false.
                string[] list1 = list.Split(',');
                // The first statement clears IsUse for every template of this channel and type,
                // then the second sets it on the chosen one, so only that template stays marked.
                string sql = string.Format("Update MT_ChannelTemplates set IsUse=0 where ChannelID={0} and type=@type;Update MT_ChannelTemplates set IsUse=1 where ChannelID={0} and type=@type and MT_ID={1}", int.Parse(Request.QueryString["id"]), int.Parse(list1[0]));
                SqlParameter[] parms = new SqlParameter[] { new SqlParameter("@type", list1[1]) };
                // The count adds up rows from both statements, so it is positive whenever any
                // template of that channel and type exists, even if template 12 matched nothing.
                return (SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, parms) > 0) ? true : false;

            }
            catch { return false; }
        }
    }
}
