namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_ModiCusLabel
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl msgDiv;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.TextBox CusLabelName;
        protected global::System.Web.UI.WebControls.DropDownList CusLabelKind;
        protected global::System.Web.UI.WebControls.TextBox CusLabelDes;
        protected global::System.Web.UI.WebControls.TextBox CusLabelContent;
        protected global::System.Web.UI.WebControls.Button modiBtn;
        protected global::System.Web.UI.WebControls.Button viewBtn;
    }
}
