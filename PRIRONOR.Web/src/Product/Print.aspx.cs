/*
 * Lists the printers of one brand, given by the pbrandid query value, and the consumables that fit
 * them. Page_Load looks up the brand name on every request. On the first request it also binds two
 * printer-category lists (kindlist and printlist) and the consumable dropdown hcs. When kindid is
 * present, the category lists and GetPrint keep only printers whose p_applytohc id list includes
 * at least one MT_Hc row of that hc_kind. GetPrint builds an HTML table of printers for one
 * category, and Button1_Click redirects to the consumable picked in hcs.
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
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using System.Text;

namespace PRIRONOR.Web.Product
{
    public partial class Print : System.Web.UI.Page
    {
        /// <summary>
        /// Set on every request, postbacks included, so Button1_Click can pass the brand name on in
        /// its redirect.
        /// </summary>
        public string brandnames = ""; //印表机品牌名
        /// <summary>
        /// Set only on the first request and only when kindname is non-empty; otherwise it stays
        /// empty.
        /// </summary>
        public string hckind = ""; //判断当前传递过来的分类是否有新色带的分类

        protected void Page_Load(object sender, EventArgs e)
        {
            // This must run before the postback check, because on a postback Button1_Click reads
            // brandnames and it would otherwise be empty.
            brandnames = GetPrintBrandName(Request["pbrandid"]);
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["kindname"]))
                {
                    hckind = Request["kindname"];
                }
                pbrand.Text = brandnames;
                // GetPKind and GetPKindAll run the same category query and differ only in the
                // control they bind, kindlist or printlist.
                GetPKind(Request["pbrandid"]);
                GetPKindAll(Request["pbrandid"]);
                // Gets the raw query values; GetBrandHcs parses the brand id and kind id itself.
                GetBrandHcs(Request["pbrandid"], Request["kindid"], Request["kindname"]);
            }
        }

        //获取品牌名称
        public string GetPrintBrandName(string _id)
        {
            string brandname = "";
            if (!string.IsNullOrEmpty(_id))
            {
                try
                {
                    // If the id is not a number, int.Parse throws and the catch leaves the brand
                    // name empty.
                    brandname = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select Class_Name from  MT_TradeClass_Sec where   Sec_Class_ID =" + int.Parse(_id));
                }
                catch { }
            }
            return brandname;
        }

        /// <summary>
        /// 打印机分类
        /// </summary>
        public void GetPKind(string _id)
        {
            // With no brand id nothing is bound, so on the first request kindlist stays empty.
            if (!string.IsNullOrEmpty(_id))
            {
                try
                {
                    // Default query: every category that has at least one printer of this brand
                    // with p_flag=1, sorted by name.
                    string strSql = "select Class_ID,Class_Name from Class where Class_ID in(select  distinct  p_kind from MT_Print where p_flag=1 and pbrand=" + int.Parse(_id) + ") order by Class_Name ";
                    // When kindid is given, the categories are narrowed to those of printers whose
                    // consumables include that kind.
                    if (!string.IsNullOrEmpty(Request["kindid"]))
                    {
                        try
                        {
                            string printids = "";
                            using (SqlDataReader dr_id = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  id,p_applytohc from MT_Print where p_flag=1 and pbrand=" + int.Parse(_id)))
                            {
                            while (dr_id.Read())
                            {
                                // p_applytohc is pasted straight into an IN clause as an id list,
                                // so rows where it is empty are skipped rather than producing
                                // "in()".
                                if (!string.IsNullOrEmpty(dr_id[1].ToString()))
                                {
                                    // Because of "top 1" the inner loop runs at most once, so each
                                    // printer id is appended at most once.
                                    SqlDataReader dr_id1 = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1  id from MT_Hc where id in(" + dr_id[1].ToString() + ") and hc_kind=" + int.Parse(Request["kindid"]));

                                    while (dr_id1.Read())
                                    {

                                        // Example: if printers 5 and 9 match, printids becomes
                                        // ",5,9".
                                        printids += "," + dr_id[0].ToString();
                                    }
                                    dr_id1.Close();
                                }
                            }
                            dr_id.Close();
                            if (!string.IsNullOrEmpty(printids))
                            {
                                if (printids.Length >= 2)
                                {
                                    // Removes the leading comma: ",5,9" becomes "5,9", and a
                                    // single match ",5" becomes "5".
                                    printids = printids.Substring(1);
                                }
                            }
                            // If no printer matched the kind, strSql keeps the unfiltered brand
                            // query instead of showing an empty list.
                            if (!string.IsNullOrEmpty(printids))
                            {
                                strSql = "select Class_ID,Class_Name from Class where Class_ID in(select distinct  p_kind from MT_Print where p_flag=1 and  id in(" + printids + ")) order by Class_Name";
                            }
                            }
                        }
                        catch { }
                    }
                    // The inner block has its own catch, so any error while narrowing falls back
                    // to binding the unfiltered category query.
                    kindlist.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql);
                    kindlist.DataBind();
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills the hcs dropdown with consumables linked to any printer of the brand, optionally
        /// limited to one hc_kind. When a kind name is given, it also adds the brand's consumables
        /// whose type name contains "墨水" or "碳粉".
        /// </summary>
        public void GetBrandHcs(string id, string _kindid, string _kindname)
        {
            try
            {
                string strhcids = "";
                // Unlike GetPKind, this query does not filter on p_flag. A missing or non-numeric
                // id throws here, and the outer catch leaves hcs unbound.
                SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select p_applytohc FROM MT_print where pbrand=" + int.Parse(id));
                while (dr.Read())
                {
                    // Joins every printer's list; for example, "1,2" and "2,3" give ",1,2,2,3".
                    if (!string.IsNullOrEmpty(dr[0].ToString())) strhcids += "," + dr[0].ToString();
                }
                dr.Close();
                if (!string.IsNullOrEmpty(strhcids))
                {
                    if (strhcids.Length >= 2)
                    {
                        strhcids = strhcids.Substring(1);
                        // After the leading comma is removed, the list (for example "1,2,2,3")
                        // goes through tblNameList.GetNoRepeatStr before it is used in the IN
                        // clause.
                        strhcids = PRIRONOR.TemplateAction.tblNameList.GetNoRepeatStr(strhcids);
                    }
                }
                // If no printer lists any consumable, the dropdown stays unbound, even if the
                // brand has consumables matching through hctobrand.
                if (!string.IsNullOrEmpty(strhcids))
                {
                    string _strwhere = "";
                    if (!string.IsNullOrEmpty(_kindname))
                    {
                        // A kind name containing "墨水" adds the 墨水 clause; any other non-empty name
                        // adds the 碳粉 clause instead.
                        if (_kindname.IndexOf("墨水") != -1)
                        {
                            _strwhere = "  or (hc_type like '%墨水%'   and  hctobrand=@pbrandid)";
                        }
                        else
                        {
                            _strwhere = "  or  (hc_type like '%碳粉%'   and  hctobrand=@pbrandid)";
                        }
                    }

                    string strSql = "select id, hc_type from MT_Hc where id in(" + strhcids + ")  " + _strwhere + "  order by hc_kind,hc_type";
                    if (!string.IsNullOrEmpty(_kindid))
                    {
                        // SQL AND binds tighter than OR, so hc_kind narrows only the IN branch.
                        // Rows matched by the appended OR clause are listed whatever their
                        // hc_kind.
                        strSql = "select id, hc_type from MT_Hc where hc_kind=" + int.Parse(_kindid) + " and  id in(" + strhcids + ")  " + _strwhere + " order by  hc_kind,hc_type";
                    }
                    // @pbrandid comes from the query string, not from the id argument. It is added
                    // even when _strwhere does not use it.
                    SqlParameter[] parms = new SqlParameter[] { new SqlParameter("@pbrandid", Request["pbrandid"] ?? "") };
                    hcs.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, parms);
                    // The dropdown shows hc_type and posts back the MT_Hc id, which Button1_Click
                    // reads as SelectedValue.
                    hcs.DataTextField = "hc_type";
                    hcs.DataValueField = "id";
                    hcs.DataBind();
                }
            }
            catch { }
        }

        /// <summary>
        /// 显示打印机分类(工具条)
        /// </summary>
        public void GetPKindAll(string _id)
        {
            // Uses the same category query and kindid narrowing as GetPKind, but binds the result
            // to the printlist repeater instead of kindlist.
            if (!string.IsNullOrEmpty(_id))
            {
                try
                {
                    string strSql = "select Class_ID,Class_Name from Class where Class_ID in(select distinct p_kind from MT_Print where p_flag=1 and pbrand=" + int.Parse(_id) + ") order by Class_Name ";
                    if (!string.IsNullOrEmpty(Request["kindid"]))
                    {
                        try
                        {
                            string printids = "";
                            using (SqlDataReader dr_id = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  id,p_applytohc from MT_Print where p_flag=1 and pbrand=" + int.Parse(_id)))
                            {
                            while (dr_id.Read())
                            {
                                if (!string.IsNullOrEmpty(dr_id[1].ToString()))
                                {
                                    SqlDataReader dr_id1 = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1  id from MT_Hc where id in(" + dr_id[1].ToString() + ") and hc_kind=" + int.Parse(Request["kindid"]));

                                    while (dr_id1.Read())
                                    {

                                        printids += "," + dr_id[0].ToString();
                                    }
                                    dr_id1.Close();
                                }
                            }
                            dr_id.Close();
                            if (!string.IsNullOrEmpty(printids))
                            {
                                if (printids.Length >= 2)
                                {
                                    printids = printids.Substring(1);
                                }
                            }
                            if (!string.IsNullOrEmpty(printids))
                            {
                                strSql = "select Class_ID,Class_Name from Class where Class_ID in(select distinct  p_kind from MT_Print where p_flag=1 and  id in(" + printids + ")) order by Class_Name";
                            }
                            }
                        }
                        catch { }
                    }
                    printlist.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql);
                    printlist.DataBind();
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns an HTML table of this brand's printers in category _classID, three per row. An
        /// empty _classID gives an empty string.
        /// </summary>
        public string GetPrint(string _classID)
        {
            System.Text.StringBuilder outPut = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(_classID))
            {
                try
                {
                    // Both _classID and the pbrandid query value are parsed here. If either fails,
                    // the catch skips the table rows but the closing markup is still appended.
                    string strSql = "select  id,p_type,pbrand from  MT_Print where p_flag=1 and  p_kind=" + int.Parse(_classID) + " and pbrand=" + int.Parse(Request["pbrandid"]) + " order by p_type";

                    // Applies the same kindid narrowing as GetPKind, but here it limits the
                    // printers themselves to the matching ids.
                    if (!string.IsNullOrEmpty(Request["kindid"]))
                    {
                        try
                        {
                            string printids = "";
                            using (SqlDataReader dr_id = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  id,p_applytohc from MT_Print where p_flag=1 and pbrand=" + int.Parse(Request["pbrandid"])))
                            {
                            while (dr_id.Read())
                            {
                                if (!string.IsNullOrEmpty(dr_id[1].ToString()))
                                {
                                    using (SqlDataReader dr_id1 = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1  id from MT_Hc where id in(" + dr_id[1].ToString() + ") and hc_kind=" + int.Parse(Request["kindid"])))
                                    {

                                    while (dr_id1.Read())
                                    {

                                        printids += "," + dr_id[0].ToString();
                                    }
                                    dr_id1.Close();
                                    }
                                }
                            }
                            dr_id.Close();
                            if (!string.IsNullOrEmpty(printids))
                            {
                                if (printids.Length >= 2)
                                {
                                    printids = printids.Substring(1);
                                }
                            }
                            if (!string.IsNullOrEmpty(printids))
                            {
                                strSql = "select  id,p_type,pbrand from  MT_Print where p_flag=1 and  p_kind=" + int.Parse(_classID) + " and pbrand=" + int.Parse(Request["pbrandid"]) + "  and  id in(" + printids + ") order by p_type";
                            }
                            }
                        }
                        catch { }
                    }

                    using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql))
                    {
                    // s counts cells starting at 1; after every third cell the row is closed and a
                    // new one is opened.
                    int s = 1;
                    outPut.Append("<table border='0' width='100%'  style='border:solid 1px #DCDCDC;padding:2px 2px 2px 5px' bgcolor='#FCFCFC' cellpadding='0' cellspacing='0'><tr>");
                    while (dr.Read())
                    {
                        outPut.Append("<td width='33%' height='22' style='word-break: break-all;' onmouseover=\"this.style.backgroundColor='#E6E6E6';this.style.cursor='hand';\"  onmouseout=\"this.style.backgroundColor='#FCFCFC'; \">");
                        // The link passes the brand id, printer id, brand label text, printer type
                        // and kindid to SProduct.aspx; only kindid is URL-encoded.
                        outPut.Append("<a href='SProduct.aspx?pbrandid=" + dr[2].ToString() + "&printid=" + dr[0].ToString() + "&brandpname=" + pbrand.Text + "&printname=" + dr[1].ToString() + "&classid=" + Server.UrlEncode(Request["kindid"]) + "' class='classstyle1'>");
                        outPut.Append(dr[1].ToString());
                        outPut.Append("</a>");
                        outPut.Append("</td>");
                        // Example: with 7 printers, rows close after cells 3 and 6, and cell 7
                        // stays in an open row that the footer closes.
                        if (s % 3 == 0)
                        {
                            outPut.Append("</tr><tr>");
                        }
                        s++;
                    }
                    dr.Close();
                    }
                }
                catch { }
                // Appended whenever _classID is non-empty, even after a failed query, so the table
                // is always closed with a Top link row.
                outPut.Append("</tr><tr><td colspan='3' align='right' >[<a href='#top' style='color:red'>Top</a>]</td></table>");
            }
            return outPut.ToString();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // If nothing is selected, no redirect happens and the page just re-renders.
            if (!string.IsNullOrEmpty(hcs.SelectedValue))
            {
                // brandnames was filled again in Page_Load on this postback, so the brand name is
                // available for the redirect.
                Response.Redirect("ProductInfo.aspx?id=" + hcs.SelectedValue + "&brandpname=" + Server.UrlEncode(brandnames) + "&onlybrand=1");
            }
        }
    }
}
