namespace RalreVan.Web.admin.Templates
{
    public partial class Mo_TemplateContent_Add
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.TextBox MO_Name;
        protected global::System.Web.UI.WebControls.DropDownList TP_List;
        protected global::System.Web.UI.WebControls.Label msgkind;
        protected global::System.Web.UI.WebControls.TextBox templateContent;
        protected global::System.Web.UI.WebControls.CheckBox isDefault;
        protected global::System.Web.UI.WebControls.Label msgbtn;
        protected global::System.Web.UI.WebControls.Button AddBtn;
        protected global::System.Web.UI.WebControls.Button viewBtn;
    }
}
