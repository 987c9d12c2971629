/*
 * Lets an administrator account be edited. On the first load the page reads the numeric adminid
 * from the request, fetches that account through AdminManager and fills the login name, real name
 * and sex controls. On submit, adminAdd_Click builds an MT_admin from the controls, with the
 * password MD5-hashed, and passes it to AdminManager.Update for the user_id that Page_Load sets on
 * every request, postbacks included.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.BLL;
using PRIRONOR.Model;
using PRIRONOR.Common;

namespace PRIRONOR.Web
{
    public partial class modifUser : System.Web.UI.UserControl
    {
        protected string ReturnValue;
        public string adminName;
        public int user_id;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request["adminid"]))
            {
                // Convert.ToInt32 throws on a value that is not a whole number, so only numeric
                // ids reach the lookup.
                user_id = Convert.ToInt32(Request["adminid"]);        //需修改的管理员id
            }
            else
            {
                alert.showAndGo("参数传递错误!", "Admin_Modify.aspx");
            }
            // The controls are filled only on the first request, because refilling them on a
            // postback would overwrite what was typed before adminAdd_Click reads it.
            if (!IsPostBack)
            {
                if (user_id.ToString() != "")
                {
                    MT_admin model = new PRIRONOR.BLL.AdminManager().GetAdministratorById(user_id);
                    adminn.Text = model.username;
                    adminRealName.Text = model.realName;
                    adminSex.SelectedValue = model.Sex.ToString();                    
                }
            }           
        }

        protected void adminAdd_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                if (!string.IsNullOrEmpty(WebUtility.replaceStr(adminn.Text)))
                {
                    PRIRONOR.Model.MT_admin model = new PRIRONOR.Model.MT_admin();
                    model.username = WebUtility.replaceStr(adminn.Text);
                    model.realName = adminRealName.Text;
                    model.Sex = int.Parse(adminSex.SelectedValue);
                    // The adminPassword text is hashed after replaceStr as it stands, so an empty
                    // box still yields a hash, that of an empty string.
                    model.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(WebUtility.replaceStr(adminPassword.Text), "MD5");
                    int id;
                    // An Update result of -1 maps id to 0 and any other result maps it to 1; the
                    // success message appears only for a nonzero id.
                    if (new PRIRONOR.BLL.AdminManager().Update(user_id, model) == -1)
                    {
                        id = 0;
                    }
                    else
                    {
                        id = 1;
                    }
                    if (id != 0)
                    {
                        alert.showAndGo("修改成功", "Admin_Add.aspx");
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
