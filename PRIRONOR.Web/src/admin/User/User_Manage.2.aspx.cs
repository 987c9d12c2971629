/*
 * Admin user list. Query-string filters (grade, status flag, user name, real name, score, add
 * date) become a SQL WHERE clause, and one 15-row page of MT_User is bound to userlist with paging
 * links that carry the same filters. On first load, query-string actions either delete a user
 * along with their messages, integral, orders and cart rows, or set the user's status flag, and
 * then redirect back. The search button and the status dropdown redirect to this page with new
 * query parameters, so the listing is always rebuilt from the URL on the next GET.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.User
{
    /// <summary>
    /// 用户管理
    /// </summary>
    public partial class User_Manage : PRIRONOR.Web.admin.PageBase
    {
        /// <summary>
        /// Starts with a condition that every row except u_ID 0 meets, so each filter below can be
        /// appended as " and ...".
        /// </summary>
        public string strWhere = " u_ID<>0";
        /// <summary>
        /// Filter parameters gathered for the paging links, for example "&amp;gid=3&amp;uname=tom",
        /// so that moving between pages keeps the filters; flag is added separately in BindData.
        /// </summary>
        public string keys = "";
        public int pageIndexNow = 1;
        /// <summary>
        /// HTML shown with the list: the paging links, an empty string when there is only one page,
        /// or a not-found or load-failed message.
        /// </summary>
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A non-numeric page value such as "abc" throws here and falls back to page 1;
                    // a missing value takes the else branch.
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {

                    pageIndexNow = 1;
                }
            }
            else
                pageIndexNow = 1;

            if (!Page.IsPostBack)
            {
                //加验证
                createDate.Attributes.Add("onblur", "checkDateTime(this)");
                if (!string.IsNullOrEmpty(Request["gid"]))
                {
                    keys = "&gid=" + Request["gid"];
                    // gid is converted to an integer, so gid=3 appends " and u_grade=3".
                    strWhere += " and u_grade=" + Util.GetStringToInt32(Request["gid"]);
                }
                if (!string.IsNullOrEmpty(Request["flag"]))
                {
                    try
                    {
                        if (Util.GetStringToInt32(Request["flag"]) >= 0)
                        {
                            // Dropdown values sit one above the flag: flag 0 selects "1" and flag
                            // 1 selects "2". bdflag_SelectedIndexChanged subtracts the one again,
                            // and a value of 0 or below means no status filter.
                            bdflag.SelectedValue = (Util.GetStringToInt32(Request["flag"]) + 1).ToString();//借1用0标签
                        }
                        else
                        {
                            bdflag.SelectedValue = Request["flag"];
                        }
                        // The u_Flag condition comes after the dropdown is set, inside the same
                        // try, so an exception while setting SelectedValue also leaves the list
                        // unfiltered by status.
                        strWhere += " and u_Flag=" + Util.GetStringToInt32(Request["flag"]);
                    }
                    catch
                    { }
                }
                if (!string.IsNullOrEmpty(Request.QueryString["uname"]))
                {
                    txtuname.Text = Request.QueryString["uname"];
                    // Selects the search-field option that matches the parameter ("1" user name,
                    // "2" real name, "3" score), which mirrors btnsech_Click so the form shows the
                    // current search.
                    dbsta.SelectedValue = "1";
                    keys += "&uname=" + Request.QueryString["uname"];
                    strWhere += " and u_Name like '%" + Util.ClearUnSafeString(Request.QueryString["uname"]) + "%'";
                }
                // These blocks are independent. With both uname and rname present, both conditions
                // are ANDed, and the text box and dropdown show the last one.
                if (!string.IsNullOrEmpty(Request.QueryString["rname"]))
                {
                    txtuname.Text = Request.QueryString["rname"];
                    dbsta.SelectedValue = "2";
                    keys += "&rname=" + Request.QueryString["rname"];
                    strWhere += " and u_RName like '%" + Util.ClearUnSafeString(Request.QueryString["rname"]) + "%'";
                }
                if (!string.IsNullOrEmpty(Request["ji"]))
                {
                    txtuname.Text = Request.QueryString["ji"];
                    dbsta.SelectedValue = "3";
                    keys += "&ji=" + Request.QueryString["ji"];
                    // ji is compared exactly against score as an integer.
                    strWhere += " and score=" + Util.GetStringToInt32(Request.QueryString["ji"]);
                }
                if (!string.IsNullOrEmpty(Request["dattime"]))
                {
                    createDate.Text = Request.QueryString["dattime"];
                    keys += "&dattime=" + Request.QueryString["dattime"];
                    // Dateadd(day, Datediff(day, 0, u_AddDate), 0) drops the time of day from
                    // u_AddDate, so a user added at any time on the given day matches dattime.
                    strWhere += " and Dateadd(day,Datediff(day,0, u_AddDate),0)='" + Util.ClearUnSafeString(Request.QueryString["dattime"]) + "'";
                }
                // The list is bound before the delete and flag actions; those actions redirect, so
                // the following request shows the changed data.
                BindData(strWhere);
                if (!string.IsNullOrEmpty(Request["uid"]))
                {
                    if (Request["action"] == "del")
                    {
                        try
                        {
                            int id;
                            id = Util.GetStringToInt32(Request["uid"].ToString());
                            // After the deletes, redirects to the referring page, or to this
                            // page's path without a query when there is no referrer.
                            User_Del(Request["uid"].ToString());
                            Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                            return;
                        }
                        catch { }
                    }
                }
                // Runs separately from the delete branch and needs both uid and actionFlag.
                if (!string.IsNullOrEmpty(Request["uid"]) && !string.IsNullOrEmpty(Request["actionFlag"]))
                {
                    try
                    {
                        int id;
                        id = Util.GetStringToInt32(Request["uid"].ToString());
                        User_Flag(Request["uid"].ToString(), Request["actionFlag"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch { }
                }
            }
        }
        public void BindData(string Where)
        {
            try
            {
                Pager p = new Pager();
                DataSet ds = new DataSet();
                // Asks Pager for page pageIndexNow of MT_User with all columns, keyed on u_ID, 15
                // rows per page, under the accumulated WHERE text.
                ds = p.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_User", "*", "u_ID", 15, pageIndexNow, 1, Where);
                userlist.DataSource = ds;
                userlist.DataBind();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The link base is the flag plus keys; with flag 1 and gid 3 it is
                    // User_Manage.aspx?flag=1&gid=3.
                    ShowPageText = p.PageText("User_Manage.aspx?flag=" + Request["flag"] + keys);
                    // With only one page, the paging links are hidden.
                    if (p.PageCount <= 1)
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                    ShowPageText = "未找到相关记录!";
            }
            catch { ShowPageText = "数据加载失败!"; }
        }
        //删除用户记录
        public void User_Del(string _id)
        {
            // Deletes the MT_User row first, then the rows tied to the same integer id in MT_Msg,
            // MT_Integral, MT_Order and MT_Cart. Each statement runs on its own, so if one fails,
            // the earlier deletes stay done and the exception goes to the caller.
            if (!string.IsNullOrEmpty(_id))
            {
                SqlHelper.ExecuteNonQuery("delete from MT_User where u_ID=" + Util.GetStringToInt32(_id));
                SqlHelper.ExecuteNonQuery("delete from MT_Msg where uid=" + Util.GetStringToInt32(_id));/**去掉留言*/
                SqlHelper.ExecuteNonQuery("delete from MT_Integral where uid=" + Util.GetStringToInt32(_id));/**去掉积分**/
                SqlHelper.ExecuteNonQuery("delete from MT_Order where o_UID=" + Util.GetStringToInt32(_id));/**去掉订单**/
                SqlHelper.ExecuteNonQuery("delete from MT_Cart where cart_UID=" + Util.GetStringToInt32(_id));/**去掉购物车**/
            }
        }

        public void delBtn_OnClick(object sender, EventArgs e)
        {
            try
            {
                // valuelist holds comma-separated ids. For example, "4,7," is trimmed to "4,7" and
                // split into "4" and "7", and each id gets the same five deletes as User_Del. An
                // exception stops the loop, keeps the deletes already made and skips the redirect.
                string strIds = valuelist.Value;
                strIds = strIds.TrimEnd(',');
                string[] ids = strIds.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    string idies = Util.GetStringToInt32(ids[i]).ToString();
                    SqlHelper.ExecuteNonQuery("delete from MT_User where u_ID=" + idies);
                    SqlHelper.ExecuteNonQuery("delete from MT_Msg where uid=" + idies);/**去掉留言*/
                    SqlHelper.ExecuteNonQuery("delete from MT_Integral where uid=" + idies);/**去掉积分**/
                    SqlHelper.ExecuteNonQuery("delete from MT_Order where o_UID=" + idies);/**去掉订单**/
                    SqlHelper.ExecuteNonQuery("delete from MT_Cart where cart_UID=" + idies);/**去掉购物车**/
                }

                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
            }
            catch
            { }
        }

        //冻结条目
        public void User_Flag(string _id, string _flag)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                // Sets u_Flag to the integer form of _flag; only the id is checked for being
                // empty.
                SqlHelper.ExecuteNonQuery("update MT_User set u_Flag=" + Util.GetStringToInt32(_flag) + "  where u_ID=" + Util.GetStringToInt32(_id));
            }
        }
        public string getlever(string lever)
        {
            string result = "";
            // Returns the gradeName of the first MT_grade row whose id equals lever after integer
            // conversion.
            result = (string)SqlHelper.ExecuteScalar("select top 1 gradeName from MT_grade where id=" + Util.GetStringToInt32(lever));
            return result;
        }
        protected void bdflag_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the dropdown back to the query: value 2 redirects with flag=1, and 0 or below
            // drops the status filter. Other filters are not carried over.
            if (Util.GetStringToInt32(bdflag.SelectedValue) > 0)
            {
                Response.Redirect("User_Manage.aspx?flag=" + (Util.GetStringToInt32(bdflag.SelectedValue) - 1));
            }
            else
            {
                Response.Redirect("User_Manage.aspx");
            }
        }
        protected void btnsech_Click(object sender, EventArgs e)
        {
            // Builds a fresh query from the search box, according to the field chosen in dbsta,
            // plus the date box, then redirects so Page_Load applies it. This local keys hides the
            // field of the same name, and the status flag is not kept.
            string keys = string.Empty;
            if (dbsta.SelectedValue == "1")
            {
                keys += "&uname=" + Util.ClearUnSafeString(txtuname.Text);
            }
            else if (dbsta.SelectedValue == "2")
            {
                keys += "&rname=" + Util.ClearUnSafeString(txtuname.Text);
            }
            else if (dbsta.SelectedValue == "3")
            {
                keys += "&ji=" + Util.ClearUnSafeString(txtuname.Text);
            }
            if (!string.IsNullOrEmpty(createDate.Text))
            {
                keys += "&dattime=" + createDate.Text;
            }

            Response.Redirect("User_Manage.aspx?" + keys);
        }
    }
}
