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
                        DalvoDor.TemplateAction.GetStringData GetStr = new DalvoDor.TemplateAction.GetStringData();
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

                            string CusLabel_Contents = DalvoDor.TemplateAction.CusLabelDo.GetCusLabel(Request["LabelID"]).Tables[0].Rows[0]["CusLabel_Content"].ToString();
                            DalvoDor.TemplateAction.GetStringData GetStr = new DalvoDor.TemplateAction.GetStringData();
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
