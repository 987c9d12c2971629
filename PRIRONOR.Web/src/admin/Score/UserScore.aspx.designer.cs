namespace PRIRONOR.Web.admin.Score
{
    public partial class UserScore
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea FCKeditor1;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
