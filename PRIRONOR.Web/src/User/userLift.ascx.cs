/*
 * Sidebar control for the user area. When the "userid" cookie holds a positive id, it loads that
 * user's real name, sex, join date and grade label from MT_User into public fields for the markup.
 * A request with Exit=1 from a signed-in user, or a click on the exit button, clears the login
 * cookies and the BLL cookie state, then redirects to the site root.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.Web.Old_App_Code;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;

namespace PRIRONOR.Web.User
{
    public class userLift : System.Web.UI.UserControl
    {
        protected LinkButton linkbin;
        public string username = string.Empty;
        /// <summary>
        /// This stays as the placeholder text when no user row is found.
        /// </summary>
        public string name = "未填";
        public string sex = string.Empty;
        public string date = string.Empty;
        public string grod = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Util.GetStringToInt32(Util.GetCookie("userid")) > 0)
            {
                username = Util.ClearUnSafeString(Util.GetCookie("username"));
                using (SqlDataReader idr = SqlHelper.ExecuteReader("select top 1 u_ID,u_Name,u_Sex,u_RName,u_AddDate,u_grade from MT_User where u_ID=" + Util.GetStringToInt32(Util.GetCookie("userid"))))
                {
                    while (idr.Read())
                    {
                        // The index follows the select list: 3 is u_RName and 2 is u_Sex.
                        name = idr[3].ToString();
                        sex = idr[2].ToString();
                        // This throws if u_AddDate is null, because an empty string cannot be
                        // converted to DateTime.
                        date = Convert.ToDateTime(idr["u_AddDate"].ToString()).ToString("yyyy-MM-dd");
                        grod = weballname.getlever(idr["u_grade"].ToString());
                    }
                }
            }
            // This runs after the profile load, so the data is read even on an exit request before
            // Exit redirects away.
            if (Util.GetStringToInt32(Util.GetCookie("userid")) > 0 && Util.GetStringToInt32(Request["Exit"]) == 1)
            {
                Exit();
            }
        }
        public void Exit()
        {
            Util.ClearCookie("userid");
            Util.ClearCookie("username");
            PRIRONOR.BLL.Cookie.delCookie(0);
            Response.Redirect("/");
        }
        protected void exitbtn_Click(object sender, EventArgs e)
        {
            Exit();
        }
    }
}
