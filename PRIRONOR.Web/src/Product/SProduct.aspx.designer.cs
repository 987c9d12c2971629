namespace PRIRONOR.Web.Product
{
    public partial class SProduct
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::PRIRONOR.Web.controls.Left Left1;
        protected global::System.Web.UI.WebControls.Panel searchpanel;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList hcKind;
        protected global::System.Web.UI.WebControls.DropDownList hcBrand;
        protected global::System.Web.UI.WebControls.DropDownList pid;
        protected global::System.Web.UI.WebControls.TextBox keywords;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.Label msgb;
        protected global::System.Web.UI.WebControls.Label kindname;
        protected global::System.Web.UI.WebControls.Label getkey;
        protected global::System.Web.UI.WebControls.Label forprint;
        protected global::System.Web.UI.WebControls.Label num;
        protected global::System.Web.UI.WebControls.Repeater prodcutlist;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
