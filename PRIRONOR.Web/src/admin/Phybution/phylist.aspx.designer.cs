namespace PRIRONOR.Web.admin.Phybution
{
    public partial class phylist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater dlist;
    }
}
