/*
 * Admin product list for MT_Pro with filters, per-row flag changes and deletion that also removes
 * image files. On every request, postbacks included, Page_Load rebuilds the filter strWhere from
 * keyword, brandtext, Stockup and classid, and binds when any of them is set. On the first request
 * it fills the class dropdown and runs the flag change or delete named by query values,
 * redirecting back. Search redirects with the filters in the URL. A delete reads the image paths
 * before removing the rows: files first, then MT_Propic, MT_ProCommen and MT_Fav rows, and the
 * MT_Pro row last.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;
using  PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.Pro
{
    public class Pro_Manage : PageBase
    {
        protected HtmlForm form1;
        protected TextBox keyword;
        protected TextBox brandtext;
        protected DropDownList kindid;
        protected DropDownList dbStock;
        protected Button searchBtn;
        protected Repeater prolist;
        protected HtmlInputHidden valuelist;
        protected Button delBtn;

        /// <summary>
        /// The leading and trailing spaces are removed by Trim in the check below, which uses an
        /// unchanged value to tell whether any filter was added.
        /// </summary>
        public string strWhere = " pro_id<>0 ";
        public string search = string.Empty;

        public int pageIndexNow = 1;

        public string ShowPageText = string.Empty;

        /// <summary>
        /// Sort column for the pager; the Stockup filter switches it to Stock.
        /// </summary>
        public string order = "pro_id";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["page"] != null)
            {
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

           
            //查询条件
            string key = WebUtility.replaceTextareaStr(Server.UrlDecode(Request["keyword"]));
            if (!string.IsNullOrEmpty(key))
            {
                // Substring match on pro_type for the URL-decoded keyword, with quotes doubled.
                strWhere += " and  pro_type like '%" + key.Replace("'", "''") + "%' ";
            }
            if (!string.IsNullOrEmpty(Request["brandtext"]))
            {
                strWhere += " and  pro_brandName like '%" + Request["brandtext"].Replace("'", "''") + "%'";
            }

            if (!string.IsNullOrEmpty(Request["Stockup"]))
            {

                strWhere += " and  Stock=" + Util.GetStringToInt32(Request["Stockup"]);
                // Carried into the pager links so that changing page keeps the stock filter.
                search = "&Stockup=" + Request["Stockup"];

                order = "Stock";

            }

            if (!string.IsNullOrEmpty(Request["classid"]) && Request["classid"] != "0")
            {
                // Matches the class itself, or any class whose Class_Path holds the id as a whole
                // "|"-separated segment. Wrapping both sides in "|" keeps 3 from matching 13: for
                // classid 3 and path "1|3|7", '|1|3|7|' contains '|3|'. Ltrim(Str(n)) turns the
                // number into text without Str's leading padding.
                strWhere += " and  (pro_kind=" + Util.GetStringToInt32(Request["classid"]) + " or pro_kind in(select Class_ID from Class where  CHARINDEX('|'+Ltrim(Str(" + Util.GetStringToInt32(Request["classid"]) + "))+'|','|'+Class_Path+'|',0)<>0))";
                
            }

            
            // On a filtered postback this is the only bind. On a filtered first request the list
            // is bound here and again below.
            if (strWhere.Trim() != "pro_id<>0")
            {
                BindData(strWhere);

            }


            if (!Page.IsPostBack)
            {
                BindDataKind();
                //类型
                if (!string.IsNullOrEmpty(Request["id"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        int id = Util.GetStringToInt32(Request["id"]);

                        // Sets flag to the numeric value of action, through Pro_Action.
                        Pro_Action(Request["id"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

                    }
                    catch
                    {

                    }
                }
                // On the first request the list is always bound, so with no filters it shows all
                // products.
                BindData(strWhere);
                //删除
                if (!string.IsNullOrEmpty(Request["delid"]) && Request["action"] == "del")
                {
                    try
                    {
                        int id = Util.GetStringToInt32(Request["delid"]);
                        Pro_Del(Request["delid"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);



                    }
                    catch
                    {

                    }
                }
                //推荐属性
                if (!string.IsNullOrEmpty(Request["hotid"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        int id = Util.GetStringToInt32(Request["hotid"]);

                        Pro_Hot(Request["hotid"]);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

                    }
                    catch
                    {

                    }
                }
                //相关属性
                if (!string.IsNullOrEmpty(Request["isid"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        int id = Util.GetStringToInt32(Request["isid"]);

                        Pro_isr(id);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

                    }
                    catch
                    {

                    }
                }
                //商品属性
                if (!string.IsNullOrEmpty(Request["statusid"]) && !string.IsNullOrEmpty(Request["action"]))
                {
                    try
                    {
                        int id = Util.GetStringToInt32(Request["statusid"]);

                        Pro_status(id);
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// 删除产品
        /// </summary>
        /// <param name="_id"></param>
        public void Pro_Del(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    StringBuilder strb = new StringBuilder();
                    //删除商品图片
                    using (SqlDataReader dr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader("select pro_picpath,pro_des from MT_Pro where pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_id)))
                    {
                        while (dr.Read())
                        {
                            PRIRONOR.TemplateAction.Util.DelFile(Server.MapPath("~/" + dr[0].ToString()));

                            //商品描述图片
                            string arrsImg = PRIRONOR.TemplateAction.Util.GetImgSrcListByString(dr[1].ToString());
                            string Imgs = arrsImg;
                            string[] arr = Imgs.Split(',');
                            for (int i = 0; i < arr.Length; i++)
                            {
                                string st = arr[i];
                                PRIRONOR.TemplateAction.Util.DelFile(Server.MapPath("~" + st));
                            }
                        }
                    }

                    //商品相关图片
                    using (SqlDataReader dr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader("select propicUrl from MT_Propic where  proid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_id)))
                    {
                        while (dr.Read())
                        {
                            PRIRONOR.TemplateAction.Util.DelFile(Server.MapPath("~/" + dr[0].ToString()));
                        }
                    }
                    strb.Append("delete from MT_Propic where proid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_id) + ";");

                    //删除评论
                    strb.Append("delete from MT_ProCommen where proid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_id) + ";");
                    //删除同时收藏
                    strb.Append("delete from MT_Fav where pid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_id) + ";");
                    if (!string.IsNullOrEmpty(strb.ToString()))
                    {
                        // Picture, comment and favourite rows go in one batch; the product row is
                        // deleted last.
                        PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery(CommandType.Text, strb.ToString(), null);
                    }
                    PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery("delete from MT_Pro where pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_id));

                }
            }
            catch
            { }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void delBtn_OnClick(Object sender, EventArgs e)
        {

            try
            {
                string idList = valuelist.Value;

                string valueidList = idList.TrimEnd(',');

                string[] idArr = valueidList.Split(',');
                for (int i = 0; i < idArr.Length; i++)
                {
                    string str = idArr[i];
                    if (!string.IsNullOrEmpty(str))
                    {
                        StringBuilder strb = new StringBuilder();

                        using (SqlDataReader dr = SqlHelper.ExecuteReader("select pro_picpath,pro_des from MT_Pro where Stock=1 and pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(str)))
                        {
                            while (dr.Read())
                            {
                                PRIRONOR.TemplateAction.Util.DelFile(Server.MapPath("~/" + dr[0].ToString()));
                            }
                        }
                        //商品相关图片
                        using (SqlDataReader dr = SqlHelper.ExecuteReader("select propicUrl from MT_Propic where  proid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(str)))
                        {
                            while (dr.Read())
                            {
                                PRIRONOR.TemplateAction.Util.DelFile(Server.MapPath("~/" + dr[0].ToString()));
                            }
                        }

                        strb.Append("delete from MT_Propic where proid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(str) + ";");

                        //删除评论
                        strb.Append("delete from MT_ProCommen where proid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(str) + ";");
                        //删除同时收藏
                        strb.Append("delete from MT_Fav where pid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(str) + ";");
                        if (!string.IsNullOrEmpty(strb.ToString()))
                        {
                            PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery(CommandType.Text, strb.ToString(), null);
                        }
                        SqlHelper.ExecuteNonQuery("delete from MT_Pro where pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(str));
                    }
                }
                // Goes back to the unfiltered list.
                Response.Redirect("Pro_Manage.aspx");
            }
            catch
            {
            }
        }
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void searchBtn_Click(object sender, EventArgs e)
        {

            // Brand and keyword are URL-encoded. Stockup is added only when the stock dropdown has
            // a non-empty selection.
            string src = "Pro_Manage.aspx?classid=" + kindid.SelectedValue + "&brandtext="+Server.UrlEncode(brandtext.Text)+"&keyword="+Server.UrlEncode(keyword.Text);
            if (!string.IsNullOrEmpty(dbStock.SelectedValue))
            {
                src += "&Stockup=" + dbStock.SelectedValue;
            }
         
            Response.Redirect(src);
        }

        /// <summary>
        /// 绑定栏目类型
        /// </summary>
        public void BindDataKind()
        {
            try
            {
                //栏目

                string strSql = "select Class_ID,Class_Name,Class_Depth from MT_Proclass ";
                strSql += " order by Class_Order";
                using (SqlDataReader dr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, null))
                {
                    kindid.Items.Clear();
                    kindid.Items.Add(new ListItem("不限制", "0"));
                    while (dr.Read())
                    {
                        string archiveTreeLevel = string.Empty;
                        string mg = string.Empty;
                        for (int i = 1; i < Convert.ToInt32(dr["Class_Depth"]); i++)
                        {
                            mg += "\uE800";
                        }
                        archiveTreeLevel = mg + "┝" + dr[1].ToString();



                        kindid.Items.Add(new ListItem(PRIRONOR.TemplateAction.Util.GetSomeString(archiveTreeLevel, 8), dr[0].ToString()));
                    }
                }


            }
            catch { }
        }
        /// <summary>
        /// Pager
        /// </summary>
        public void BindData(string Where)
        {
            try
            {
                Pager pager = new Pager();
                DataSet ds = new DataSet();



                ds = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Pro", "*", order, 15, pageIndexNow, 1, Where);

                prolist.DataSource = ds;
                prolist.DataBind();


                if (ds.Tables[0].Rows.Count > 0)
                {
                    ShowPageText = pager.PageText("Pro_Manage.aspx?classid=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["classid"]) + "&brandtext=" +Server.UrlEncode(Request["brandtext"])  + "&keyword=" + Server.UrlEncode(Request["keyword"]) + search);
                    if (!(pager.PageCount > 1))
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                {
                    ShowPageText = "未找到相关记录";
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 绑定记录类型字符
        /// </summary>
        public string GetClassName(string _classId)
        {
            string strText = string.Empty;
            try
            {
                strText = (string)SqlHelper.ExecuteScalar("select Class_Name from MT_Proclass where Class_ID=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_classId));
                if (string.IsNullOrEmpty(strText))
                {
                    strText = "<Font color='gray'>暂无类别</Font>";
                }
                else
                {
                    strText = "<a href='?classid=" + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(_classId)) + "'>" + HttpUtility.HtmlEncode(strText) + "</a>";
                }
            }
            catch
            {
                strText = "<Font color='gray'>暂无类别</Font>";
            }
            return strText;
        }

        /// <summary>
        /// 改变头条、推荐属性
        /// </summary>
        /// <param name="_id"></param>
        public void Pro_Action(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery("update MT_Pro set  flag=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["action"]) + "where pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_id));
                }
            }
            catch
            { }
        }
       /// <summary>
       /// 推荐与非推荐
       /// </summary>
       /// <param name="_id"></param>
        public void Pro_Hot(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery("update MT_Pro set  ishot=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["action"]) + "where pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(_id));
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 相关属性
        /// </summary>
        /// <param name="_id"></param>
        public void Pro_isr(int _id)
        {
            try
            {
                if (_id > 0)
                {
                    PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery("update MT_Pro set  isRecomm=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["action"]) + "where pro_id=" + _id);
                }
            }
            catch
            { }
        }
        /// <summary>
        ///  商品属性
        /// </summary>
        /// <param name="_id"></param>
        public void Pro_status(int _id)
        {
            try
            {
                if (_id > 0)
                {
                    PRIRONOR.DBUtility.SqlHelper.ExecuteNonQuery("update MT_Pro set status=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["action"]) + "where pro_id=" + _id);
                }
            }
            catch
            { }
        }
    }

}
