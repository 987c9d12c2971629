namespace PRIRONOR.Web.admin.User
{
    public partial class User_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList bdflag;

        protected global::System.Web.UI.WebControls.TextBox txtuname;

        protected global::System.Web.UI.WebControls.DropDownList dbsta;

        protected global::System.Web.UI.WebControls.TextBox createDate;

        protected global::System.Web.UI.WebControls.Button btnsech;

        protected global::System.Web.UI.WebControls.Repeater userlist;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden valuelist;

        protected global::System.Web.UI.WebControls.Button delBtn;
    }
}
