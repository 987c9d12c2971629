namespace PRIRONOR.Web.admin.Config
{
    public partial class Config
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label notice;
        protected global::System.Web.UI.WebControls.TextBox webName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox webUrl;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.HiddenField picflie;
        protected global::System.Web.UI.WebControls.Label lbldir;
        protected global::System.Web.UI.WebControls.FileUpload fliedir;
        protected global::System.Web.UI.WebControls.TextBox webAdminName;
        protected global::System.Web.UI.WebControls.TextBox webAdminEmail;
        protected global::System.Web.UI.WebControls.TextBox emailsmtp;
        protected global::System.Web.UI.WebControls.TextBox emailpwd;
        protected global::System.Web.UI.WebControls.TextBox companyName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.TextBox companyTel;
        protected global::System.Web.UI.WebControls.TextBox companyFax;
        protected global::System.Web.UI.WebControls.TextBox QQ;
        protected global::System.Web.UI.WebControls.TextBox companyAddr;
        protected global::System.Web.UI.WebControls.TextBox companyPost;
        protected global::System.Web.UI.WebControls.TextBox companyBankNo;
        protected global::System.Web.UI.WebControls.TextBox companyBankName;
        protected global::System.Web.UI.WebControls.TextBox webCopyRight;
        protected global::System.Web.UI.WebControls.Button saveBtn;
    }
}
