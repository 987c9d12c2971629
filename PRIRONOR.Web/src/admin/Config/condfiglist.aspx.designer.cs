namespace PRIRONOR.Web.admin.Config
{
    public partial class condfiglist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater userlist;
    }
}
