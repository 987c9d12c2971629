/*
 * Adds one row to MT_standard from the form: ad_name becomes standardname, txtspace standardtyoe
 * and ad_des standardnote. The server requires only the name and txtspace; on success the fields
 * are cleared and a message is shown both in msg and through Common.alert.show.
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
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
namespace PRIRONOR.Web.admin.Pro
{
    public partial class protypes : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        { 
        }

        protected void AdAddBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ad_name.Text) && !string.IsNullOrEmpty(txtspace.Text))
            {
                string _sql = "insert into MT_standard(standardname,standardtyoe,standardnote)values(@standardname,@standardtyoe,@standardnote)";
                // With a declared size, SqlClient cuts longer strings to 20, 200 and 50 characters
                // when they are sent.
                SqlParameter[] _parms = 
                                    { 
                                      new SqlParameter("@standardname",SqlDbType.NVarChar,20),
                                      new SqlParameter("@standardtyoe",SqlDbType.NVarChar,200),
                                      new SqlParameter("@standardnote",SqlDbType.NVarChar,50)
                                    };
                _parms[0].Value = WebUtility.replaceStr(ad_name.Text); 

                // Trailing commas are removed, so 'a,b,' is stored as 'a,b'.
                _parms[1].Value = WebUtility.replaceStr(txtspace.Text).TrimEnd(',');
                _parms[2].Value = WebUtility.replaceStr(ad_des.Text);
                int pr = SqlHelper.ExecuteNonQuery(CommandType.Text, _sql, _parms);
                // ExecuteNonQuery returns 1 for a single inserted row, so any count from 0 up is
                // shown as success.
                if (pr > -1)
                {
                    msg.Text = "添加规格成功！";
                    Common.alert.show("添加规格成功！");
                    ad_name.Text = string.Empty;
                    ad_des.Text = string.Empty;
                    txtspace.Text = string.Empty;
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
