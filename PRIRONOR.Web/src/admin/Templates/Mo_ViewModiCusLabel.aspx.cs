/*
 * Previews a custom label. On first load it passes the CusLabelContent request value to
 * GetStringData.GetResultStr and stores the result in the public msg field; if that call throws,
 * msg stays empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Templates
{
    public class Mo_ViewModiCusLabel : PageBase
    {
        /// <summary>
        /// Stays "" on postbacks, since it is filled only on the first load.
        /// </summary>
        public string msg = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                try
                {
                    GetStringData getData = new GetStringData();
                    msg = getData.GetResultStr(Request["CusLabelContent"]);
                }
                catch { }
            }
        }
    }
}
