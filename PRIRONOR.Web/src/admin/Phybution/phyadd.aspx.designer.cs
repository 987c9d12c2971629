namespace PRIRONOR.Web.admin.Phybution
{
    public partial class phyadd
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.TextBox dname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txturl;
        protected global::System.Web.UI.WebControls.TextBox ddes;
        protected global::System.Web.UI.WebControls.TextBox txtphon;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
