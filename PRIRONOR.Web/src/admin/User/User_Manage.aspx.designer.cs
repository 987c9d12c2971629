namespace PRIRONOR.Web.admin.User
{

    public partial class User_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater userlist;
    }
}
