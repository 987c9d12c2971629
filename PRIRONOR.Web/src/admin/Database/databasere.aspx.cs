/*
 * Page whose load handler is empty, so it adds nothing to what PageBase provides.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.Database
{
    public partial class databasere : PageBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {

        }


    }
}
