/*
 * Fills two repeaters from MT_Pro on the first request: sedai gets rows with pro_kind 26 and
 * sedaixin gets rows with pro_kind 41, both limited to flag=1. On every request, including
 * postbacks, the kindname query value is HTML-encoded into the getkey label after a "--" prefix.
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

namespace PRIRONOR.Web.Product
{
    public partial class ColorPro : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            getkey.Text = "--"+Server.HtmlEncode(Request["kindname"]);
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            try
            {
                sedai.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select pro_id,pro_type,pro_brandName from MT_Pro where pro_kind=26 and  flag=1");
                sedai.DataBind();
            }
            catch { }
             // Each repeater has its own try block, so if the first query fails the first repeater
             // stays unbound but the second one still loads.
             try
            {
                sedaixin.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select pro_id,pro_type,pro_brandName from MT_Pro where pro_kind=41 and  flag=1");
                sedaixin.DataBind();
            }
            catch { }
          

        }



    }
}
