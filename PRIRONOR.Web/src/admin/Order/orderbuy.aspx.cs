/*
 * Records shipment of one order: the first request shows the name of the MT_phydion row whose id
 * is in fa, and the button stores the entered shipping number and that id on the MT_Cart row given
 * by oid, setting isfa to 1. A number already stored in any MT_Cart row's o_back is refused before
 * the update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
namespace PRIRONOR.Web.admin.Order
{
    public partial class orderbuy : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Util.GetStringToInt32(Request["fa"]) > 0)
                {
                    // The id passes through Util.GetStringToInt32 before it is joined into the
                    // SQL; the label is only set when fa is above 0.
                    DBphy.Text= (string)SqlHelper.ExecuteScalar("select phyname from MT_phydion where id=" + Util.GetStringToInt32(Request["fa"]));
                }
            }
        }

        protected void modiBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(vipprice.Text))
            {
                string str__phyno = "";
                // If the clean-up throws, the number stays an empty string and the checks below
                // run with it.
                try {
                     str__phyno = Util.ClearUnSafeString(vipprice.Text);
                }catch{}
                // With no positive oid nothing is updated and no message is set.
                if (Util.GetStringToInt32(Request["oid"])>0)
                {
                    int cou = 0;
                    SqlParameter backParm = new SqlParameter("@back", SqlDbType.NVarChar, 50);
                    backParm.Value = str__phyno;
                    using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select count(cart_ID) from MT_Cart where o_back=@back", new SqlParameter[] { backParm }))
                    {
                        if (reader.Read())
                        {
                            // count() always returns one row, so cou is the number of cart rows
                            // already using this shipping number.
                            cou = Convert.ToInt32(reader[0]);
                        }
                    }
                    //发货单号不重复
                    if (cou == 0)
                    {
                        SqlParameter[] _parms = 
                                    { 
                                        new SqlParameter("@back",SqlDbType.NVarChar,50),
                                        new SqlParameter("@phy",SqlDbType.Int)
                                     };

                        _parms[0].Value = str__phyno; 
                        _parms[1].Value = Util.GetStringToInt32(Request["fa"]);

                        int pr = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Cart set isfa=1,o_back=@back,o_phy=@phy where cart_ID=" + Util.GetStringToInt32(Request["oid"]), _parms);
                        // pr is the number of updated rows, so 0 means no MT_Cart row has that
                        // cart_ID.
                        if (pr > 0)
                        {
                            alert.showAndGo ("温馨提示：发货成功！", "Order_Manage.aspx?pay=1&action=1");
                        }
                        else
                        {
                            msg.Text = "温馨提示：抱歉！发货失败！";
                        }
                    }
                    else
                    {
                        msg.Text = "温馨提示：抱歉！发货失败，发货单号重复！";
                    }
                }
            }
            else
            {
                msg.Text = "温馨提示：抱歉！请填写发货单号！";
            }
        }
    }
}
