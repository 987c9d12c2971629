/*
 * Lists template schemes and applies actions passed in the query string. On the first request,
 * TPID with delaction=del deletes that template, and TPID with action switches its status. The
 * list is then bound and the default template id is stored in nowTp. copyBTN_OnClick copies the
 * template named by the clicked link's CommandArgument and rebinds.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_Manage : PageBase
    {
        /// <summary>
        /// Set from GetNowTP only on the first request, so it stays "0" on postbacks.
        /// </summary>
        public string nowTp = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["TPID"]))
                {
                    // Delete and status change are separate checks, so both can run on one
                    // request, with the delete first.
                    if (Request["delaction"] == "del")
                    {
                        try
                        {
                            // A non-numeric TPID makes Convert.ToInt32 throw, and the catch skips
                            // the action.
                            int _ID = Convert.ToInt32(Request.QueryString["TPID"]);
                            DelAction(_ID);
                        }
                        catch{ }
                    }
                }

                if (!string.IsNullOrEmpty(Request.QueryString["action"]) && !string.IsNullOrEmpty(Request.QueryString["TPID"]))
                {
                    try
                    {
                        int _ID = Convert.ToInt32(Request.QueryString["TPID"]);
                        OpenOrCloseAction(Request.QueryString["action"], _ID);
                    }
                    catch{}
                }
                // Binding comes after the actions so the list already reflects them.
                BindData();
                nowTp = GetNowTP().ToString();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            Templates_List.DataSource = TemplateDo.GetTemplateList();
            Templates_List.DataBind();
        }

        /// <summary>
        /// 开启或关闭行为
        /// </summary>
        /// <param name="_action"></param>
        public void OpenOrCloseAction(string _action,int _id)
        {
            // Only the exact value "off" sets status 0; any other action value sets 1.
            if (_action == "off")
            {
                TemplateDo.UpdateTemplateStatus(0, _id);
            }
            else
            {
                TemplateDo.UpdateTemplateStatus(1, _id);
            }
        }

        /// <summary>
        /// 获取当前值
        /// </summary>
        /// <returns></returns>
        public int GetNowTP()
        {
            // top 1 picks a single row if several templates are marked default.
            string strsql = "select top 1 TP_ID from  MT_TemplateProgramme where TP_IsDefault=1";
            try{
                // With no default row the scalar is null and the int cast throws, so the catch
                // returns 0.
                return (int)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strsql);
            }catch{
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
                // The template id travels in the clicked LinkButton's CommandArgument.
                string _strID = ((LinkButton)sender).CommandArgument;
                TemplateDo.CopyTemplate(Util.GetStringToInt32(_strID));
                // Rebinding shows the new copy; any error in the copy or bind is swallowed.
                BindData();
            }
            catch{ }
        }
    }
}
