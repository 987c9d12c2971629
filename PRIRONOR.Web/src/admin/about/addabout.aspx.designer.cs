namespace PRIRONOR.Web.admin.about
{
    public partial class addabout
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList DBlist;

        protected global::System.Web.UI.WebControls.TextBox title;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator validatecname;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea content;

        protected global::System.Web.UI.WebControls.Label msg;

        protected global::System.Web.UI.WebControls.Button actionbtn;
    }
}
