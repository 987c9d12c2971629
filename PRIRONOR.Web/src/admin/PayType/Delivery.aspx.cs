/*
 * Admin form that adds a delivery method to MT_Delivery from a name, a description and an enabled
 * check box, using a parameterised insert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.PayType
{
    public partial class Delivery : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }


        protected void Button1_Click(object sender, EventArgs e)
        {
           // Page.IsValid includes the required-field validator on the name.
           if (Page.IsValid)
           {
               try
               {
                   string sqlstr = "insert into MT_Delivery(dname,ddes,flag)values(@dname,@ddes,@flag)";
                   // The name parameter is sized at 20 characters, and flag is stored as 1 when
                   // checked and 0 otherwise.
                   SqlParameter[] parm =   { 
                                             new SqlParameter("@dname",SqlDbType.NVarChar,20),
                                             new SqlParameter("@ddes",SqlDbType.NText,300),
                                             new SqlParameter("@flag",SqlDbType.TinyInt)
                                      };
                   parm[0].Value = dname.Text;
                   parm[1].Value = ddes.Text;
                   parm[2].Value = flag.Checked ? 1 : 0;
                   int resCount = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sqlstr, parm);
                   // Any non-negative row count counts as success, and the form is then cleared
                   // for the next entry. Exceptions show the failure text instead.
                   if (resCount > -1)
                   {
                       msg.Text = "添加成功！";
                       dname.Text = "";
                       ddes.Text = "";
                       flag.Checked = false;
                   }
                   else
                   {
                       msg.Text = "添加失败！";
                   }
               }
               catch
               {
                   msg.Text = "添加失败！";
               }
             } 
        }
    }
}
