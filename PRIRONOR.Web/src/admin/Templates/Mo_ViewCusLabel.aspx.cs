/*
 * Shows one custom label: msgName echoes the LabelName query value, and msg holds that label's
 * CusLabel_Content after GetStringData.GetResultStr processes it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_ViewCusLabel : PageBase
    {
        public string msg="";
        public string msgName = "";
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["LabelID"]))
                {
                    msgName = Request["LabelName"];
        
                    try
                    {
                        // If no row matches or the lookup throws, msg stays empty and no message
                        // is shown.
                        string _id = CusLabelDo.GetCusLabel(Request["LabelID"]).Tables[0].Rows[0]["CusLabel_Content"].ToString();
                        GetStringData GetContent = new GetStringData();
                        msg = GetContent.GetResultStr(_id);
                    }
                    catch
                    {
                    }

                }
            }

        }

    }
}
