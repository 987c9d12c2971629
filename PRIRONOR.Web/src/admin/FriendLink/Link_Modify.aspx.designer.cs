namespace PRIRONOR.Web.admin.FriendLink
{
    public partial class Link_Modify
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox linktype_cb;

        protected global::System.Web.UI.WebControls.TextBox webname_text;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox url_text;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.TextBox logo_text;

        protected global::System.Web.UI.WebControls.TextBox webman_text;

        protected global::System.Web.UI.WebControls.TextBox order_text;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.WebControls.Button modi_btn;
    }
}
