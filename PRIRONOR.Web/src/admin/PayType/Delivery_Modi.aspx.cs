/*
 * Admin form that edits the MT_Delivery row chosen by the id query value. The first request loads
 * that row into the fields, and on save the same id drives a parameterised update of name,
 * description and flag. A failed load sets a ViewState marker, and a later save is refused so the
 * row is not replaced with whatever the fields hold.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.PayType
{
    public partial class Delivery_Modi : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Without an id nothing is loaded and the fields stay empty.
                if (!string.IsNullOrEmpty(Request["id"]))
                {
                    BindData(Request["id"]);
                }
            }
        }
        public void BindData(string id)
        {
            try
            {
                // int.Parse throws on a non-numeric id, and the catch treats that as a load
                // failure.
                SqlDataReader Rea = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_Delivery where id=" + int.Parse(id));
                while (Rea.Read())
                {
                    dname.Text = Rea["dname"].ToString();
                    ddes.Text = Rea["ddes"].ToString();
                    // The box is checked only when flag reads exactly "1". Any other value,
                    // including a NULL that reads as an empty string, leaves it unchecked.
                    if (Rea["flag"].ToString() == "1")
                    {
                        flag.Checked = true;
                    }
                    else
                    {
                        flag.Checked = false;
                    }


                }
                Rea.Close();
            }
            catch
            {
                // ViewState survives postbacks, which is how Button1_Click knows that the load
                // failed.
                ViewState["LoadFailed"] = true;
                msg.Text = "读取失败！";
            }
        }



        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid && ViewState["LoadFailed"] == null)
            {
                try
                {
                    // The id is read again from the query string; a missing or non-numeric id
                    // makes int.Parse throw, and the catch reports failure.
                    string sqlstr = "update   MT_Delivery set dname=@dname,ddes=@ddes,flag=@flag where id=" + int.Parse(Request["id"]);
                    SqlParameter[] parm =   { 
                                             new SqlParameter("@dname",SqlDbType.NVarChar,20),
                                             new SqlParameter("@ddes",SqlDbType.NText,300),
                                             new SqlParameter("@flag",SqlDbType.TinyInt)
                                      };
                    parm[0].Value = dname.Text;
                    parm[1].Value = ddes.Text;
                    parm[2].Value = flag.Checked ? 1 : 0;
                    int resCount = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sqlstr, parm);
                    // Success needs at least one updated row, so an id that matches no row reports
                    // failure.
                    if (resCount > 0)
                    {
                        msg.Text = "修改成功！";
                    }
                    else
                    {
                        msg.Text = "修改失败！";
                    }
                }
                catch
                {
                    msg.Text = "修改失败！";
                }
            }
        }
    }
}
