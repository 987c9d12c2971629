namespace PRIRONOR.Web.admin.Database
{

    public partial class databasere
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
