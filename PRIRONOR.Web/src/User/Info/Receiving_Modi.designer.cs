namespace PRIRONOR.Web.User.Info
{
    public partial class Receiving_Modi
    {
        protected userhead head;

        protected userLift lefts;

        protected global::System.Web.UI.WebControls.Label msg;

        protected global::System.Web.UI.WebControls.TextBox txtname;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.TextBox email;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.WebControls.TextBox tel;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;

        protected global::System.Web.UI.WebControls.TextBox addr;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;

        protected global::System.Web.UI.WebControls.CheckBox chudess;

        protected global::System.Web.UI.WebControls.Button modiBtn;

        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
