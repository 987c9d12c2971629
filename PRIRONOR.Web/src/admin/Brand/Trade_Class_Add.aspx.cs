/*
 * Adds one trade category, using the name typed in tradeName, through Trade_Class.Class_Add and
 * then goes to Trade_Info.aspx. An empty name does nothing, and a failed add is reported with a
 * message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.BLL;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.Brand
{
    public class Trade_Class_Add : PageBase
    {
        protected HtmlForm form1;
        protected TextBox tradeName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected Button addBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                
            }
        }

        protected void addBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Trade_Class tClass = new Trade_Class();
                // The name is not trimmed, so a name made only of spaces passes this test and is
                // stored.
                if (!string.IsNullOrEmpty(tradeName.Text))
                {
                    tClass.Class_Add(tradeName.Text);
                    alert.GoHref("Trade_Info.aspx");
                }
            }
            catch { alert.show("添加失败！"); }
        }
    }
}
