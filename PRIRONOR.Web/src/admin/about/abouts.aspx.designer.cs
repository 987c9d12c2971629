namespace PRIRONOR.Web.admin.about
{
    public partial class abouts
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater msglist;
    }
}
