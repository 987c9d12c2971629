namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox keyword;
        protected global::System.Web.UI.WebControls.TextBox brandtext;
        protected global::System.Web.UI.WebControls.DropDownList kindid;
        protected global::System.Web.UI.WebControls.Button searchBtn;
        protected global::System.Web.UI.WebControls.Repeater prolist;
    }
}
