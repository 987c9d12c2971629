namespace PRIRONOR.Web.admin.Counter
{
    public partial class statiproband
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList brandnameList;
        protected global::System.Web.UI.WebControls.TextBox createDate;
        protected global::System.Web.UI.WebControls.TextBox createDate_text;
        protected global::System.Web.UI.WebControls.Button addArtBtn;
        protected global::System.Web.UI.WebControls.Repeater articles;
    }
}
