namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_Add
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList kind;
        protected global::System.Web.UI.WebControls.DropDownList brandnameList;
        protected global::System.Web.UI.WebControls.TextBox type;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox type1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Requi1;
        protected global::System.Web.UI.WebControls.TextBox sum;
        protected global::System.Web.UI.WebControls.TextBox vipprice;
        protected global::System.Web.UI.WebControls.TextBox price;
        protected global::System.Web.UI.WebControls.TextBox txtscore;
        protected global::System.Web.UI.WebControls.DropDownList dbStock;
        protected global::System.Web.UI.WebControls.TextBox txtLiit;
        protected global::System.Web.UI.WebControls.CheckBox checkhot;
        protected global::System.Web.UI.WebControls.CheckBox checkRecomm;
        protected global::System.Web.UI.WebControls.CheckBox checkstatus;
        protected global::System.Web.UI.WebControls.DropDownList types;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea FCKeditor1;
        protected global::System.Web.UI.WebControls.TextBox txtbao;
        protected global::System.Web.UI.WebControls.TextBox FCKeditor2;
        protected global::System.Web.UI.WebControls.TextBox txtshou;
        protected global::System.Web.UI.WebControls.HiddenField hidpic;
        protected global::System.Web.UI.WebControls.Button addBtn;
        protected global::System.Web.UI.WebControls.Label msg;
        protected global::System.Web.UI.WebControls.HiddenField hidsname;
        protected global::System.Web.UI.WebControls.HiddenField hidstyoe;
    }
}
