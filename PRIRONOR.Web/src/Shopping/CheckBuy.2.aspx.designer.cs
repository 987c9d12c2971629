namespace PRIRONOR.Web.Shopping
{
    public partial class CheckBuy
    {
        protected global::PRIRONOR.Web.controls.allHead allHead1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label buyInfo;
        protected global::System.Web.UI.WebControls.Panel userInfoPanel;
        protected global::System.Web.UI.WebControls.HiddenField hidcar;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.TextBox lname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkusername;
        protected global::System.Web.UI.WebControls.TextBox rname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.TextBox tel;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox tel2;
        protected global::System.Web.UI.WebControls.TextBox addr;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.TextBox post;
        protected global::System.Web.UI.WebControls.TextBox email;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.Button btnst;
        protected global::System.Web.UI.WebControls.TextBox telldes;
        protected global::System.Web.UI.WebControls.Button modiBtn;
        protected global::System.Web.UI.WebControls.Panel userBuyInfoPanel;
        protected global::System.Web.UI.WebControls.Label userInfoList;
        protected global::System.Web.UI.WebControls.Label paytype;
        protected global::System.Web.UI.WebControls.Label delivery;
        protected global::System.Web.UI.WebControls.Label lblpaypn;
        protected global::System.Web.UI.WebControls.Button orderGo;
        protected global::PRIRONOR.Web.controls.allBottom allBottom1;
    }
}
