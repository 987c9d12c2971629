namespace PRIRONOR.Web.admin.PayType
{
    public partial class Delivery_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater dlist;
    }
}
