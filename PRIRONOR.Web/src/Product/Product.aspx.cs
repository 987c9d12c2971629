/*
 * Lists MT_Hc records five per page, optionally filtered by a keywords substring match on hc_type,
 * hc_type1 or hc_typeold. Page_Load reads the page number and builds strWhere, then on first load
 * only calls BindData. BindData runs the paged query through Pager, binds prodcutlist, shows the
 * record count and builds pager links that carry the keywords. The other public methods return
 * strings for the markup: a class name from MT_TradeClass or Class, buy-button markup, or
 * shortened text.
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
    public partial class Product : System.Web.UI.Page
    {
        /// <summary>
        /// Base filter; the keyword condition is appended with a leading and.
        /// </summary>
        public string strWhere = "hc_flag=1";
        public int pageIndexNow = 1;
        public string ShowPageText = "";

        

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 获取页码
            // Only the query string is read for the page number. A non-numeric value falls back to
            // 1.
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
            #endregion           

            #region  查询带关键字
            if (!string.IsNullOrEmpty(Request["keywords"]))
            {
                // The search box echo is HTML-encoded, while the SQL fragment uses replaceStr's
                // output instead.
                getkey.Text = HttpUtility.HtmlEncode(Request["keywords"]);
                string keyword = WebUtility.replaceStr(Request["keywords"]);
                strWhere = strWhere + " and (hc_type like '%" + keyword + "%'  or hc_type1 like '%" + keyword + "%' or hc_typeold like '%" + keyword + "%')";
            }
            #endregion

            #region 填充搜索框
            if (!Page.IsPostBack)
            {
                BindData(strWhere);
            }
            #endregion

        }

        #region 获取搜素品牌名
        /// <summary>
        /// Returns the MT_TradeClass name for a numeric id. When parsing or the query throws, it
        /// returns the empty string.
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

        #region 获取类别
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

        #region 评价
        /// <summary>
        /// Returns the buy-button markup only when status is the text 有 and p is not 0.00;
        /// otherwise it returns an empty string.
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
        public void BindData(string Where)
        {
            try
            {
                Pager p_sel = new Pager();
                DataSet ds = new DataSet();
                ds = p_sel.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Hc", "*", "id", 5, pageIndexNow, 1, Where);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Pager links keep the keywords. When there are none, UrlEncode of null adds
                    // nothing after keywords=.
                    this.ShowPageText = p_sel.PageText("Product.aspx?keywords=" + Server.UrlEncode(Request["keywords"]));
                }
                else
                {
                    ShowPageText = "<font color='red' >提示：暂无任何信息！【<a href='SProduct.aspx?come=yes'>高级搜索</a>】</font>";
                }

                prodcutlist.DataSource = ds;
                prodcutlist.DataBind();

                // Any exception earlier in the try skips the binding and this count.
                num.Text = p_sel.RecordCount.ToString();
            }
            catch { }
        }
        #endregion

        #region 内容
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
    }
}
