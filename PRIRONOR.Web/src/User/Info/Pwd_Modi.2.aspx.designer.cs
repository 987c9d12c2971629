namespace PRIRONOR.Web.User.Info
{
    public partial class Pwd_Modi
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected userhead head;
        protected userLift lefts;
        protected System.Web.UI.WebControls.Label msg;
        protected System.Web.UI.WebControls.TextBox oldpwd;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox newpwd;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.TextBox newcpwd;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected System.Web.UI.WebControls.Button modiBtn;
        protected PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
