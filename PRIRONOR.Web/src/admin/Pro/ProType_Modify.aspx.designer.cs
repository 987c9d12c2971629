namespace PRIRONOR.Web.admin.Pro
{
    public partial class ProType_Modify
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText required;
        protected global::System.Web.UI.HtmlControls.HtmlInputText requireds;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hiddes;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidcbox;
        protected global::System.Web.UI.WebControls.Repeater respace;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden valuelist;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hiddeles;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden valuscobx;
        protected global::System.Web.UI.WebControls.Button btncun;
    }
}
