namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_score
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.Label lblname;
        protected global::System.Web.UI.WebControls.TextBox type1;
        protected global::System.Web.UI.WebControls.Button addBtn;
    }
}
