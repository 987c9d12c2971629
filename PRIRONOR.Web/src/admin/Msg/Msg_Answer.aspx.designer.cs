namespace PRIRONOR.Web.admin.Msg
{
    public partial class Msg_Answer
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msgTitle;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea content;
        protected global::System.Web.UI.WebControls.HiddenField flag;
        protected global::System.Web.UI.WebControls.HiddenField id;
        protected global::System.Web.UI.WebControls.Button backBtn;
    }
}
