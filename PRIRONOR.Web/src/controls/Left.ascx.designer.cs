namespace PRIRONOR.Web.controls
{
    public partial class Left
    {
        protected global::System.Web.UI.WebControls.Label leftStr;
    }
}
