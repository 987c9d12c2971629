/*
 * Edits one class of a channel, chosen by the Class_ID query value. BindClass fills the form with
 * the channel name, the navigation bar, the parent's name or 顶级栏目, the depth and the description.
 * The modify button saves the name and description through the BLL and then binds the form again.
 * ClassID is captured on every request in Page_Load, because the click handler binds again from it
 * after saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.BLL;
using PRIRONOR.Common;
namespace PRIRONOR.Web.admin.Class
{
    /// <summary>
    /// 栏目修改
    /// </summary>
    public partial class Channel_Class_Modify : PageBase
    {
        /// <summary>
        /// Set from Class_ID on every request; it stays empty when the parameter is missing.
        /// </summary>
        public string ClassID = "";

        /// <summary>
        /// Navigation text built by ChannelNavigation in BindClass and exposed publicly for the
        /// page markup.
        /// </summary>
        public string channelBar = "";
        protected global::System.Web.UI.WebControls.TextBox Class_Channel;
        protected global::System.Web.UI.WebControls.TextBox Class_Kind;
        protected global::System.Web.UI.WebControls.TextBox Parent_ID;
        protected global::System.Web.UI.WebControls.TextBox Class_Id;
        protected global::System.Web.UI.WebControls.TextBox Class_Name;
        protected global::System.Web.UI.WebControls.Label Class_Depth;
        protected global::System.Web.UI.WebControls.TextBox Class_Des;
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request["Class_ID"] != null)
                ClassID = Request["Class_ID"].ToString();
            else
                alert.show("对不起！参数传递错误！");
            if (!this.Page.IsPostBack)
                BindClass(ClassID);

        }


        public void BindClass(String Class_ID)
        {
            PRIRONOR.BLL.MT_ChannelClass bll = new PRIRONOR.BLL.MT_ChannelClass();
            PRIRONOR.Model.TBClass classInfo = bll.GetSingleClassInfo(Class_ID);

            PRIRONOR.BLL.MT_Channel myChannelBll=new PRIRONOR.BLL.MT_Channel();
            string _getChannelName="Select MT_Name from MT_InforChannel where MT_ID="+classInfo.Channel_ID;
            // Channel_ID is concatenated into the query, and ToString on the scalar result assumes
            // the channel row exists; nothing in this method catches a failure.
            string _ChannelName = DBUtility.SqlHelper.ExecuteScalar(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, _getChannelName, null).ToString();

            Class_Channel.Text = _ChannelName;
            channelBar = myChannelBll.ChannelNavigation(classInfo.Channel_ID.ToString(),"class");
            // A Parent_ID of 0 marks a top-level class; any other value triggers a second lookup
            // to show the parent's name.
            if (classInfo.Parent_ID == 0)
                Class_Kind.Text = "顶级栏目";
            else
                Class_Kind.Text = bll.GetSingleClassInfo(classInfo.Parent_ID.ToString()).Class_Name.ToString();

            Class_Name.Text = classInfo.Class_Name.ToString();
            Class_Des.Text = classInfo.Class_Des.ToString();
            Parent_ID.Text = classInfo.Parent_ID.ToString();
            Class_Id.Text = classInfo.Class_ID.ToString();
            // For example, depth 2 renders as 该类别属于第:2级类别, with the number in bold red.
            Class_Depth.Text = "该类别属于第:<b><font color='red'>" + classInfo.Class_Depth.ToString() + "</font></b>级类别";


         
        }

        //修改栏目
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            string Class_Name_ = Class_Name.Text;
            // The name is taken as typed, while the description, parent id and class id first go
            // through InputText over their full length.
            string Class_Des_ = WebUtility.GetLengthAll(WebUtility.InputText(Class_Des.Text, Class_Des.Text.Length), 800);
            string Parent_ID_ = WebUtility.InputText(Parent_ID.Text, Parent_ID.Text.Length);
            string Class_Id_ = WebUtility.InputText(Class_Id.Text, Class_Id.Text.Length);

            // Parent_ID_ is only checked for emptiness; the update itself uses just the id, name
            // and description.
            if (Class_Name_ != "" && Parent_ID_ != "" && Class_Id_ != "")
            {
                PRIRONOR.BLL.MT_ChannelClass bll = new PRIRONOR.BLL.MT_ChannelClass();

                // The BLL signals success with 0; any other return value is reported as a failure.
                if (bll.UpdateChannelClassDetail(Class_Id_, Class_Name_, Class_Des_) == 0)
                {
                    alert.showOnly("修改成功!");
                }
                else
                {
                    alert.showOnly("修改失败!");
                }
            }
            //重新绑定之前的栏目信息
            BindClass(ClassID);

        }
    }
}
