namespace PRIRONOR.Web.User
{
    public partial class UserCart
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected userhead head;
        protected userLift lefts;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
