namespace PRIRONOR.Web.Product
{
    public partial class Print
    {
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::PRIRONOR.Web.controls.Left Left1;
        protected global::System.Web.UI.WebControls.Label pbrand;
        protected global::System.Web.UI.WebControls.DropDownList hcs;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.DataList kindlist;
        protected global::System.Web.UI.WebControls.Repeater printlist;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
