namespace PRIRONOR.Web.admin
{
    public partial class ManageCenter
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loading;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loadsg;
        protected global::System.Web.UI.WebControls.LinkButton adminoutbtn;
        protected global::System.Web.UI.WebControls.Label adminloginname;
    }
}
