/*
 * Adds a class under a channel. Page_Load takes channelID from the request, and on the first
 * request BindAddInfo shows the channel's navigation bar and name and fills the parent class list.
 * ClassAddBtn_Click later saves the new class under the chosen parent and returns to that
 * channel's class management page. Errors are reported through alert messages instead of being
 * thrown.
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
using PRIRONOR.Common;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.Class
{
    public class Channel_Class_Add :PageBase
    {
        protected HtmlForm form1;
        protected TextBox ChannelID_Text;
        protected DropDownList ParentID_List;
        protected TextBox ClassName_Text;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox ClassDes_Text;
        protected Button ClassAddBtn;

        /// <summary>
        /// Set only from the request in Page_Load and read again during the button's postback.
        /// </summary>
        private string channelID = "";
        //导航条
        public string channelBar = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request["channelID"]))
            {
                channelID = Request["channelID"].ToString();
            }
            else
            {
                // Execution continues with an empty channelID, so BindAddInfo then fails and shows
                // the same alert a second time.
                alert.show("提供的频道ID有误！");
            }
            if (!Page.IsPostBack)
            {
                BindAddInfo(channelID);
            }
        }

        /// <summary>
        ///绑定添加类别页面
        /// </summary>
        /// <param name="channelId"></param>
        public void BindAddInfo(string channelId)
        {
            try
            {
                //频道位置
                BLL.MT_Channel dChannel = new BLL.MT_Channel();
                // ChannelNavigation runs before int.Parse checks the id, so channelBar may already
                // be set when a non-numeric id is rejected.
                channelBar = dChannel.ChannelNavigation(channelId, "class");

                // 频道名称
                ChannelID_Text.Text = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "SELECT MT_Name FROM MT_InforChannel where MT_ID=" + int.Parse(channelId), null) .ToString(); ;


                //绑定频道下拉类别
                BindDropDownList(channelId, ParentID_List);
            }
            catch
            {
                alert.show("提供的频道ID有误！");
            }
        }

        /// <summary>
        ///绑定下拉类表
        /// </summary>
        /// <param name="channelId">频道ID</param>
        public void BindDropDownList(string channelId, DropDownList dlist)
        {
            try
            {
                // The reader comes from one MT_ChannelClass instance and is handed to another for
                // binding. Any exception leaves the list empty, and the add button then reports
                // that no parent was chosen.
                SqlDataReader sdr = new BLL.MT_ChannelClass().SelectChannelClass_Reader(channelId);
                BLL.MT_ChannelClass dclass = new BLL.MT_ChannelClass();
                dclass.BindDropDownList_Class(channelId, dlist, sdr);
            }
            catch
            {
            }
        }

        protected void ClassAddBtn_Click(object sender, EventArgs e)
        {
            try
            {
                BLL.MT_ChannelClass dclass = new BLL.MT_ChannelClass();
                string ClassName = ClassName_Text.Text;
                // The description is first passed through InputText over its full length, then
                // through GetLengthAll with 800.
                string ClassDes = WebUtility.GetLengthAll(WebUtility.InputText(ClassDes_Text.Text, ClassDes_Text.Text.Length), 800);

                // SelectedIndex is -1 when the list has no items, so no class can be added without
                // a parent entry.
                if (ParentID_List.SelectedIndex != -1)
                {
                    // Convert.ToInt32 throws on an empty channelID, and the outer catch turns that
                    // into the failure alert.
                    int result = dclass.AddChannelClass(ClassName, Convert.ToInt32(ParentID_List.SelectedValue), ClassDes, Convert.ToInt32(channelID));
                    // A positive result counts as success. Zero or less shows the failure message,
                    // and both outcomes redirect to the channel's class management page.
                    if (result > 0)
                    {

                        alert.showAndGo("添加类别成功！", "Channel_Class_Manage.aspx?channelID=" + channelID);
                    }
                    else
                    {
                        alert.showAndGo("发生异常！添加类别失败！", "Channel_Class_Manage.aspx?channelID=" + channelID);
                    }
                }
                else
                {
                    alert.show("操作失败！请选择所属的类别！");
                }
            }
            catch
            {
                alert.show("发生异常！添加类别失败！");
            }
        }
    }
}
