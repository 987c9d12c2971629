namespace PRIRONOR.Web.admin.Pro
{
    public partial class Proaddpic
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel addpicpanel;
        protected global::System.Web.UI.WebControls.FileUpload slupfile;
        protected global::System.Web.UI.WebControls.HiddenField slpicpath;
        protected global::System.Web.UI.WebControls.Button slupbtn;
        protected global::System.Web.UI.WebControls.Label slpic;
        protected global::System.Web.UI.WebControls.Label morepicmsg;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.Button btnnext;
    }
}
