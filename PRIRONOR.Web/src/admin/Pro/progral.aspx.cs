/*
 * Records shipment of an MT_Integral entry. getDBlist fills DBphy with every MT_phydion row, using
 * the name as text and the id as value. For a positive "oid" it also shows that entry's Rname,
 * photo and tests in labels. modiBtn_Click takes the number typed in vipprice and rejects it if
 * any MT_Integral row already has it as back. Otherwise it sets type=1, back and phy on the oid
 * row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Pro
{
    public partial class progral : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is built only on the first request, so a postback keeps the user's DBphy
            // selection.
            if (!IsPostBack)
            { 
                getDBlist();
            }
        }

        public void getDBlist()
        {
            DataTable dtble = SqlHelper.ExecuteDataTable("select id,phyname from MT_phydion");
            // Clearing first keeps repeated calls from adding the same entries twice.
            DBphy.Items.Clear();
            for (int i = 0; i < dtble.Rows.Count; i++)
            {
                DBphy.Items.Add(new ListItem(dtble.Rows[i][1].ToString(), dtble.Rows[i][0].ToString()));
            }
            if (Util.GetStringToInt32(Request["oid"]) > 0)
            {
                using (SqlDataReader _SqlReader = SqlHelper.ExecuteReader("select photo,tests,Rname from MT_Integral where id=" + Util.GetStringToInt32(Request["oid"])))
                {
                    while (_SqlReader.Read())
                    {
                        lebname.Text = _SqlReader[2].ToString();
                        // The photo column goes into lebphon and the tests column into lebstes.
                        lebphon.Text = _SqlReader[0].ToString();
                        lebstes.Text= _SqlReader[1].ToString();
                    }
                }
            }
        }

        protected void modiBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(vipprice.Text))
            {
                string money = "";
                // If Util.ClearUnSafeString throws, money stays "" and processing continues with
                // the empty value.
                try
                {
                    money = Util.ClearUnSafeString(vipprice.Text);
                }
                catch{}
                // With no positive oid, nothing is saved and no message is shown.
                if (Util.GetStringToInt32(Request["oid"]) > 0)
                {
                    SqlParameter[] countParam = { new SqlParameter("@back", SqlDbType.NVarChar, 50) };
                    countParam[0].Value = money;
                    // The duplicate check covers every row, including this one, so submitting the
                    // same number again for the same entry reports a duplicate.
                    int js = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select count(id) from MT_Integral where back=@back", countParam));
                    if (js == 0)
                    {
                        SqlParameter[] param ={
                                         new SqlParameter("@back",SqlDbType.NVarChar,50),
                                         new SqlParameter("@phy",SqlDbType.Int)
                                        };
                        param[0].Value = money;
                        // The selected value is an MT_phydion id taken from the drop-down built in
                        // getDBlist.
                        param[1].Value = Util.ClearUnSafeString(DBphy.SelectedValue);

                        int sum = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Integral set type=1,back=@back,phy=@phy where id=" + Util.GetStringToInt32(Request["oid"]), param);
                        // Success requires the update to match a row, so an oid with no record
                        // reports failure.
                        if (sum > 0)
                        {
                            msg.Text = "温馨提示：发货成功！";
                        }
                        else
                        {
                            msg.Text = "温馨提示：抱歉！发货失败！";
                        }
                    }
                    else
                    {
                        msg.Text = "温馨提示：发货失败，发货单号重复！";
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
