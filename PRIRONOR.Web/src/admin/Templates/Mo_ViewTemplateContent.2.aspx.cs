/*
 * Two admin preview pages turn template text into output with GetStringData.GetResultStr, on first
 * load only. Mo_ViewTemplateContent renders the ProgrammeContent request value directly.
 * Mo_ViewCusLabel first loads a stored custom label by LabelID and renders its CusLabel_Content.
 * Both keep the output in msg and leave it empty if anything throws.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace PRIRONOR.Web.admin.Templates
{
    public class Mo_ViewTemplateContent : PageBase
        {
            public string msg = "";

            protected void Page_Load(object sender, EventArgs e)
            {
                if (!IsPostBack)
                {

                    try
                    {
                        PRIRONOR.TemplateAction.GetStringData GetStr = new PRIRONOR.TemplateAction.GetStringData();
                        msg = GetStr.GetResultStr(Request["ProgrammeContent"]);
                    }
                    catch
                    {


                    }
                }
            }
        }

        public class Mo_ViewCusLabel : PageBase
        {
            public string msg = "";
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

                            // Reads CusLabel_Content from the first row of the first table
                            // returned for LabelID. If no label matches, Rows[0] throws and the
                            // catch swallows it, so msg stays empty while msgName still holds
                            // LabelName.
                            string CusLabel_Contents = PRIRONOR.TemplateAction.CusLabelDo.GetCusLabel(Request["LabelID"]).Tables[0].Rows[0]["CusLabel_Content"].ToString();
                            PRIRONOR.TemplateAction.GetStringData GetStr = new PRIRONOR.TemplateAction.GetStringData();
                            msg = GetStr.GetResultStr(CusLabel_Contents);
                        }
                        catch
                        {


                        }
                    }
                }
            }
        }
    }
