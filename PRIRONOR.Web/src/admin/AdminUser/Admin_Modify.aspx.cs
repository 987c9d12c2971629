/*
 * Edits an existing administrator chosen by the adminid request value. Page_Load requires that
 * value, redirecting to the add-admin page when it is missing, and on first load fills the login
 * name, real name and sex controls from AdminManager. adminAdd_Click rejects a name that is empty
 * after cleaning or is already used by another administrator. It then saves the name, real name,
 * sex and an MD5 hash of the typed password through AdminManager.Update.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.Common;
using PRIRONOR.BLL;

using PRIRONOR.Model;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.AdminUser
{
    public partial class Admin_Modify : PageBase
    {
        protected string ReturnValue;
        public int user_id;
        public string adminName = string.Empty;
        public string url = string.Empty;
        protected global::System.Web.UI.WebControls.TextBox adminn;
        protected global::System.Web.UI.WebControls.TextBox adminRealName;
        protected global::System.Web.UI.WebControls.RadioButtonList adminSex;
        protected global::System.Web.UI.WebControls.TextBox adminPassword;
        protected global::System.Web.UI.WebControls.Label msg;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            #region 获取并处理传递参数

            // A missing or empty adminid stops the page with an alert; a present value is
            // converted with Convert.ToInt32.
            if (!string.IsNullOrEmpty(Request["adminid"]))
            {
                user_id = Convert.ToInt32(Request["adminid"]);
            }
            else
            {
                alert.showAndGo("参数传递错误!", "../AdminUser/Admin_Add.aspx");
                return;
            }
            // The referrer is kept as text, or as an empty string when the request carries none.
            url = Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : string.Empty;
            #endregion
            if (!IsPostBack)
            {
                //修改管理员时绑定表单数据

                if (user_id.ToString() != "")
                {
                    AdminManager am = new AdminManager();
                    MT_admin amodel = am.GetAdministratorById(user_id);
                    adminn.Text = amodel.username;
                    adminRealName.Text = amodel.realName;
                    // Sex is selected by its string value, so the radio list needs an item whose
                    // value matches the stored number.
                    adminSex.SelectedValue = amodel.Sex.ToString();
                
                }
              
            }
            
        }
        /// <summary>
        /// 修改管理员信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void adminAdd_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // replaceStr runs before the emptiness test, so a name that cleans down to nothing
                // is refused with the sensitive-characters message.
                if (!string.IsNullOrEmpty(WebUtility.replaceStr(adminn.Text)))
                {


                    int count;
                    // Counts other administrators (ID different from adminid) with the same
                    // cleaned name, with single quotes doubled. The record being edited never
                    // counts as its own duplicate, and count() returns an int, which the cast
                    // relies on.
                    count = (int)PRIRONOR.DBUtility.SqlHelper.ExecuteScalar("select count(ID) from MT_admin where ID<>" + Util.GetStringToInt32(Request["adminid"]) + " and username='" + WebUtility.replaceStr(adminn.Text).Replace("'", "''") + "'");
                    if (count == 0)
                    {
                        #region 绑定数据
                        MT_admin modelAd = new MT_admin();
                        modelAd.username = WebUtility.replaceStr(adminn.Text);
                        modelAd.realName = adminRealName.Text;
                        modelAd.Sex = Util.GetStringToInt32(adminSex.SelectedValue);
                        // The cleaned password text is stored as the MD5 hex digest from
                        // FormsAuthentication.
                        modelAd.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(WebUtility.replaceStr(adminPassword.Text), "MD5");
                        #endregion
                        #region 修改
                        AdminManager adm = new AdminManager();
                        //修改管理员
                        int i = adm.Update(user_id, modelAd);
                        // Only -1 counts as failure, and no message is shown in that case.
                        if (i != -1)
                        {
                            alert.showAndGo("修改成功", "../AdminUser/Admin_Add.aspx");
                        }
                        #endregion
                    }
                    else
                    {
                        msg.Text = "<font color='red'>管理员登录名重复！</font>";
                    }


                }
                else
                {
                    msg.Text = "<font color='red'>管理员登录名中请不要包含危险敏感字符！</font>";
                }
            }
        }
    }
}
