namespace PRIRONOR.Web.User.Order
{
    public partial class OrderDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.Repeater productlist;
        protected global::System.Web.UI.WebControls.Repeater info;
    }
}
