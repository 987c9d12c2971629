namespace PRIRONOR.Web.Product
{
    public partial class Product
    {
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::PRIRONOR.Web.controls.Left Left1;
        protected global::System.Web.UI.WebControls.Label getkey;
        protected global::System.Web.UI.WebControls.Label num;
        protected global::System.Web.UI.WebControls.Repeater prodcutlist;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
