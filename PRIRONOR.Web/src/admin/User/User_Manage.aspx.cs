/*
 * Simpler admin user list. An optional flag query value becomes a u_Flag condition, one 15-row
 * page of MT_User is bound to userlist, and the paging links keep the flag. On first load, uid
 * with action=del deletes that user row, and uid with actionFlag sets its status; each then
 * redirects back.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
namespace PRIRONOR.Web.admin.User
{
    public partial class User_Manage : PageBase
    {
        public string strWhere = "";
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            #region  分页传参处理
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A page value that does not parse as Int32 falls back to page 1.
                    pageIndexNow = System.Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {
                    pageIndexNow = 1;
                }
            }
            else
            {
                pageIndexNow = 1;
            }
            #endregion

            if (!this.Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["flag"]))
                {
                    try
                    {
                        // int.Parse throws on a non-numeric flag, leaving strWhere empty, so the
                        // list is shown unfiltered.
                        strWhere = "  u_Flag=" + int.Parse(Request["flag"]);
                    }
                    catch
                    {
                    }
                }

                // Binds before handling actions; the redirects that follow make the next request
                // show the changed data.
                BindData(strWhere);

                //删除处理
                if (!string.IsNullOrEmpty(Request["uid"])&&Request["action"]=="del")
                {
                    try
                    {
                        // Parsing uid first means a non-numeric id throws into the catch before
                        // anything is deleted.
                        int _id = int.Parse(Request["uid"]);
                        User_Del(Request["uid"]);
                        // Without a referrer, returns to the list with the same flag.
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "User_Manage.aspx?flag=" + Request["flag"]);
                    }
                    catch
                    {
                    }
                }
                //改变状态处理
                if (!string.IsNullOrEmpty(Request["uid"]) && !string.IsNullOrEmpty(Request["actionFlag"]))
                {
                    try
                    {
                        int _id = int.Parse(Request["uid"]);
                        User_Flag(Request["uid"], Request["actionFlag"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch
                    {
                    }
                }
                  
 



            }
        }

        #region 数据绑定
        public void BindData(string Where)
        {
            try
            {
                Pager objPage = new Pager();
                userlist.DataSource = objPage.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_User", "*", "u_ID", 15, pageIndexNow, 1, Where);
                userlist.DataBind();
                // The paging links always carry flag from the request, which is empty when absent;
                // any failure leaves the list and links unset.
                ShowPageText = objPage.PageText("User_Manage.aspx?flag=" + Request["flag"]);
            }
            catch
            {
            }
        }

        #endregion

        #region  用户记录的删除处理
        public void User_Del(string _id)
        {

            if (!string.IsNullOrEmpty(_id))
            {
                // Only the MT_User row is removed. int.Parse throws on a non-numeric id, and the
                // caller's catch swallows it.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_User where u_ID=" + int.Parse(_id));
            }
          

        }
        #endregion

        #region 会员状态的修改，例如从非审核会员改为审核会员
        public void User_Flag(string _id, string _flag)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                // Both values must parse as integers, or int.Parse throws to the caller.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_User set  u_Flag=" + int.Parse(_flag) +"  where u_ID=" +int.Parse(_id));
            }
        }
        #endregion


    }
}
