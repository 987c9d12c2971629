/*
 * Admin page that, when not posted back, fills the DBconfig drop-down with the rows of MT_Provice,
 * showing ProviceName and using ProviceId as each item's value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
namespace PRIRONOR.Web.admin.ecsarea
{
    public partial class addsarea : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only outside postback keeps the user's selection when the form posts back.
            if (!this.IsPostBack)
            { 
                getDBlist();
                
            }

        }

        protected void adminAdd_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 获得省份列表
        /// </summary>
        public void getDBlist()
        {
            DataTable dt = SqlHelper.ExecuteDataTable("select ProviceId,ProviceName from MT_Provice ");
            // Cleared first so the list holds exactly the rows of the current query.
            DBconfig.Items.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DBconfig.Items.Add(new ListItem(dt.Rows[i][1].ToString(), dt.Rows[i][0].ToString()));

            }
        }
        /// <summary>
        /// true returns the text for allowing several people to log in, false the text for not
        /// allowing it.
        /// </summary>
        public string GetJJ(bool flag)
        {
            if (flag)
            {
                return "允许多人登陆";
            }
            else
            {
                return "不允许多人登陆";
            }
        }
    }
}
