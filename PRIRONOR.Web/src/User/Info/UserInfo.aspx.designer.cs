namespace PRIRONOR.Web.User.Info
{
    public partial class UserInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.Label uName;
        protected global::System.Web.UI.WebControls.TextBox email;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox question;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox key;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.RadioButtonList sex;
        protected global::System.Web.UI.WebControls.TextBox rname;
        protected global::System.Web.UI.WebControls.TextBox tel;
        protected global::System.Web.UI.WebControls.TextBox addr;
        protected global::System.Web.UI.WebControls.TextBox qq;
        protected global::System.Web.UI.WebControls.TextBox msn;
        protected global::System.Web.UI.WebControls.TextBox borndate;
        protected global::System.Web.UI.WebControls.TextBox fax;
        protected global::System.Web.UI.WebControls.TextBox post;
        protected global::System.Web.UI.WebControls.TextBox homeurl;
        protected global::System.Web.UI.WebControls.Button modiBtn;
    }
}
