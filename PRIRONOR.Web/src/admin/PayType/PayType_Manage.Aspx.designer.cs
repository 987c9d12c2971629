namespace PRIRONOR.Web.admin.PayType
{
    public partial class PayType_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
