namespace PRIRONOR.Web.admin.Order
{
    public partial class orderbuy
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.Label DBphy;
        protected global::System.Web.UI.WebControls.TextBox vipprice;
        protected global::System.Web.UI.WebControls.Button modiBtn;
    }
}
