/*
 * Lists products from the MT_Pro table one page at a time, filtered by the query string. Page_Load
 * reads the page number, then adds a condition to strWhere for each of classid, keywords, pinpaiid
 * and proprice, and writes matching text to getkey. On the first request, BindData fetches the
 * current page with that filter and the brand list is bound from MT_band. GetP and GetDes are
 * helpers that return text for row output.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
 
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
 
using System.Data.SqlClient;
using PRIRONOR.Web.controls;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.Product
{
    public class Pro : System.Web.UI.Page
    {
        protected allHead allHead1;
        protected Left Left1;
        protected Label getkey;
        protected Label num;
        protected Repeater prodcutlist;
        protected Repeater listpinpai;
        protected allBottom allBottom1;

        /// <summary>
        /// Starts with flag=1 so that every later filter can be appended beginning with " and".
        /// </summary>
        public string strWhere = "flag=1";
        public int pageIndexNow = 1;
        public string ShowPageText = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or non-numeric page value falls back to page 1. pageIndexNow must be set
            // before BindData reads it.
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

            getkey.Text = "--" + Server.HtmlEncode(Request["kindname"]);
            if (!String.IsNullOrEmpty(Request["classid"]))
            {
               try
               {
                  // The class id goes through int.Parse twice, so a non-integer value throws and
                  // the empty catch leaves strWhere unchanged. The subquery finds classes whose
                  // pipe-separated Class_Path contains the id. For classid 5, Str gives a padded
                  // "5" and Ltrim strips it to "5", so '|5|' is found in '|1|5|9|' but not in
                  // '|15|'.
                  strWhere += " and  (pro_kind=" + int.Parse(Request["classid"]) + "or pro_kind in(select Class_ID from Class where  CHARINDEX('|'+Ltrim(Str("+int.Parse(Request["classid"])+"))+'|','|'+Class_Path+'|',0)<>0))";
               }
               catch{ 
               }
            }
            if (!String.IsNullOrEmpty(Request["keywords"]))
            {
                getkey.Text = Server.HtmlEncode(Request["keywords"]);
                // Doubling single quotes keeps a quote in the keyword from ending the LIKE string
                // literal.
                string _key = WebUtility.replaceStr(Request["keywords"]).Replace("'", "''");
                // The keyword matches if it occurs anywhere in the type, brand name or pro_type1
                // column.
                strWhere += " and (pro_type like '%" + _key + "%'  or pro_brandName like '%" + _key + "%'  or pro_type1 like  '%" + _key + "%'  )";
            }
            if (Util.GetStringToInt32(Request["pinpaiid"]) > 0)
            {
                strWhere = strWhere + " and bandID=" + Util.GetStringToInt32(Request["pinpaiid"]);
            }
            // Values 1 to 6 pick a vip price band and append its label to getkey; any other value
            // adds no price filter. Band 1 needs a price above 0, so zero-priced products fall
            // outside every band.
            switch (Util.GetStringToInt32(Request["proprice"]))
            {
                case 1:
                    strWhere += " and pro_vipprice>0 and pro_vipprice<50";
                    getkey.Text += " 价格0-49";
                    break;
                case 2:
                    strWhere += " and pro_vipprice>=50 and pro_vipprice<100";
                    getkey.Text += " 价格50-99";
                    break;
                case 3:
                    strWhere += " and pro_vipprice>=100 and pro_vipprice<150";
                    getkey.Text += " 价格100-149";
                    break;
                case 4:
                    strWhere += " and pro_vipprice>=150 and pro_vipprice<200";
                    getkey.Text += " 价格150-199";
                    break;
                case 5:
                    strWhere += " and pro_vipprice>=200 and pro_vipprice<400";
                    getkey.Text += " 价格200-399";
                    break;
                case 6:
                    strWhere += " and pro_vipprice>=400";
                    getkey.Text += " 价格400以上";
                    break;
            }
            // The filter is rebuilt on every request, but the database is queried and the lists
            // are bound only on the first load, not on postbacks.
            if (!Page.IsPostBack)
            {
                BindData(strWhere);
                listpinpai.DataSource = SqlHelper.ExecuteDataSet("select ID,bandName from MT_band ");
                listpinpai.DataBind();
            }
        }

        public string GetP(string status, string p)
        {
            string pp = "";
            // Both checks compare strings, so a price written as "0" rather than "0.00" still
            // yields the image button markup.
            if (status == "1" && p != "0.00")
            {
                pp = "<input type='image' src='../Skins/image/s19.gif' border='0'  style=' border-style:none'/>";
            }
            return pp;
        }
        public void BindData(string Where)
        {
            // Any failure, including a missing count table, is swallowed. The list is then left
            // unbound and ShowPageText keeps its previous value.
            try
            {
                DataSet ds = new DataSet();
                DataSelect dbds = new DataSelect();
                // The filter built in Page_Load is passed as Where, and pageIndexNow selects which
                // page is returned.
                ds = dbds.GetData("MT_Pro", pageIndexNow, 6, "pro_id,pro_type,pro_brandName,pro_price,pro_vipprice,pro_des,status,pro_ispic,pro_picpath", "pro_id", Where, "pro_type");
                // The total count is read from the first cell of the second table in dbds.dsTemp
                // after GetData has run.
                num.Text = dbds.dsTemp.Tables[1].Rows[0][0].ToString();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Paging links carry classid, kindname, proprice and pinpaiid, URL-encoded, so
                    // those filters stay applied on other pages.
                    ShowPageText = dbds.PageText("Pro.aspx?classid=" + Server.UrlEncode(Request["classid"]) + "&kindname=" + Server.UrlEncode(Request["kindname"]) + "&proprice=" + Server.UrlEncode(Request["proprice"]) + "&pinpaiid=" + Server.UrlEncode(Request["pinpaiid"]));
                }
                else
                {
                    ShowPageText = "<font color='red' >提示：暂无任何产品信息！</font>";
                }
                prodcutlist.DataSource = ds.Tables[0];
                prodcutlist.DataBind();


            }
            catch
            {


            }
        }

        public string GetDes(string str, int num)
        {
            try
            {
                // If InputText throws, the input is returned unchanged.
                str = PRIRONOR.Web.WebUtility.InputText(str, num);
            }
            catch
            {
            }
            return str;
        }
    }
}
