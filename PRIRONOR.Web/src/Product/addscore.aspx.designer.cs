namespace PRIRONOR.Web.Product
{
    public partial class addscore
    {
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hiddes;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidcbox;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtnum;
        protected global::System.Web.UI.WebControls.Label lblsc;
        protected global::System.Web.UI.WebControls.Label labnum;
        protected global::System.Web.UI.WebControls.Label lblpro;
        protected global::System.Web.UI.WebControls.Label lblusers;
        protected global::System.Web.UI.WebControls.HiddenField htddid;
        protected global::System.Web.UI.WebControls.HiddenField hidcar;
        protected global::System.Web.UI.WebControls.TextBox txtname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.TextBox txtphon;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txttest;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.Button btnadd;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
