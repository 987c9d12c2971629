namespace PRIRONOR.Web.admin.Notice
{
    public partial class Notice_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater notice;
    }
}
