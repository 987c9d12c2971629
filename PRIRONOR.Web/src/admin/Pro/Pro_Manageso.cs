/*
 * Admin list over MT_Pro with URL-driven keyword, brand and class filters, cascading deletion and
 * three flag toggles. Page_Load builds strWhere and binds the repeater. On a first request it also
 * fills the class dropdown from MT_Proclass, then runs any review, delete, hot or recommend action
 * in the query string before redirecting back. Deleting a product, singly in Pro_Del or in bulk in
 * delBtn_OnClick, first reads image paths and removes those files. It then deletes picture,
 * comment and favourite rows, and last the product row. Filters travel only through the URL that
 * searchBtn_Click builds.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using PRIRONOR.Web.Old_App_Code;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using PRIRONOR.BLL;
using PRIRONOR.Model;
using Util = PRIRONOR.TemplateAction.Util;


namespace PRIRONOR.Web.admin.Pro
{
    public class Pro_Manageso : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox keyword;
        protected TextBox brandtext;
        protected DropDownList kindid;
        protected Button searchBtn;
        protected Repeater prolist;
        /// <summary>
        /// Comma-separated ids of the rows chosen for bulk delete, read by delBtn_OnClick.
        /// </summary>
        protected HtmlInputHidden valuelist;
        protected Button delBtn;

        /// <summary>
        /// Base filter. Every added condition starts with " and ".
        /// </summary>
        public  string strWhere=" score<>0 ";

        public int pageIndexNow = 1;
        public string ShowPageText = string.Empty;

        #region Method

        protected void Page_Load(object sender, EventArgs e)
        {
            //获取当前页数
            if (Request.QueryString["page"] != null)
            {
                // A non-integer page value falls back to page 1.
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

            string keyword = WebUtility.replaceTextareaStr(Server.UrlDecode(Request["keyword"]));
            if (!string.IsNullOrEmpty(keyword))
            {
                // Doubling single quotes keeps the keyword inside the LIKE literal.
                strWhere += " and  pro_type like '%" + keyword.Replace("'", "''") + "%' ";
            }
            if (!string.IsNullOrEmpty(Request["brandtext"]))
            {
                // The brand text goes through Util.ClearUnSafeString before it is placed in the
                // quoted literal.
                strWhere += " and  pro_brandName='" + Util.ClearUnSafeString(Request["brandtext"]) + "'";
            }

            if (!string.IsNullOrEmpty(Request["classid"]) && Request["classid"] != "0")
            {
                // Matches the class itself or any MT_Proclass class whose pipe-separated
                // Class_Path contains the id. classid 3 with a path 1|3|7 searches |3| in |1|3|7|
                // and matches.
                strWhere += " and  (pro_kind=" + Util.GetStringToInt32(Request["classid"]) + " or pro_kind in(select Class_ID from " +
                    "MT_Proclass where  CHARINDEX('|'+Ltrim(Str(" + Util.GetStringToInt32(Request["classid"]) + "))+'|','|'+Class_Path+'|',0)<>0))";
            }

            if (strWhere.Trim() != "pro_id<>0")
            {
                BindData(strWhere);
            }

            // Dropdown fill and actions happen only on a first request, not on postbacks.
            if (!this.Page.IsPostBack)
            {
                BindDataKind();
                //执行操作
                if (!string.IsNullOrEmpty(Request["id"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        int id = Util.GetStringToInt32(Request["id"]);
                        Pro_Action(Request["id"]);
                        // Redirecting back drops the action parameters, so reloading the list
                        // doesn't repeat the action. Response.Redirect ends the request, so later
                        // steps don't run.
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch
                    { }
                }
                //加载产品列表
                BindData(strWhere);

                //执行删除
                if (!string.IsNullOrEmpty(Request["delid"]) && Request["action"] == "del")
                {
                    // Deletion needs action=del together with delid.
                    try
                    {
                        int id = Util.GetStringToInt32(Request["delid"]);
                        Pro_Del(Request["delid"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch
                    { }
                }

                //执行是否推荐操作
                if (!string.IsNullOrEmpty(Request["hotid"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        int id = Util.GetStringToInt32(Request["hotid"]);
                        Pro_Hot(Request["hotid"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch
                    { }
                }

                //执行是否特卖操作
                if (!string.IsNullOrEmpty(Request["isid"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    // isid toggles isRecomm through Pro_isr, using the value from action.
                    try
                    {
                        int id = Util.GetStringToInt32(Request["isid"]);
                        Pro_isr(Request["isid"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch
                    { }
                }
            }
        }

        //执行删除操作
        public void Pro_Del(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    // The three child-table deletes are gathered into one batch and run as a
                    // single command before the product row is removed.
                    StringBuilder strSql = new StringBuilder();

                    //删除商品图片
                    using (SqlDataReader sr = SqlHelper.ExecuteReader("select propicUrl from MT_Propic where  proid=" + Util.GetStringToInt32(_id)))
                    {
                        while (sr.Read())
                        {
                            // Files are removed while the MT_Propic rows still exist, because
                            // those rows hold the paths. Each path is mapped under the site root.
                            Util.DelFile(Server.MapPath("~/" + sr[0].ToString()));
                        }
                    }
                    //同时删除商品相册和评论

                    strSql.Append("delete from MT_Propic where proid=" + Util.GetStringToInt32(_id) + ";");
                    strSql.Append("delete from MT_ProCommen where proid=" + Util.GetStringToInt32(_id) + ";");
                    strSql.Append("delete from MT_Fav where pid=" + Util.GetStringToInt32(_id) + ";");
                    if (!string.IsNullOrEmpty(strSql.ToString()))
                    {
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), new SqlParameter[] { });
                    }

                    //删除产品
                    SqlHelper.ExecuteNonQuery("delete from MT_Pro where pro_id=" + Util.GetStringToInt32(_id));
                }
            }
            catch
            { }
        } 

        //批量删除操作
        public void delBtn_OnClick(object sender, EventArgs e)
        {
            try
            {
                //取值
                string _list = valuelist.Value;
                // Drops the trailing comma the list is built with: "12,15," gives 12 and 15. An
                // empty value yields one empty entry, which the check below skips.
                _list = _list.TrimEnd(',');//去逗号
                string[] llist = _list.Split(',');
                for (int i = 0; i < llist.Length; i++)
                {
                    string _id = llist[i];
                    if (!string.IsNullOrEmpty(_id))
                    {
                        StringBuilder strSql = new StringBuilder();

                        //删除商品大图
                        using (SqlDataReader sr = SqlHelper.ExecuteReader("select pro_picpath,pro_des from MT_Pro where pro_id=" + Util.GetStringToInt32(_id)))
                        {
                            while (sr.Read())
                            {
                                // Also removes the main picture file named in pro_picpath, which
                                // Pro_Del doesn't read.
                                Util.DelFile(Server.MapPath("~/" + sr[0].ToString()));
                            }
                        }

                        //删除商品图片
                        using (SqlDataReader sr = SqlHelper.ExecuteReader("select propicUrl from MT_Propic where  proid=" + Util.GetStringToInt32(_id)))
                        {
                            while (sr.Read())
                            {
                                Util.DelFile(Server.MapPath("~/" + sr[0].ToString()));
                            }
                        }
                        //同时删除商品图片

                        strSql.Append("delete from MT_Propic where proid=" + Util.GetStringToInt32(_id) + ";");
                        strSql.Append("delete from MT_ProCommen where proid=" + Util.GetStringToInt32(_id) + ";");
                        strSql.Append("delete from MT_Fav where pid=" + Util.GetStringToInt32(_id) + ";");
                        if (!string.IsNullOrEmpty(strSql.ToString()))
                        {
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), new SqlParameter[] { });
                        }
                        //删除产品
                        SqlHelper.ExecuteNonQuery("delete from MT_Pro where pro_id=" + Util.GetStringToInt32(_id));
                    }
                }
                // Reloads the list with no query parameters, so any filter in use is dropped.
                Response.Redirect("Pro_Manageso.aspx");
            }
            catch
            { }
        }

        protected void searchBtn_Click(object sender, EventArgs e)
        {
            // Carries the dropdown and text box values as the classid, brandtext and keyword
            // parameters Page_Load reads.
            string url = "Pro_Manageso.aspx?classid=" + kindid.SelectedValue + "&brandtext=" + Server.UrlEncode(brandtext.Text) + "&keyword=" + Server.UrlEncode(keyword.Text);
            Response.Redirect(url);
        }

        //绑定产品分类下拉列表
        public void BindDataKind()
        {
            try
            {
                // Every MT_Proclass class, in Class_Order.
                string strSql = "select Class_ID,Class_Name,Class_Depth from MT_Proclass ";
                strSql += " order by Class_Order";
                using (SqlDataReader sr = SqlHelper.ExecuteReader(strSql))
                {
                    kindid.Items.Clear();
                    kindid.Items.Add(new ListItem("不限制", "0"));
                    while (sr.Read())
                    {
                        string currentSubClassName = string.Empty;
                        string currentSubClassSpace = string.Empty;
                        // Depth d gives d-1 full-width spaces before ┝, so children appear
                        // indented under their parents.
                        for (int i = 1; i < Convert.ToInt32(sr["Class_Depth"]); i++)
                        {
                            currentSubClassSpace += "　";
                        }
                        currentSubClassName = currentSubClassSpace + "┝" + sr[1].ToString();
                        // The label passes through Util.GetSomeString with 8 before it is added.
                        // The value is the class id.
                        kindid.Items.Add(new ListItem(Util.GetSomeString(currentSubClassName,8),sr[0].ToString()));
                    }
                }
            }
            catch
            { }
        }

        //分页产品列表信息

        public void BindData(string Where)
        {
            try
            {
                PRIRONOR.DBUtility.Pager pager = new DBUtility.Pager();
                DataSet ds = new DataSet();
                // Fetches the pageIndexNow page of MT_Pro under the filter, keyed on pro_id,
                // passing the constant 15.
                ds = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Pro", "*", "pro_id", 15, this.pageIndexNow, 1, Where);
                prolist.DataSource = ds;
                prolist.DataBind();
                // When there are rows, the paging text is kept only if there is more than one
                // page. When there are none, it becomes a no-records message.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Paging links carry the current classid, brandtext and keyword, so the filter
                    // survives page changes.
                    ShowPageText = pager.PageText("Pro_Manageso.aspx?classid=" + Util.GetStringToInt32(Request["classid"]) + "&brandtext=" + Server.UrlEncode(Request["brandtext"]) +
                        "&keyword=" + Server.UrlEncode(Request["keyword"]));
                    if (pager.PageCount <= 1)
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                {
                    ShowPageText = "未找到相关记录"; ;
                }
            }
            catch
            { }
        }

        //取产品所属类别
        public string GetClassName(string _classId)
        {
            string strResult = string.Empty;
            try
            {
                // A missing class or any error gives the gray placeholder. A found name is wrapped
                // in a link that filters this list by that class.
                strResult = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select Class_Name from MT_Proclass where Class_ID=" + Util.GetStringToInt32(_classId), null);
                if (string.IsNullOrEmpty(strResult))
                {
                    strResult = "<Font color='gray'>暂无类别</Font>";
                }
                else
                {
                    strResult = "<a href='?classid=" + _classId + "'>" + strResult + "</a>";
                }
            }
            catch
            {
                strResult = "<Font color='gray'>暂无类别</Font>";
            }

            return strResult;
        }

        //执行操作审核或取消
        public void Pro_Action(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    // Sets flag to the integer in action for that product.
                    SqlHelper.ExecuteNonQuery("update MT_Pro set  flag=" + Util.GetStringToInt32(Request["action"]) + "where pro_id=" + Util.GetStringToInt32(_id));
                }
            }
            catch
            { }
        }

        //执行操作热销或取消
        public void Pro_Hot(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    // Sets ishot to the integer in action.
                    SqlHelper.ExecuteNonQuery("update MT_Pro set  ishot=" + Util.GetStringToInt32(Request["action"]) + "where pro_id=" + Util.GetStringToInt32(_id));
                }
            }
            catch
            { }
        }

        //执行操作是否促销或取消
        public void Pro_isr(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    // Sets isRecomm to the integer in action.
                    SqlHelper.ExecuteNonQuery("update MT_Pro set  isRecomm=" + Util.GetStringToInt32(Request["action"]) + "where pro_id=" + Util.GetStringToInt32(_id));
                }
            }
            catch
            { }
        }

        #endregion  成员方法
    }
}
