namespace PRIRONOR.Web.admin.ecsarea
{
    public partial class addsarea
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList DBconfig;

        protected global::System.Web.UI.WebControls.Label msg;

        protected global::System.Web.UI.WebControls.Button adminAdd;
    }
}
