/*
 * Inserts one row into MT_TradeClass_Sec with the name typed in tradeName and reports the outcome
 * in msg. Only Class_Name is written by this insert. A success clears the box so the next name can
 * be entered.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.BLL;
using PRIRONOR.Model;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;


namespace PRIRONOR.Web.admin.Brand
{
    public class Trade_Class_Sec : PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected Label parent_Label;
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
            // IsValid reflects RequiredFieldValidator1, so an empty name is rejected before any
            // insert is tried.
            if (this.Page.IsValid)
            {
                try
                {
                    // The text passes through replaceTextareaStr and is then sent as a parameter,
                    // not joined into the SQL.
                    int count = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "insert into MT_TradeClass_Sec(Class_Name)values(@Class_Name)", new SqlParameter[] { new SqlParameter("@Class_Name", WebUtility.replaceTextareaStr(tradeName.Text)) });
                    // ExecuteNonQuery returns the affected row count, which is 1 after a
                    // successful insert; the test count > -1 also accepts 0.
                    if (count > -1)
                    {
                        msg.Text = "添加打印机品牌成功！";
                        tradeName.Text = "";
                    }                       
                    else
                        msg.Text = "添加打印机品牌失败！";
                }
                catch {
                    
                    msg.Text = "添加打印机品牌失败！";
                }
            }
        }
    }
}
