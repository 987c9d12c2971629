/*
 * Edit form for one product class row in MT_Proclass. On the first load, Page_Load takes Class_ID
 * from the query string when it converts to a positive integer. BindClass then fills the type
 * drop-down from MT_type and fills the form from MT_ChannelClass.GetProClassInfo, including the
 * parent's name. The Class_Id and Parent_ID text boxes carry the ids into the postback, where
 * modiBtn_Click updates the name, description and type id and then alerts and redirects.
 */
namespace PRIRONOR.Web.admin.Class
{
    using PRIRONOR.BLL;
    using PRIRONOR.Common;
    using PRIRONOR.DBUtility;
    using PRIRONOR.Model;
    using PRIRONOR.TemplateAction;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class Pro_Class__Modify : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox Class_Channel;
        protected TextBox Class_Kind;
        protected TextBox Parent_ID;
        protected TextBox Class_Id;
        protected TextBox Class_Name;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected DropDownList Dbtype;
        protected Label Class_Depth;
        protected TextBox Class_Des;
        protected Button modiBtn;
        public string channelBar = string.Empty;
        public string ClassID = string.Empty;

        /// <summary>
        /// Dbtype items are appended without clearing, so this relies on running only on the first
        /// load, and they must exist before SelectedValue is set further down. A Parent_ID of 0
        /// marks a top-level class; any other value triggers a second lookup for the parent's name.
        /// </summary>
        public void BindClass(string Class_ID)
        {
            using (SqlDataReader reader = SqlHelper.ExecuteReader("SELECT id,typename FROM MT_type"))
            {
                while (reader.Read())
                {
                    this.Dbtype.Items.Add(new ListItem(reader[1].ToString(), reader[0].ToString()));
                }
            }
            MT_ChannelClass class2 = new MT_ChannelClass();
            TBClass proClassInfo = class2.GetProClassInfo(Class_ID);
            MT_Channel channel = new MT_Channel();
            this.Class_Channel.Text = "商品分类";
            this.channelBar = channel.ChannelNavigation(proClassInfo.Channel_ID.ToString(), "class");
            if (proClassInfo.Parent_ID == 0)
            {
                this.Class_Kind.Text = "顶级栏目";
            }
            else
            {
                this.Class_Kind.Text = class2.GetProClassInfo(proClassInfo.Parent_ID.ToString()).Class_Name.ToString();
            }
            this.Class_Name.Text = proClassInfo.Class_Name.ToString();
            this.Class_Des.Text = proClassInfo.Class_Des.ToString();
            this.Parent_ID.Text = proClassInfo.Parent_ID.ToString();
            this.Class_Id.Text = proClassInfo.Class_ID.ToString();
            // The type drop-down is preselected from the class's Channel_ID, which must match one
            // of the MT_type ids loaded above.
            this.Dbtype.SelectedValue = proClassInfo.Channel_ID.ToString();
            this.Class_Depth.Text = "该类别属于第:<b><font color='red'>" + proClassInfo.Class_Depth.ToString() + "</font></b>级类别";
        }

        protected void modiBtn_Click(object sender, EventArgs e)
        {
            string className = this.Class_Name.Text;
            // The description is filtered through InputText and then passed to GetLengthAll with
            // 800; the SQL parameter allows 1000 characters.
            string classDes = WebUtility.GetLengthAll(WebUtility.InputText(this.Class_Des.Text, this.Class_Des.Text.Length), 800);
            string parentId = WebUtility.InputText(this.Parent_ID.Text, this.Parent_ID.Text.Length);
            string classId = WebUtility.InputText(this.Class_Id.Text, this.Class_Id.Text.Length);
            // Name, parent and id must all be non-empty. Otherwise the click does nothing and
            // shows no message.
            if (((className != "") && (parentId != "")) && (classId != ""))
            {
                MT_ChannelClass class2 = new MT_ChannelClass();
                SqlParameter[] parameterArray;
                SqlParameter[] commandParameters = new SqlParameter[] { new SqlParameter("@Class_ID", SqlDbType.Int), new SqlParameter("@Class_Name", SqlDbType.VarChar, 50), new SqlParameter("@Class_Des", SqlDbType.VarChar, 0x3e8), new SqlParameter("@Class_typeid", SqlDbType.Int) };
                parameterArray = commandParameters;
                // Convert.ToInt32 throws if the posted class id text is not numeric.
                parameterArray[0].Value = Convert.ToInt32(classId);
                parameterArray[1].Value = className;
                parameterArray[2].Value = classDes;
                parameterArray[3].Value = this.Dbtype.SelectedValue;
                int num = SqlHelper.ExecuteNonQuery(CommandType.Text, "Update MT_Proclass Set Class_Name = @Class_Name,Class_Des = @Class_Des,Class_typeid=@Class_typeid Where Class_ID = @Class_ID", parameterArray);
                // num is the count of updated rows. A count of 0 means the id matched nothing, and
                // the user is sent back to the referrer, or to this URL when there is none.
                if (num > 0)
                {
                    alert.showAndGo("修改成功!", "Pro_Class.aspx");
                }
                else
                {
                    alert.showAndGo("修改失败!", (base.Request.UrlReferrer != null) ? base.Request.UrlReferrer.ToString() : base.Request.RawUrl);
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.Page.IsPostBack)
            {
                // A missing or non-positive Class_ID leaves ClassID empty, and BindClass is still
                // called with it.
                if (Util.GetStringToInt32(base.Request["Class_ID"]) > 0)
                {
                    this.ClassID = base.Request["Class_ID"];
                }
                this.BindClass(this.ClassID);
            }
        }
    }
}
