namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_Dynamic
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox DynamicPageName;
        protected global::System.Web.UI.WebControls.TextBox DynamicPageText;
        protected global::System.Web.UI.WebControls.TextBox TemplateContent;
        protected global::System.Web.UI.WebControls.Button addBtn;
    }
}
