namespace PRIRONOR.Web.admin.Loginlog
{
    public partial class LoginLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater jobList;
        protected global::System.Web.UI.WebControls.Button clearnBtn;
    }
}
