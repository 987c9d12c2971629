namespace PRIRONOR.Web.admin.CacheAction
{
    public partial class CacheAction
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.LinkButton cacheIndexBtn;
        protected global::System.Web.UI.WebControls.LinkButton cacheMsgBtn;
    }
}
