namespace PRIRONOR.Web.Channel.news
{
    public partial class SNews
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::PRIRONOR.Web.controls.Left Left1;
        protected global::System.Web.UI.WebControls.Panel searchpanel;
        protected global::System.Web.UI.WebControls.DropDownList newsKind;
        protected global::System.Web.UI.WebControls.TextBox keywords;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.Label getkey;
        protected global::System.Web.UI.WebControls.Label num;
        protected global::System.Web.UI.WebControls.Repeater newslist;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
