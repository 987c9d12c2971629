/*
 * Lists consumables from MT_Hc ten to a page, narrowed by category, brand, keyword and printer
 * model taken from the request. Page_Load first reads the page number, then appends one SQL clause
 * per filter to the shared strWhere field. On a first request it fills the three search drop-downs
 * and hands the finished strWhere to BindData, which binds the product repeater and builds pager
 * links that carry every filter forward. The search button does not rebind; it redirects back to
 * this page with the chosen filters in the query string, so every search runs through Page_Load
 * again. The remaining public methods return small markup fragments or names for a given value.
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

namespace PRIRONOR.Web.Product
{
    public partial class SProduct : System.Web.UI.Page
    {
        /// <summary>
        /// Starting condition for the product query. Each filter is appended to it as " and ...",
        /// so this value must stay a complete predicate on its own.
        /// </summary>
        public string strWhere = "hc_flag=1";
        /// <summary>
        /// One-based page number handed to DataSelect.GetData. It stays 1 when the page value is
        /// absent or not an integer.
        /// </summary>
        public int pageIndexNow = 1;
        /// <summary>
        /// Holds either the pager HTML from DataSelect.PageText or the red no-results notice, as
        /// set by BindData.
        /// </summary>
        public string ShowPageText = "";

      

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 获取页码
            if (Request.QueryString["page"] != null)
            {
                // Convert.ToInt32 throws on text such as "abc" or on a number outside the int
                // range, and the catch turns that into page 1. A value like 0 or -3 parses and is
                // kept unchanged.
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

            #region 判断是否显示搜索
            // The panel is shown only when come equals "yes", and the search button's redirect
            // always adds that value.
            if (Request["come"] == "yes")
            {
                searchpanel.Visible = true;
            }
            else
            {
                searchpanel.Visible = false;
            }
            #endregion

            if (!string.IsNullOrEmpty(Request["kindname"]))
            {
                kindname.Text = Server.HtmlEncode(Request["kindname"]);
            }

            #region 查询带类别
            // A classid of "0" means any category, matching the value of the first item that
            // BindDataKind adds. int.Parse throws on non-numeric text, and the empty catch then
            // leaves strWhere unchanged, so a bad classid just drops this filter.
            if (!string.IsNullOrEmpty(Request["classid"]) && Request["classid"] != "0")
            {
                try
                {
                    // Matches products in the category itself or in any Class row whose Class_Path
                    // holds the id as a whole |-separated segment. Wrapping both sides in | keeps
                    // id 1 from matching 12. Example: classid 5 and Class_Path "1|5|9" gives a
                    // search for "|5|" inside "|1|5|9|", which CHARINDEX finds at a non-zero
                    // position.
                    strWhere = strWhere + " and  (hc_kind=" + int.Parse(Request["classid"]) + " or hc_kind in(select Class_ID from Class where  CHARINDEX('|'+Ltrim(Str(" + int.Parse(Request["classid"]) + "))+'|','|'+Class_Path+'|',0)<>0))";
                }
                catch
                {
                }
            }
            #endregion

            #region 查询带品牌
            // Follows the same rule as the category filter: 0 means any brand, and a non-integer
            // value is skipped by the catch.
            if (!string.IsNullOrEmpty(Request["brandid"]) && Request["brandid"] != "0")
            {
                try
                {
                    strWhere = strWhere + " and  hc_brand=" + int.Parse(Request["brandid"]);
                }
                catch
                {
                }
            }
            #endregion

            #region  查询带关键字
            if (!string.IsNullOrEmpty(Request["keywords"]))
            {
                try
                {
                  // The keyword is HTML-encoded for display, while the copy used in SQL goes
                  // through WebUtility.replaceStr instead. It is then matched as a substring in
                  // four text columns.
                  getkey.Text = Server.HtmlEncode(Request["keywords"]);
                  string keyword = WebUtility.replaceStr(Request["keywords"]);
                  strWhere = strWhere + " and (hc_type like '%" + keyword + "%'  or hc_type1 like '%" + keyword + "%' or  hc_des like '%" + keyword + "%'  or hc_typeold like '%" + keyword + "%')";
                }
                catch
                {
                }
            }
            #endregion

            #region 查询带打印机型号
            // Limits products to the id list stored in MT_Print.p_applytohc for the chosen
            // printer. That text is placed directly inside an IN clause.
            if (!string.IsNullOrEmpty(Request["printid"]) && Request["printid"] != "0")
            {
                try
                {
                    if (!string.IsNullOrEmpty(Request["brandpname"]))
                    {
                        // Both printer captions are set only when brandpname is present. printname
                        // is encoded and shown only inside the forprint caption.
                        msgb.Text = "<img src='../skins/image/inco1.gif' />&nbsp;打印机品牌：<Font color='#FF5A00'>" + Server.HtmlEncode(Request["brandpname"]) + "</Font>";
                        forprint.Text = "(适用于<font color='#FF5A00'><b>" + Server.HtmlEncode(Request["brandpname"]) + "->" + Server.HtmlEncode(Request["printname"]) + "</b></font>的商品)";
                    }
                    //适合耗材s
                    string params_string = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select p_applytohc from MT_Print where id=" + int.Parse(Request["printid"]));
                    // When the printer has no stored list, the clause becomes id in(0), so the
                    // listing is empty unless some product has id 0.
                    if (!string.IsNullOrEmpty(params_string))
                    {
                        strWhere = strWhere + " and  id in(" + params_string + ") ";
                    }
                    else
                    {
                        strWhere = strWhere + " and id in(0)";
                    }
                    //适合兼容耗材
                    try
                    {
                        // Widens the printer match by reading the type text of one product from
                        // the list. If that text contains 墨盒 (ink cartridge), ink (墨水) products of
                        // brand pbrandid are added as well; otherwise toner (碳粉) products of that
                        // brand are added.
                        if (!string.IsNullOrEmpty(params_string))
                        {
                            // A null pbrandid becomes an empty string, and single quotes are
                            // doubled for the SQL string literal.
                            string pbrandid = (Request["pbrandid"] ?? "").Replace("'", "''");
                            SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1 hc_type from MT_Hc where id in(" + params_string + ")");
                            while (dr.Read())
                            {
                                if (dr[0].ToString().IndexOf("墨盒") != -1)
                                {
                                    // String.Replace looks for the exact clause text appended
                                    // above, spacing included. If the two strings ever differ, the
                                    // replace does nothing and no widening happens.
                                    strWhere = strWhere.Replace(" and  id in(" + params_string + ") ", " and  (id in(" + params_string + ")  or (hc_type like '%墨水%'  and  hctobrand='" + pbrandid + "')) ");
                                }
                                else
                                {
                                    strWhere = strWhere.Replace(" and  id in(" + params_string + ") ", " and  (id in(" + params_string + ")  or  (hc_type like '%碳粉%'  and  hctobrand='" + pbrandid + "')) ");
                                }
                            }
                            dr.Close();
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
            #endregion

            #region 填充搜索框
            // The drop-downs and the list are bound only on a first request. The search button
            // then redirects instead of rebinding on postback.
            if (!Page.IsPostBack)
            {
                // Each Bind method receives the raw request value so the matching item can be
                // preselected.
                BindDataBrand(Request["brandid"]);
                BindDataKind(Request["classid"]);
                BindDataPrint(Request["printid"]);
                BindData(strWhere);
            }
            #endregion

        }

        #region 评价
        /// <summary>
        /// Returns an image input only when status is exactly "有" and p is not the text "0.00". For
        /// example, ("有", "12.50") yields the input, while ("有", "0.00") or any other status yields
        /// an empty string.
        /// </summary>
        public string GetP(string status, string p)
        {
            string p_info = "";
            if (status == "有" && p != "0.00")
            {
                p_info = "<input type='image' src='../Skins/image/s19.gif' border='0'  style=' border-style:none'/>";
            }
            return p_info;
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// Passes the table, the page number, a page size of 10, the column list, the key column
        /// id, the condition and the order text "hc_kind,hc_type" to DataSelect.GetData. num shows
        /// the first cell of the second table in p_select.dsTemp. Any exception is swallowed, which
        /// leaves the repeater and pager as they were.
        /// </summary>
        public void BindData(string Where)
        {
            try
            {
                DataSet ds = new DataSet();
                DataSelect p_select = new DataSelect();
                ds = p_select.GetData("MT_Hc", pageIndexNow, 10, "id,hc_ispic,hc_picpath,hc_marketprice,hc_vipprice,hc_brand,hc_des,hc_saveprice,hc_stockstatus", "id", Where, "hc_kind,hc_type");
                num.Text = p_select.dsTemp.Tables[1].Rows[0][0].ToString();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Every filter value is URL-encoded into the pager's base link, so moving
                    // between pages keeps the search. A missing value encodes to null and
                    // concatenates as an empty string.
                    this.ShowPageText = p_select.PageText("SProduct.aspx?keywords=" + Server.UrlEncode(Request["keywords"]) + "&printid=" + Server.UrlEncode(Request["printid"]) + "&hcno=" + Server.UrlEncode(Request["hcno"]) + "&brandid=" + Server.UrlEncode(Request["brandid"]) + "&classid=" + Server.UrlEncode(Request["classid"]) + "&come=" + Server.UrlEncode(Request["come"]) + "&kindname=" + Server.UrlEncode(Request["kindname"]) + "&pbrandid=" + Server.UrlEncode(Request["pbrandid"]) + "&brandpname=" + Server.UrlEncode(Request["brandpname"]) + "&printname=" + Server.UrlEncode(Request["printname"]));
                }
                else
                {
                    ShowPageText = "<font color='red' >提示：暂无任何耗材信息！</font>";
                }

                prodcutlist.DataSource = ds.Tables[0];
                prodcutlist.DataBind();

            }
            catch { }
        }
        #endregion

        #region 绑定耗材品牌
        /// <summary>
        /// Puts a "不限" (any) item with value 0 first, then one item per MT_TradeClass row. If _id
        /// is not among the items, setting SelectedValue throws and the catch leaves the list
        /// filled but unselected.
        /// </summary>
        public void BindDataBrand(string _id)
        {
            try
            {
                SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_ID,Class_Name from MT_TradeClass");
                hcBrand.Items.Clear();
                hcBrand.Items.Add(new ListItem("不限", "0"));
                while (dr.Read())
                {
                    hcBrand.Items.Add(new ListItem(dr[1].ToString(), dr[0].ToString()));
                }
                dr.Close();
                if (!string.IsNullOrEmpty(_id))
                {
                    hcBrand.SelectedValue = _id;
                }
            }
            catch { }
        }
        #endregion

        #region 绑定打印机型号
        /// <summary>
        /// Fills the pid drop-down with an any item worth 0, then the MT_Print rows with p_flag=1
        /// sorted by p_type. Preselection follows the same rule as BindDataBrand.
        /// </summary>
        public void BindDataPrint(string _id)
        {

            try
            {
                SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  id,p_type from MT_Print where  p_flag=1 order by p_type");
                pid.Items.Clear();
                pid.Items.Add(new ListItem("不限", "0"));
                while (dr.Read())
                {
                    pid.Items.Add(new ListItem(dr[1].ToString(), dr[0].ToString()));
                }
                dr.Close();
                if (!string.IsNullOrEmpty(_id))
                {
                    pid.SelectedValue = _id;
                }
            }
            catch { }
        }
        #endregion

        #region 绑定类别
        /// <summary>
        /// Fills the category drop-down as an indented tree. A row with Class_Depth d gets d-1
        /// full-width spaces, then ┝, then its name. For example, depth 3 gives two spaces, while
        /// depth 1 or less gives no indent. Rows come in the order the query returns them.
        /// </summary>
        public void BindDataKind(string _id)
        {
            //绑定是及联菜单
            try
            {
                SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_ID,Class_Name,Class_Depth from  Class where Channel_ID=1");
                hcKind.Items.Clear();
                hcKind.Items.Add(new ListItem("不限", "0"));
                while (dr.Read())
                {
                    string kongge = "";
                    string jsname = "";
                    for (int hhh = 1; hhh < Convert.ToInt32(dr["Class_Depth"]); hhh++)
                    {
                        jsname = jsname + "　";//这个是类似于全角的空格
                    }

                    kongge = jsname + "┝" + dr[1].ToString();

                    hcKind.Items.Add(new ListItem(kongge, dr[0].ToString()));
                }
                dr.Close();
                if (!string.IsNullOrEmpty(_id))
                {
                    hcKind.SelectedValue = _id;
                }
            }
            catch { }
        }
        #endregion

        #region 内容
        /// <summary>
        /// Returns the result of WebUtility.InputText(str, num). If that call throws, it returns
        /// the original str instead.
        /// </summary>
        public string GetDes(string str, int num)
        {
            try
            {
                str = WebUtility.InputText(str, num);

            }
            catch
            { }
            return str;
        }
        #endregion

        #region 搜索
        /// <summary>
        /// Only keywords needs URL-encoding; the other values come from drop-down values. kindname,
        /// pbrandid, brandpname and printname are not carried, so after a search those request
        /// values are absent.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("SProduct.aspx?printid=" + pid.SelectedValue + "&keywords=" + Server.UrlEncode(keywords.Text) + "&brandid=" + hcBrand.SelectedValue + "&classid=" + hcKind.SelectedValue+"&come=yes");
        }
        #endregion

        #region 获取搜素品牌名
        /// <summary>
        /// Returns Class_Name for an integer id. It returns an empty string when id does not parse
        /// or the lookup throws.
        /// </summary>
        public string GetBrandName(string id)
        {
            string name = "";
            try
            {
                name = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_Name from MT_TradeClass where Class_ID=" + int.Parse(id));

            }
            catch
            { }
            return name;
        }
        #endregion

        #region 商品图片(本页的 pid 是打印机下拉框)
        /// <summary>
        /// Reads the product id from the pid request value and returns one li thumbnail per
        /// MT_Propic row. It returns an empty string when pid is missing.
        /// </summary>
        public string GetPic()
        {
            System.Text.StringBuilder Str = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(Request["pid"]))
            {
                int proid = Util.GetStringToInt32(Server.UrlDecode(Request["pid"].ToString()));
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select propicUrl from MT_Propic where proid=" + proid))
                {
                    while (dr.Read())
                    {
                        Str.Append("<li><a href='/" + dr[0].ToString() + "'><img height='74' width='74' src='/" + dr[0].ToString() + "'></a></li>");
                    }
                }
            }
            return Str.ToString();
        }
        #endregion

        #region 获取类别
        /// <summary>
        /// Works like GetBrandName but looks in the Class table, returning an empty string on a
        /// non-integer id or a failed lookup.
        /// </summary>
        public string GetKindName(string _id)
        {
            string name = "";
            try
            {
                name = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_Name from Class where Class_ID=" + int.Parse(_id));

            }
            catch
            { }
            return name;
        }
        #endregion
    }
}
