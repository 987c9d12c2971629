/*
 * Lists MT_Pro products for the admin area, with paging, URL-driven filters and per-row actions.
 * Page_Load reads the page number and adds keyword, brand and class conditions to strWhere, then
 * binds the repeater through BindData. On a first, non-postback request it also fills the class
 * dropdown. It then runs whichever flag, delete or hot action the query string asks for and
 * redirects back. searchBtn_Click turns the form fields into a query string and redirects, so
 * every filter reaches Page_Load through the URL. GetClassName builds the HTML for one row's class
 * cell.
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

namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_Manage : PageBase
    {
        /// <summary>
        /// Base filter. Every condition Page_Load adds starts with " and ", and Page_Load compares
        /// the trimmed value with this text to tell whether any condition was added.
        /// </summary>
        public string strWhere = " pro_id<>0 ";
        public int pageIndexNow = 1;
        public string ShowPageText = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 获取页码
            if (Request.QueryString["page"] != null)
            {
                // A page value that isn't an integer falls back to page 1 instead of failing the
                // request.
                try
                {
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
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

            #region 判断查询条件
            string keyword = WebUtility.replaceTextareaStr(Server.UrlDecode(Request["keyword"]));
            if (!string.IsNullOrEmpty(keyword))
            {
                // Single quotes are doubled so the keyword stays inside the LIKE literal: a
                // keyword a'b becomes like '%a''b%'.
                strWhere = strWhere + " and  pro_type like '%" + keyword.Replace("'", "''") + "%' ";
            }
            if (!string.IsNullOrEmpty(Request["brandtext"]))
            {
                strWhere = strWhere + " and  pro_brandName='" + Request["brandtext"].Replace("'", "''") + "'";
            }
           
                #region 判断类别作为查询条件
            // Class value "0" is the dropdown's no-limit entry, so it adds no condition.
            if (!string.IsNullOrEmpty(Request["classid"]) && Request["classid"] != "0")
            {
                // Matches products in the class itself or in any class whose pipe-separated
                // Class_Path contains its id. For classid 3 and a path 1|3|7, the test searches
                // |3| in |1|3|7| and finds it. int.Parse throws on a non-integer classid before
                // any binding.
                strWhere = strWhere + " and  (pro_kind=" + int.Parse(Request["classid"]) + " or pro_kind in(select Class_ID from Class where  CHARINDEX('|'+Ltrim(Str(" + int.Parse(Request["classid"]) + "))+'|','|'+Class_Path+'|',0)<>0))";
            }
            #endregion
            // Binding here covers postbacks as well. On a first request with no filter, the list
            // is bound inside the IsPostBack block instead.
            if (strWhere.Trim() != "pro_id<>0")
            {
                BindData(strWhere);
            }
            #endregion

            // Dropdown fill and actions run only on a first request, not on postbacks.
            if (!Page.IsPostBack)
            {
                BindDataKind();//绑定下拉列表框

                if (!string.IsNullOrEmpty(Request["id"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        // The parsed value isn't used. The parse only rejects a non-integer id by
                        // throwing, which skips both the update and the redirect.
                        int idkkk = int.Parse(Request["id"]);
                        Pro_Action(Request["id"]);

                        // Redirecting back to the referring list, or to this page, reloads it
                        // without the action parameters, so a refresh doesn't repeat the change.
                        // Response.Redirect ends the request, so later steps don't run.
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch { }
                }

                BindData(strWhere);
                // Deleting needs action=del as well as delid.
                if (!string.IsNullOrEmpty(Request["delid"]) && Request["action"] == "del")
                {
                    try
                    {
                        int idkkk = int.Parse(Request["delid"]);
                        Pro_Del(Request["delid"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch
                    { 
                    }
                }
                if (!string.IsNullOrEmpty(Request["hotid"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        int idkkk = int.Parse(Request["hotid"]);
                        Pro_Hot(Request["hotid"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch { }
                }
            }

        }

        #region 删除办公设备
        public void Pro_Del(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                // int.Parse makes a non-integer id throw instead of reaching the SQL text.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Pro where pro_id=" + int.Parse(_id));
            }


        }
        #endregion

        #region 搜索办公设备
        protected void searchBtn_Click(object sender, EventArgs e)
        {
            // classid, brandtext and keyword are exactly the parameters Page_Load reads back.
            string search = "Pro_Manage.aspx?classid=" + kindid.SelectedValue + "&brandtext=" + Server.UrlEncode(brandtext.Text) + "&keyword=" + Server.UrlEncode(keyword.Text);
            Response.Redirect(search);
        }
        #endregion

        #region 绑定类别
        public void BindDataKind()
        {
            //绑定是及联菜单
            SqlDataReader dr = null;
            try
            {
                // Only classes with Channel_ID 5 feed the dropdown, in Class_Order.
                dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_ID,Class_Name,Class_Depth from  Class where Channel_ID=5 order by Class_Order");
                kindid.Items.Clear();
                kindid.Items.Add(new ListItem("不限制", "0"));
                while (dr.Read())
                {
                    string kongge = "";
                    string jsname = "";
                    // A class at depth d gets d-1 full-width spaces before the ┝ marker, so depth
                    // 1 has none and depth 3 has two.
                    for (int hhh = 1; hhh < Convert.ToInt32(dr["Class_Depth"]); hhh++)
                    {
                        jsname = jsname + "　";//这个是类似于全角的空格
                    }

                    kongge = jsname + "┝" + dr[1].ToString();

                    kindid.Items.Add(new ListItem(kongge, dr[0].ToString()));
                }
                dr.Close();
            }
            catch
            { }
            finally
            {
                // Closes the reader even when a read throws. The catch swallows the error and
                // keeps whatever items were already added.
                if (dr != null) dr.Close();
            }
        }
        #endregion

        #region 绑定数据
        public void BindData(string Where)
        {
            try
            {
                Pager p_sel = new Pager();
                // Fetches the pageIndexNow page of MT_Pro under the filter, keyed on pro_id,
                // passing the constant 15.
                prolist.DataSource = p_sel.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Pro", "*", "pro_id", 15, pageIndexNow, 1, Where);

                prolist.DataBind();
                // Paging links carry the current filter parameters, so moving between pages keeps
                // the search.
                this.ShowPageText = p_sel.PageText("Pro_Manage.aspx?classid=" + Request["classid"] + "&brandtext=" + Server.UrlEncode(Request["brandtext"]) + "&keyword=" + Server.UrlEncode(Request["keyword"]));
            }
            catch { }
        }
        #endregion

        #region 获取办公设备所属类别
        public string GetClassName(string _classId)
        {
            string info = "";
            try
            {
                // An int.Parse failure or a database error falls to the catch and yields the same
                // gray placeholder as a missing class.
                info = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select Class_Name from Class where Class_ID=" + int.Parse(_classId));

                if (string.IsNullOrEmpty(info))
                {
                    info = "<Font color='gray'>暂无类别</Font>";
                }
                else
                {
                    // The link points back at this page, filtered by that class.
                    info = "<a href='?classid=" + _classId + "'>" + info + "</a>";
                }
            }
            catch
            {
                info = "<Font color='gray'>暂无类别</Font>";
            }
            return info;
        }
        #endregion

        #region 办公设备独操作
        public void Pro_Action(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    // The new flag is the integer in the action parameter. A non-integer action or
                    // id throws and is swallowed, so nothing changes.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Pro set  flag=" + int.Parse(Request["action"]) + "where pro_id=" + int.Parse(_id));
                }
            }
            catch { }
        }
        #endregion

        #region 热销商品操作
        public void Pro_Hot(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    // Works like Pro_Action but writes ishot.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Pro set  ishot=" + int.Parse(Request["action"]) + "where pro_id=" + int.Parse(_id));
                }
            }
            catch { }
        }
        #endregion
    }
}
