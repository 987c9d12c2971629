namespace PRIRONOR.Web.admin.InforChannel
{
	public partial class ChannelAnd
	{
		protected global::System.Web.UI.WebControls.TextBox txtName;

		protected global::System.Web.UI.WebControls.TextBox txtFolder;

		protected global::System.Web.UI.WebControls.TextBox bz;

		protected global::System.Web.UI.WebControls.RadioButtonList rblType;

		protected global::System.Web.UI.WebControls.Button submit;
	}
}
