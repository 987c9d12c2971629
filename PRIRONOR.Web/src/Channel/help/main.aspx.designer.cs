namespace PRIRONOR.Web.Channel.help
{
    public partial class main
    {
        protected global::PRIRONOR.Web.controls.allHead allHead1;

        protected global::System.Web.UI.WebControls.Repeater reshelp;

        protected global::System.Web.UI.WebControls.Repeater rehelplist;

        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
