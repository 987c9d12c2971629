/*
 * Inserts one specification row into MT_standard from a name box, a values box and a note box;
 * page load does no work.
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
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Pro
{
    public partial class addspec : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void AdAddBtn_Click(object sender, EventArgs e)
        {
            // Name and values are required, while the note may be empty; if either required box is
            // blank, nothing is saved.
            if (!string.IsNullOrEmpty(ad_name.Text) && !string.IsNullOrEmpty(txtspace.Text))
            {
                string str = "insert into MT_standard(standardname,standardtyoe,standardnote)values(@standardname,@standardtyoe,@standardnote)";
                SqlParameter[] param = { 
                                           new SqlParameter("@standardname",SqlDbType.NVarChar,20),
                                           new SqlParameter("@standardtyoe",SqlDbType.NVarChar,200),
                                           new SqlParameter("@standardnote", SqlDbType.NVarChar,50)
                                       };
                param[0].Value = WebUtility.replaceStr(ad_name.Text);
                // A trailing comma on the values is trimmed, so "S,M,L," is stored as "S,M,L".
                param[1].Value = WebUtility.replaceStr(txtspace.Text).TrimEnd(',');//规格
                param[2].Value = WebUtility.replaceStr(ad_des.Text);
                int sum = SqlHelper.ExecuteNonQuery(CommandType.Text, str, param);
                // Any count of zero or more is treated as success. The boxes are then cleared so
                // another specification can be entered.
                if (sum > -1)
                {
                    msg.Text = "添加规格成功！";
                    ad_name.Text=string.Empty;
                    ad_des.Text=string.Empty;
                    txtspace.Text=string.Empty;
                }
                else
                {
                    msg.Text = "抱歉！添加规格失败！";
                }
            }
            else
            {
                msg.Text = "抱歉！添加规格失败，必须值未填写！";
            }
        }
    }
}
