namespace PRIRONOR.Web.admin.Counter
{

    public partial class Counters
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater counterist;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden valuelist;
        protected global::System.Web.UI.WebControls.Button delBtn;
    }
}
