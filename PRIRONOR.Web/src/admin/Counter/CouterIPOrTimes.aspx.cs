/*
 * Shows two visitor totals taken from MT_Counter: the number of rows, labelled as distinct IPs,
 * and the sum of the counts column, labelled as total visits. Each query has its own try, so if
 * one fails its label stays as it was while the other is still filled.
 */
using PRIRONOR.DBUtility;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace PRIRONOR.Web.admin.Counter
{
    public class CouterIPOrTimes : PageBase
    {
        protected HtmlForm form1;
        protected Label ipsum;
        protected Label visitedsum;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                BindData();
            }
        }
        public void BindData()
        {
            try
            {
                // count(*) comes back as an int, so it is unboxed to int and then widened to long.
                long vs = (int)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select count(*) from MT_Counter", null);
                ipsum.Text = "一共有<font color='red'>" + vs.ToString() + "</font>个访问IP";
            }
            catch { }
            try
            {
                // The unbox to long needs the sum to arrive as bigint; an empty table yields
                // DBNull, and the catch then keeps the label unchanged.
                long vs1 = (long)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select sum(counts) as counter from MT_Counter", null);
                visitedsum.Text = "一共有<font color='red'>" + vs1.ToString() + "</font>次访问";
            }
            catch { }
        }
    }
}
