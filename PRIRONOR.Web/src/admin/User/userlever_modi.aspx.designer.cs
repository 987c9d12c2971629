namespace PRIRONOR.Web.admin.User
{
    public partial class userlever_modi
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label msg;

        protected global::System.Web.UI.WebControls.TextBox ad_name;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox ad_content;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.TextBox ad_url;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;

        protected global::System.Web.UI.WebControls.RadioButton ad_isuse;

        protected global::System.Web.UI.WebControls.RadioButton isuse_no;

        protected global::System.Web.UI.WebControls.Button AdAddBtn;
    }
}
