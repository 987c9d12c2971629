namespace PRIRONOR.Web.admin.Msg
{

    public partial class Msg_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater msglist;
    }
}
