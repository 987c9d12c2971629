namespace PRIRONOR.Web.admin.Pro
{
    public partial class addspec
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.TextBox ad_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox ad_des;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredField2;
        protected global::System.Web.UI.WebControls.TextBox txtspace;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.Button AdAddBtn;
    }
}
