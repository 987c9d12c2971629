/*
 * Adds a new row to MT_ChannelTemplates or edits an existing one, chosen by whether the query
 * string carries id. Page_Load reads channelID into _channelId and fills the channel list. When id
 * is present, it then loads that template's channel, type and content into the form. submit_Click
 * updates the row named by id, or inserts a new row when there is none, taking channel and type
 * from the two lists as integers. On success it sends the browser to ChannelTemplates.aspx for
 * that channel. Database errors are swallowed on both paths, so the page then shows no message.
 */
using PRIRONOR.BLL;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using PRIRONOR.Model;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace PRIRONOR.Web.admin.InforChannel
{
    public class CTAdd : PageBase
    {
        protected DropDownList ddlChannelName;
        protected DropDownList ddlType;
        protected TextBox txtContent;
        protected Button submit;

        /// <summary>
        /// Channel to preselect in the list; 0 means no preselection and is also the value when
        /// channelID is absent or not a number.
        /// </summary>
        public int _channelId = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // int.Parse throws on null as well as on bad text, so a missing channelID lands in
                // the catch the same way a non-numeric one does.
                _channelId = int.Parse(Request["channelID"]);
            }
            catch 
            {
                _channelId = 0;
            }
            if (!IsPostBack)
            {
                string _action = "频道模板添加";
                // The list is bound before BindData so that setting ddlChannelName.Text to the
                // stored ChannelID can find a matching item.
                ChannelTBind();

                // The presence of id alone selects edit mode; submit_Click makes the same test to
                // choose update over insert.
                if (!string.IsNullOrEmpty(Request.QueryString["id"]))
                {
                    _action = "频道模板修改";
                    BindData();
                }

                Title = _action;
                Label lbl = Master.FindControl("lblName") as Label;
                lbl.Text = _action;
            }
        }

        private void BindData()
        {
            try
            {
                int ct_Id = 0;

                try
                {
                    // When id is not a number the alert is queued but ct_Id stays 0, and the query
                    // below still runs with MT_ID=0.
                    ct_Id = int.Parse(Request.QueryString["id"]);
                }
                catch {
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "OK", "alert('参数不正确');", true);
                }

                string sql = "Select * from MT_ChannelTemplates where MT_ID=" + ct_Id;
                using (SqlDataReader sdr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, null))
                {

                // Only the first row is read; with no match the form keeps the values set by
                // ChannelTBind.
                if (sdr.Read())
                {
                    // Setting Text on a DropDownList selects the item whose value equals the
                    // stored channel id.
                    ddlChannelName.Text = sdr["ChannelID"].ToString();
                    ddlType.Text = sdr["type"].ToString();
                    txtContent.Text = sdr["Content"].ToString();

                }

                sdr.Close();
                }
            }
            catch
            {
            }
        }

        //绑定频道名称
        private void ChannelTBind()
        {
            try
            {
                // The row with MT_ID 5 is left out of the list.
                ddlChannelName.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "Select MT_Name,MT_ID from MT_InforChannel where MT_ID<>5 ", null);
                ddlChannelName.DataTextField = "MT_Name";
                ddlChannelName.DataValueField = "MT_ID";
                ddlChannelName.DataBind();

                // Only a nonzero channelID preselects; otherwise the list keeps its first item
                // selected.
                if (_channelId != 0)
                {
                    ddlChannelName.SelectedValue = _channelId.ToString();
                }
            }
            catch { }
        }

        protected void submit_Click(object sender, EventArgs e)
        {
            // A DropDownList's Text is its selected value, so channelname holds a channel id such
            // as "3", not the display name.
            string channelname = ddlChannelName.Text;
            string type = ddlType.Text;
            string content = txtContent.Text;

            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                try
                {
                string strSql = "Update MT_ChannelTemplates " +
                                " set ChannelID=@ChannelID," +
                                "type=@type," +
                                "Content=@Content" + " "

                                + " where MT_ID=" + int.Parse(Request.QueryString["id"]);

                SqlParameter[] sp ={
                                    new SqlParameter("@ChannelID",SqlDbType.Int),
                                    new SqlParameter("@type",SqlDbType.Int),
                                    new SqlParameter("@Content",SqlDbType.Text)
                                  };

                sp[0].Value = int.Parse(channelname);
                sp[1].Value = int.Parse(type);
                sp[2].Value = content;

                    // Success is judged by the affected row count; an id with no matching row
                    // gives 0 and the failure alert.
                    if (SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, sp) > 0)
                        this.ClientScript.RegisterStartupScript(this.GetType(), "OK", "alert('修改频道模板成功');location.href='ChannelTemplates.aspx?id=" + channelname + "';", true);
                    else
                        this.ClientScript.RegisterStartupScript(this.GetType(), "OK", "alert('修改频道模板失败');", true);
                }
                catch { }
            }
            else
            {
                string strSql = "Insert MT_ChannelTemplates" +
                                 "(ChannelID,type,Content) " +
                                "Values(@ChannelID,@type,@Content)";

                try
                {
                    SqlParameter[] sp ={
                                    new SqlParameter("@ChannelID",SqlDbType.Int),
                                    new SqlParameter("@type",SqlDbType.Int),
                                    new SqlParameter("@Content",SqlDbType.Text)
                                  };
                    sp[0].Value = int.Parse(channelname);
                    sp[1].Value = int.Parse(type);
                    sp[2].Value = content;
                    if (SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, sp) > 0)
                        this.ClientScript.RegisterStartupScript(this.GetType(), "OK", "alert('添加频道模板成功');location.href='ChannelTemplates.aspx?id=" + channelname + "';", true);
                    else
                        this.ClientScript.RegisterStartupScript(this.GetType(), "OK", "alert('添加频道模板失败');", true);
                }
                catch { }
            }
        }
    }
}
