namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater Templates_List;
    }
}
