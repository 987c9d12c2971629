/*
 * Lists every channel in rptChannel and handles deletes and enable toggles. Deleting a channel
 * removes its folder under ~/Channel along with its rows in Class, MT_Article and MT_InforChannel.
 * The batch button reads ids from the valuelist hidden field, and the per-row link buttons carry
 * their own ids. Each action ends by reloading the page or rebinding the list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace PRIRONOR.Web.admin.InforChannel
{
	/// <summary>
	/// ChannelManage 的摘要说明。
	/// </summary>
	public partial class ChannelManage : PageBase
	{
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                ((Label)(Master.FindControl("lblName"))).Text = "频道管理&nbsp;&nbsp;<a href='ChannelAnd.aspx'>[添加频道]</a>";
                BindData();
            }
        }

		public void BindData()
		{
			string sqlSelect="Select * from MT_InforChannel";
			try
			{
				rptChannel.DataSource=SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sqlSelect);
				rptChannel.DataBind();
			}
			catch{}
		}


		protected void BatchOperation_OnClick(object sender, System.EventArgs e)
		{
			try
			{
				string intCommand = ((Button)sender).CommandName;
				if (intCommand == "DelAll" )
				{ 
					string[] valuelistArray = this.valuelist.Value.Split(',');

					foreach (string _id in valuelistArray)
					{
						// A trailing comma such as "3,5," yields a final empty item; the loop
						// stops there rather than parsing it.
						if(_id=="")
						{break;}
						
						string sqlSelect="Select MT_DirName from MT_InforChannel where MT_ID="+int.Parse(_id);
						string FolderPath=System.Web.HttpContext.Current.Server.MapPath("~/Channel/" + SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sqlSelect).ToString());
						// The folder is removed before the database rows; if a step throws, the
						// rest of the batch is skipped.
						Directory.Delete(FolderPath,true);
						Del(_id);
					}
				}
			}
			catch{}
			// Runs for every batch command, after the delete loop when the command is "DelAll".
			BatchOperation.Operation(this.valuelist,sender,"MT_InforChannel");
			// Redirecting to the same URL reloads the list and keeps a refresh from resubmitting
			// the postback.
			Response.Redirect(this.Request.Url.AbsoluteUri);
		}


		protected void Operate_OnClick(object sender, System.EventArgs e)
		{
			string intCommand = ((LinkButton)sender).CommandName;
			String intArgument = ((LinkButton)sender).CommandArgument;
			try
			{
				switch( intCommand )
				{
					case "Del":
						// The argument holds "id,folder", for example "7,news"; the folder part is
						// used only when the row delete succeeds.
						string[] deltArray = intArgument.Split(',');
						if(Del(deltArray[0]))
						{
							string FolderPath=Server.MapPath("~/Channel/" + deltArray[1]);
							Directory.Delete(FolderPath,true);
							ClientScript.RegisterStartupScript(this.GetType(),"OK","alert('删除成功');location.href='ChannelManage.aspx'",true);
						}
						else
						{
							ClientScript.RegisterStartupScript(this.GetType(),"OK","alert('删除失败');",true);
						}
						break;
					case "Use":
						if(Use(intArgument))
							ClientScript.RegisterStartupScript(this.GetType(),"OK","alert('设置成功');location.href='ChannelManage.aspx'",true);
						else
							ClientScript.RegisterStartupScript(this.GetType(),"OK","alert('设置失败');",true);
						break;
				}
			}
			catch{}

			// The rebind also runs when the alert script redirects the page.
			this.BindData();
		}

		/// <summary>
		/// The class and article deletes each sit in their own try, so a failure there does not
		/// stop the channel delete. The return value reflects only whether the MT_InforChannel row
		/// was removed.
		/// </summary>
		private bool Del(string id)
		{
			string sqlDelect="Delete MT_InforChannel where MT_ID="+int.Parse(id);
			string sqlDelClass="Delete Class where Channel_ID="+int.Parse(id);
			string sqlDelNews="Delete MT_Article where channelID="+int.Parse(id);

			try
			{
				SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sqlDelClass);
			}
			catch{}
			try
			{
				SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sqlDelNews);
			}
			catch{}

			try
			{
				return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sqlDelect) > 0 ? true : false;
			}
			catch
			{
				return false;
			}
		}
		
		private bool Use(string id)
		{
			// Toggles IsUse: 1 becomes 0 and 0 becomes 1. Any other value makes the CASE return
			// NULL.
			string sqlUpdate=string.Format("Update {0} set IsUse=(Select case IsUse when 1 then 0 when 0 then 1 end from {0} where MT_ID={1}) where MT_ID={1}",
				"MT_InforChannel",int.Parse(id));

			try
			{
				return SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sqlUpdate)>0 ? true : false;
			}
			catch
			{
				return false;
			}
		}
	}
}
