namespace PRIRONOR.Web.admin.PayType
{

    public partial class Delivery
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.TextBox dname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox ddes;
        protected global::System.Web.UI.WebControls.CheckBox flag;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
