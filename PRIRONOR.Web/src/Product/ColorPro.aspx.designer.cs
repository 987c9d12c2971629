namespace PRIRONOR.Web.Product
{
    public partial class ColorPro
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::PRIRONOR.Web.controls.Left Left1;
        protected global::System.Web.UI.WebControls.Label getkey;
        protected global::System.Web.UI.WebControls.Repeater sedai;
        protected global::System.Web.UI.WebControls.Repeater sedaixin;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
