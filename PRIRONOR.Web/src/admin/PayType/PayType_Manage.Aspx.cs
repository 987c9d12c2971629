/*
 * Admin page that lists the online payment settings in GridView1 on the first request only. Any
 * query error is swallowed, which leaves the grid empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.BLL;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.PayType
{
    public partial class PayType_Manage : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            try
            {
                // The CASE turns pay_IsOpen '1' and '0' into display labels; any other value
                // yields NULL in that column.
                string strsql = "select pay_ID,pay_Name,pay_JieKou,pay_ZhangHao,pay_PrentID,pay_Email,pay_ZhiChiHB,CASE pay_IsOpen WHEN '1' THEN '启用' WHEN '0' THEN '未启用' END  pay_IsOpen from MT_PayOnLine";
                GridView1.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strsql, null);
                GridView1.DataBind();
            }
            catch { }
        }

    }
}
