/*
 * Moves a class under a different parent within a channel. Page_Load copies Class_ID and channelID
 * from the query string into private fields on every request, postbacks included, because the
 * button handlers need them. On the first load it fills ClassList with candidate parents and adds
 * a confirm prompt to the change button. The change button passes the selected value to
 * MT_ChannelClass.UpdateChannelClassSimple, then returns to Channel_Class_Manage.aspx with the
 * channel id.
 */
namespace PRIRONOR.Web.admin.Class
{
    using PRIRONOR.BLL;
    using PRIRONOR.Common;
    using PRIRONOR.DBUtility;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class Channel_Class_Change : PageBase
    {
        protected HtmlForm form1;
        protected ListBox ClassList;
        protected Button changeBtn;
        protected Button changeResetBtn;
        private string _classID = string.Empty;
        private string _channelID = string.Empty;
        public string channelBar = string.Empty;

        /// <summary>
        /// Clears the list, sets channelBar, and lists the channel's classes in Class_Order,
        /// leaving out every row whose pipe-delimited Class_Path contains classId as a whole
        /// segment. For example, classId 5 searches for '|5|' in '|1|5|9|', finds it, and drops
        /// that row. The first item, with value 0, stands for making the class top-level. Any
        /// exception is swallowed, leaving whatever items were already added.
        /// </summary>
        public void BindChannelClass(string classId, string channelId, ListBox listbox)
        {
            try
            {
                MT_Channel channel = new MT_Channel();
                listbox.Items.Clear();
                this.channelBar = channel.ChannelNavigation(channelId, "class");
                string connectionStringLocalTransaction = SqlHelper.ConnectionStringLocalTransaction;
                CommandType type = CommandType.Text;
                string cmdText = "SELECT  Class_ID,Class_Name,Class_Depth FROM Class WHERE Channel_ID=@Channel_ID AND CHARINDEX('|'+@Class_ID+'|','|'+Class_Path+'|',0)=0  ORDER BY Class_Order ";
                SqlParameter[] commandParameters = new SqlParameter[] { new SqlParameter("@Channel_ID", channelId), new SqlParameter("@Class_ID", WebUtility.InputText(classId, classId.Length)) };
                using (SqlDataReader reader = SqlHelper.ExecuteReader(connectionStringLocalTransaction, type, cmdText, commandParameters))
                {
                    listbox.Items.Add(new ListItem("→转换成顶级类别", "0"));
                    string text = string.Empty;
                    string text2 = string.Empty;
                    while (reader.Read())
                    {
                        text = "";
                        text2 = "";
                        // Adds one '\xe800' character for each depth level past the first: depth 1
                        // gets no prefix and depth 3 gets two characters.
                        for (int i = 1; i < Convert.ToInt32(reader[2].ToString()); i++)
                        {
                            text2 = text2 + "\xe800";
                        }
                        text = text2 + "→" + reader[1].ToString();
                        listbox.Items.Add(new ListItem(text, reader[0].ToString()));
                    }
                }
            }
            catch
            {
            }
        }

        protected void changeBtn_Click(object sender, EventArgs e)
        {
            // SelectedIndex -1 means no target was chosen, so an alert is shown and nothing
            // changes.
            if (this.ClassList.SelectedIndex == -1)
            {
                alert.show("请选择一个你所要转换至的类别！");
            }
            else
            {
                int num = this.Update_Class(this.ClassID, this.ClassList.SelectedValue, this._channelID);
                // Only a return value of 0 counts as success; any other value is reported as a
                // failed move. Both outcomes redirect to the same manage page.
                if (num == 0)
                {
                    alert.showAndGo("转换成功！", "Channel_Class_Manage.aspx?channelID=" + this.ChannelID);
                }
                else
                {
                    alert.showAndGo("发生异常！转换失败！", "Channel_Class_Manage.aspx?channelID=" + this.ChannelID);
                }
            }
        }

        protected void changeResetBtn_Click(object sender, EventArgs e)
        {
            alert.GoHref("Channel_Class_Manage.aspx?channelID=" + this.ChannelID + string.Empty);
        }

        private string ClassID
        {
            get
            {
                return this._classID;
            }
        }

        private string ChannelID
        {
            get
            {
                return this._channelID;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both values must be present. Otherwise an alert is queued, but the page still runs
            // with empty ids.
            if (!string.IsNullOrEmpty(base.Request["Class_ID"]) && !string.IsNullOrEmpty(base.Request["channelID"]))
            {
                this._classID = base.Request["Class_ID"].ToString();
                this._channelID = base.Request["channelID"].ToString();
            }
            else
            {
                alert.show("发现异常！参数传递错误！");
            }
            if (!base.Page.IsPostBack)
            {
                this.BindChannelClass(this.ClassID, this.ChannelID, this.ClassList);
                this.changeBtn.Attributes.Add("onclick", "javascript:return confirm('你确认要执行此操作吗？')");
            }
        }

        public int Update_Class(string Class_ID, string Parent_ID, string Channel_ID)
        {
            MT_ChannelClass class2 = new MT_ChannelClass();
            // Delegates the move to the business layer and passes its result code straight
            // through.
            return class2.UpdateChannelClassSimple(Class_ID, Parent_ID, Channel_ID);
        }
    }
}
