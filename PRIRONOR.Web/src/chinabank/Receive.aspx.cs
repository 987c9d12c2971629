/*
 * Declares protected string fields that the page markup can read; Page_Load sets none of them.
 */
using System;
using PRIRONOR.Common;

namespace PRIRONOR.Web.chinabank
{
    public partial class Receive : System.Web.UI.Page
    {
        protected string v_oid, v_pstatus, v_pstring, v_pmode, v_md5info, v_amount, v_moneytype, remark1, remark2, v_md5str, status_msg;

        private void Page_Load(object sender, System.EventArgs e)
        {

        }
    }
}
