namespace PRIRONOR.Web.admin.Ad
{
    public partial class Ad_Pic
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
