/*
 * Page class that declares protected string fields named v_oid, v_pstatus, v_amount, v_md5str and
 * similar. Page_Load has an empty body, so loading the page runs no code of its own and every
 * field stays null.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.chinabank
{
    public class Receive : System.Web.UI.Page
    {
        protected string v_oid;
        protected string v_pstatus;
        protected string v_pstring;
        protected string v_pmode;
        protected string v_md5info;
        protected string v_amount;
        protected string v_moneytype;
        protected string remark1;
        protected string remark2;
        protected string v_md5str;
        protected string status_msg;
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

    }
}
