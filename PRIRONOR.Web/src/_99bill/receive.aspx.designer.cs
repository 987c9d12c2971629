namespace PRIRONOR.Web._99bill
{
    public partial class receive
    {
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
