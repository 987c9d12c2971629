namespace PRIRONOR.Web.admin.Templates
{
    public partial class usualLabel
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
