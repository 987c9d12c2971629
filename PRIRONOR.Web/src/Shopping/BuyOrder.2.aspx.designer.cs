namespace PRIRONOR.Web.Shopping
{
    public partial class BuyOrder
    {
        protected global::PRIRONOR.Web.controls.allHead allHead1;

        protected global::System.Web.UI.WebControls.Label msg;

        protected global::System.Web.UI.WebControls.Label ordermsg;

        protected global::System.Web.UI.WebControls.Label paymsg;

        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
