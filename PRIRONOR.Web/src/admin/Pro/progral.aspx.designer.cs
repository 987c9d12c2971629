namespace PRIRONOR.Web.admin.Pro
{
    public partial class progral
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.DropDownList DBphy;
        protected global::System.Web.UI.WebControls.TextBox vipprice;
        protected global::System.Web.UI.WebControls.Label lebname;
        protected global::System.Web.UI.WebControls.Label lebphon;
        protected global::System.Web.UI.WebControls.Label lebstes;
        protected global::System.Web.UI.WebControls.Button modiBtn;
    }
}
