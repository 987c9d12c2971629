/*
 * Admin page that lists template schemes through TemplateDo and, on the first request, acts on
 * query-string commands. It deletes a scheme when delaction is "del" and switches a scheme's
 * status through action. Afterwards the list is rebound and nowTp is set to the id of the default
 * scheme, or 0 when there is none or the query fails. Copying a scheme happens on a postback from
 * a row's link button.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;

namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_Manage : PageBase
    {
        /// <summary>
        /// Holds the default TP_ID as text; it stays "0" until Page_Load sets it.
        /// </summary>
        public string nowTp = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                //删除处理
                if (!string.IsNullOrEmpty(Request.QueryString["TPID"]) && Request["delaction"] == "del")
                {
                    // A non-numeric TPID throws inside Convert and is swallowed, so nothing is
                    // deleted.
                    try
                    {
                        int _id = Convert.ToInt32(Request.QueryString["TPID"]);
                        DelAction(_id);
                    }
                    catch
                    {
                    }
                }

                #region 打开或关闭模板方案处理已经顺序调整处理
                // One request can carry both delaction and action, in which case the delete runs
                // first.
                if (!string.IsNullOrEmpty(Request.QueryString["action"]) && !string.IsNullOrEmpty(Request.QueryString["TPID"]))
                {
                    try
                    {
                        int _i = Convert.ToInt32(Request.QueryString["TPID"]);
                        OpenOrCloseAction(Request.QueryString["action"], _i);
                    }
                    catch
                    {
                    }
                 }
                #endregion

                BindData();
                nowTp = GetNowTP().ToString();
            }
        }
        public void BindData()
        {
            Templates_List.DataSource = TemplateDo.GetTemplateList();
            Templates_List.DataBind();
        }

        public void OpenOrCloseAction(string _action, int _id)
        {
            // Only "off" sets status 0; any other action value, for example "on", sets status 1.
            if (_action == "off")
            { 
                //关闭
                TemplateDo.UpdateTemplateStatus(0, _id);
            }
            else
            {
                TemplateDo.UpdateTemplateStatus(1, _id);
            }
        }
        public int GetNowTP()
        {
            try
            {
                // Convert.ToInt32 turns a null scalar, meaning no default row, into 0. A DBNull
                // value throws, and the catch also returns 0.
                return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 TP_ID from  MT_TemplateProgramme where TP_IsDefault=1"));
 
            }
            catch
            {
                return 0;
            }

        }

        public void DelAction(int _id)
        {
            TemplateDo.DelTemplate(_id);
        }

        protected void copyBTN_OnClick(object sender, EventArgs e)
        {
            try
            {
                // The clicked row's CommandArgument carries the template id. A non-numeric value
                // throws and is ignored, and the list is not rebound.
                string aa = ((LinkButton)sender).CommandArgument;
                TemplateDo.CopyTemplate(int.Parse(aa));
                BindData();
            }
            catch
            {
            }
        }
    }
}
