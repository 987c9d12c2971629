/*
 * Adds or edits an MT_InforChannel row. An "id" in the query string switches the page to edit
 * mode. In edit mode Page_Load loads the row into the form, and submit_Click updates only the
 * name, type and remark. An add first checks that no folder with the same name exists under
 * ~/Channel. It then inserts the row, creates that folder and copies four template pages into it
 * from ~/ChanneModel. Results are reported through alert scripts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using System.IO;
using System.Web;

namespace PRIRONOR.Web.admin.InforChannel
{
	/// <summary>
	/// ChannelAnd 的摘要说明。
	/// </summary>
	public partial class ChannelAnd : PageBase
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				string _Title = "频道添加";
				if(!string.IsNullOrEmpty(Request.QueryString["id"]))
				{
					_Title = "频道修改";
					BindData();
					// The folder name cannot be changed in edit mode; the update statement never
					// writes MT_DirName.
					txtFolder.Enabled=false;
				}
				this.Title=_Title;
				WebUtility.WebControlOnblur(bz);
				((System.Web.UI.WebControls.Label)this.Master.FindControl("lblName")).Text=_Title;
			}
		}

		private void BindData()
		{
			int _RequestId = 0;
			try
			{
				// If parsing fails, _RequestId stays 0 and the alert is queued, but the select
				// below still runs with MT_ID=0.
				_RequestId=int.Parse(Request.QueryString["id"]);
			}
			catch
			{
				ClientScript.RegisterClientScriptBlock(this.GetType(),"error","alert('参数不正确');",true);
			}

			string sqlSelect="Select * from MT_InforChannel where MT_ID="+_RequestId;
			try
			{
				SqlDataReader dr=SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sqlSelect);
				// Only the first matching row is read; when no row matches, the fields keep their
				// defaults.
				if(dr.Read())
				{
					this.txtName.Text=WebUtility.replaceStr(dr["MT_Name"].ToString());
					this.txtFolder.Text=WebUtility.replaceStr(dr["MT_DirName"].ToString());
					this.rblType.Text=dr["Type"].ToString();
					this.bz.Text=dr["bz"].ToString();
				}
				dr.Close();

			}
			catch{}
		}


		protected void submit_Click(object sender, System.EventArgs e)
		{
			string _Name = WebUtility.replaceStr(txtName.Text);
			string _Folder = WebUtility.replaceStr(txtFolder.Text);

			string sqlUpdate;
			string sqlInsert;

			//修改处理
			if(!string.IsNullOrEmpty(Request.QueryString["id"]))
			{
				try
				{
					sqlUpdate="Update MT_InforChannel set MT_Name='{0}',Type={1},bz='{2}'  where MT_ID={3}";
					// int.Parse on rblType.Text or the id throws when nothing is selected or the
					// id is not numeric, and the catch reports the edit as failed.
					sqlUpdate=string.Format(sqlUpdate,_Name,int.Parse(this.rblType.Text),WebUtility.replaceStr(this.bz.Text),int.Parse(Request.QueryString["id"]));
					if(SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sqlUpdate)>0)
						ClientScript.RegisterStartupScript(this.GetType(),"OK","alert('修改频道成功');location.href='ChannelManage.aspx';",true);
					else
						ClientScript.RegisterStartupScript(this.GetType(),"error","alert('修改频道失败');",true);
				}
				catch
				{
					ClientScript.RegisterStartupScript(this.GetType(),"error","alert('修改频道失败');",true);
				}
			}
			//添加处理
			else
			{
				//遍历目录，查看是否有相同文件夹。
				try
				{
					// The name comparison uses C# string equality, so it is case-sensitive: "News"
					// does not match an existing "news" folder.
					DirectoryInfo DirectoryInfo_Channel = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/Channel/"));
					foreach(DirectoryInfo _DirectoryInfo in DirectoryInfo_Channel.GetDirectories())
					{
						if(_Folder==_DirectoryInfo.Name)
						{
							ClientScript.RegisterStartupScript(this.GetType(),"error","alert('文件夹名称已经存在！');",true);
							return ;
						}
					}
				
					sqlInsert="Insert MT_InforChannel(MT_Name,MT_DirName,Type,bz) Values('{0}','{1}',{2},'{3}')";
					sqlInsert=string.Format(sqlInsert,_Name,_Folder,int.Parse(this.rblType.Text),WebUtility.replaceStr(this.bz.Text));
					// The folder is created and the files copied only after the insert reports at
					// least one affected row.
					if(SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,sqlInsert)>0)
					{
						//权配文件夹 和文件夹中的文件
						string ModelPath = HttpContext.Current.Server.MapPath("~/ChanneModel");
						string FilePath = HttpContext.Current.Server.MapPath("~/Channel/"+_Folder)+"\\";
						//权配文件夹
						System.IO.Directory.CreateDirectory(FilePath);
						//权配文件夹中的文件
						fileHelper fileHelper = new fileHelper();
						// If a copy throws, the channel row already exists, and the catch still
						// reports the add as failed.
						fileHelper.CopyTo(ModelPath + "\\Index.aspx",FilePath + "Index.aspx",false);
						fileHelper.CopyTo(ModelPath + "\\info.aspx",FilePath + "info.aspx",false);
						fileHelper.CopyTo(ModelPath + "\\list.aspx",FilePath + "list.aspx",false);
						fileHelper.CopyTo(ModelPath + "\\Onepage.aspx",FilePath + "Onepage.aspx",false);

						ClientScript.RegisterStartupScript(this.GetType(),"OK","alert('添加频道成功');location.href='ChannelManage.aspx';",true);
					}
					else
						ClientScript.RegisterStartupScript(this.GetType(),"error","alert('添加频道失败');",true);
				}
				catch
				{
					ClientScript.RegisterStartupScript(this.GetType(),"error","alert('添加频道失败');",true);
				}
			}
		}
	}
}
