/*
 * Lists the online payment methods in MT_PayOnLine and lets an admin switch one on or off through
 * the query string. On the first request, if both payid and actionFlag are present, the method's
 * pay_IsOpen is set to the flag and the browser is sent back to the referring page, or to
 * PayType.aspx when there is none. Otherwise, or after a failed update, the grid is bound with all
 * payment methods.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using PRIRONOR.BLL;
using PRIRONOR.Model;
using Util = PRIRONOR.TemplateAction.Util;

namespace PRIRONOR.Web.admin.PayType
{
    public class PayType_Manage : PageBase
    {
        protected HtmlForm form1;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // Both parameters are required; with either one missing the page only lists the
                // methods.
                if (!string.IsNullOrEmpty(Request["payid"]) && !string.IsNullOrEmpty(Request["actionFlag"]))
                {
                    try
                    {
                        int uid = PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["payid"]);
                        User_Flag(Request["payid"], Request["actionFlag"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "PayType.aspx");
                    }
                    catch
                    {
                        // Any error during the update or redirect shows a failure alert, and the
                        // grid is still bound below.
                        alert.showOnly("操作失败");
                    }
                }
                BindData();
            }
        }

        #region Method
        public void User_Flag(string _id, string _flag)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                // Both values are converted with GetStringToInt32 before they are put into the
                // update statement.
                SqlHelper.ExecuteNonQuery("update MT_PayOnLine set pay_IsOpen=" + Util.GetStringToInt32(_flag) + "  where pay_ID=" + Util.GetStringToInt32(_id));
            }
        }
        public void BindData()
        {
            try
            {
                string strSql = "select pay_ID,pay_Name,pay_JieKou,pay_ZhangHao,pay_PrentID,pay_Email,pay_ZhiChiHB, pay_IsOpen from MT_PayOnLine ";
                GridView1.DataSource = SqlHelper.ExecuteDataSet(strSql);
                GridView1.DataBind();
            }
            catch
            { }
        }
        #endregion  成员方法
    }
}
