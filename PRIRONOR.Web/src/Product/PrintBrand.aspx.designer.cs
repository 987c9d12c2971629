namespace PRIRONOR.Web.Product
{
    public partial class PrintBrand
    {
        protected global::PRIRONOR.Web.controls.allHead allHead1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::PRIRONOR.Web.controls.Left Left1;

        protected global::System.Web.UI.WebControls.Label kind;

        protected global::System.Web.UI.WebControls.DataList brandlist;

        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
