namespace PRIRONOR.Web.Channel.news
{
    public partial class news
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::PRIRONOR.Web.controls.Left Left1;
        protected global::System.Web.UI.WebControls.Label getkey;
        protected global::System.Web.UI.WebControls.Label num;
        protected global::System.Web.UI.WebControls.Repeater newslist;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
