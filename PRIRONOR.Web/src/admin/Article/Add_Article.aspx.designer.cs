namespace PRIRONOR.Web.admin.Article
{
    public partial class Add_Article
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList channelId_droplist;

        protected global::System.Web.UI.WebControls.DropDownList classId_droplist;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden classId_droplistVal;

        protected global::System.Web.UI.WebControls.TextBox title_text;

        protected global::System.Web.UI.WebControls.TextBox subtitle_text;

        protected global::System.Web.UI.WebControls.TextBox author_text;

        protected global::System.Web.UI.WebControls.TextBox inputerl_text;

        protected global::System.Web.UI.WebControls.TextBox artFrom_text;

        protected global::System.Web.UI.WebControls.TextBox artUrl_text;

        protected global::System.Web.UI.WebControls.TextBox artDes_text;

        protected global::System.Web.UI.WebControls.TextBox artKeyword_text;

        protected global::System.Web.UI.WebControls.TextBox hits_text;

        protected global::System.Web.UI.WebControls.TextBox createDate_text;

        protected global::System.Web.UI.WebControls.TextBox modiDate_text;

        protected global::System.Web.UI.WebControls.CheckBox isTop_cbox;

        protected global::System.Web.UI.WebControls.CheckBox isTj_cbox;

        protected global::System.Web.UI.WebControls.CheckBox stateNow_lable;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea FCKeditor1;

        protected global::System.Web.UI.WebControls.Label cus1msg;

        protected global::System.Web.UI.WebControls.TextBox cus1;

        protected global::System.Web.UI.WebControls.Label cus2msg;

        protected global::System.Web.UI.WebControls.TextBox cus2;

        protected global::System.Web.UI.WebControls.Label cus3msg;

        protected global::System.Web.UI.WebControls.TextBox cus3;

        protected global::System.Web.UI.WebControls.Label msg;

        protected global::System.Web.UI.WebControls.Button addArtBtn;
    }
}
