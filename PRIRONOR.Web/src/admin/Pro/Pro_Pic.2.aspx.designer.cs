namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_Pic
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.CheckBox isPic;
        protected global::System.Web.UI.WebControls.TextBox picPath;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.HiddenField oldVals;
        protected global::System.Web.UI.WebControls.HiddenField oldValsHcToHc;
        protected global::System.Web.UI.WebControls.Button hcmodiBtn;
    }
}
