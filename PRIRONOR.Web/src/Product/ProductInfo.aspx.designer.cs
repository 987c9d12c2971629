namespace PRIRONOR.Web.Product
{
    public partial class ProductInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::PRIRONOR.Web.controls.Left Left1;
        protected global::System.Web.UI.WebControls.Repeater buyhc;
        protected global::System.Web.UI.WebControls.Panel printpanel;
        protected global::System.Web.UI.WebControls.Repeater plist;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
