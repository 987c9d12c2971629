namespace PRIRONOR.Web.Channel.news
{
    public partial class info
    {
        protected global::PRIRONOR.Web.controls.allHead allHead1;

        protected global::System.Web.UI.WebControls.Repeater renewdateil;

        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
