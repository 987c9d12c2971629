/*
 * Renders a product detail page and handles "add to favorites" requests sent to the same page. On
 * the first request with an id query value, BindData binds that product row to the buyhc repeater
 * and builds a banner from the brandpname and printname query values. BindDataP then collects the
 * active printers whose applicable-product list contains that id and binds their printer kinds to
 * plist. GetPrints and GetHcToHc return HTML tables of links, three cells per row, for a kind and
 * a comma-separated id list. The favorite branch runs on any request that carries pid, pname,
 * price and vipprice, including postbacks.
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
namespace PRIRONOR.Web.Product
{
    using PRIRONOR.BLL;

    public partial class ProductInfo : System.Web.UI.Page
    {
        public string picpath = "";
        /// <summary>
        /// Comma-separated printer ids built by BindDataP, for example "3,7,12", the same shape
        /// GetPrints expects in its _prints argument.
        /// </summary>
        public string printlist = "";
        public string hcname = "";
        public string hckindname = "";
        public string hckindid = "";
        public string favhref = "";
        /// <summary>
        /// Set by BindDataHcToHc to the raw hctohc column, the comma-separated id list shape that
        /// GetHcToHc takes.
        /// </summary>
        public string hctohclist = "";
        /// <summary>
        /// HTML banner set by BindData; the query values are HTML-encoded before being placed in
        /// it.
        /// </summary>
        public string brandandprint = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on the first request, so postbacks keep the bound controls from
            // view state and do not query again.
            if ((!IsPostBack))
            {
                if ((!string.IsNullOrEmpty(Request["id"])))
                {
                    this.BindData(Request["id"]);
                    this.BindDataP(Request["id"]);
                }
            }
            //Fav
            if (!string.IsNullOrEmpty(Request["pid"]) && !string.IsNullOrEmpty(Request["pname"]) && !string.IsNullOrEmpty(Request["price"]) && !string.IsNullOrEmpty(Request["vipprice"]))
            {
                // Adding a favorite needs the userid cookie; without it the user is sent to the
                // login page instead.
                if (!string.IsNullOrEmpty(Cookie.getCookie(0, "userid")))
                {
                    this.FavAction(Request["pid"], Request["pname"], Request["price"], Request["vipprice"], Cookie.getCookie(0, "userid"));
                }
                else
                {
                    Response.Redirect("../User/Login.aspx");
                }
            }
        }
        //Fav

        public void FavAction(string pid, string pname, string price, string vipprice, string uid)
        {
            // Each input is passed through a WebUtility helper before it is used in SQL or stored.
            pid = WebUtility.replaceStr(pid);
            pname = WebUtility.replaceTextareaStr(pname);
            price = WebUtility.replaceTextareaStr(price);
            vipprice = WebUtility.replaceTextareaStr(vipprice);
            bool isFav = false;
            SqlDataReader sqldr;
            // int.Parse is not guarded here, so a non-numeric pid or uid throws out of Page_Load.
            // Any returned row marks the product as already favorited.
            sqldr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, " select  id from MT_Fav where pid=" + int.Parse(pid) + " and uid=" + int.Parse(uid), null);
            while (sqldr.Read())
            {
                isFav = true;
            }
            // The reader is closed before the insert so that it does not hold its connection
            // during the next command.
            sqldr.Close();
            if (!isFav)
            {
                string strsql;
                string[] MessageID = new string[6];
                strsql = "insert into MT_Fav(pid,uid,pname,adddate,price,vipprice)values(@pid,@uid,@pname,@adddate,@price,@vipprice)";
                SqlParameter[] para = {
                                        new SqlParameter("@pid",SqlDbType.Int),
                                        new SqlParameter("@uid",SqlDbType.Int),
                                        new SqlParameter("@pname",SqlDbType.VarChar,30),     
                                        new SqlParameter("@adddate",SqlDbType.DateTime),
                                        new SqlParameter("@price",SqlDbType.VarChar),
                                        new SqlParameter("@vipprice",SqlDbType.VarChar),

                                    };
                para[0].Value = int.Parse(pid);
                para[1].Value = int.Parse(uid);
                para[2].Value = pname;
                // Stores today's date as a short date string, so the time of day is dropped.
                para[3].Value = System.DateTime.Now.ToShortDateString();
                para[4].Value = price;
                para[5].Value = vipprice;
                int num;
                num = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strsql, para);
                // ExecuteNonQuery returns the affected row count, and any value above -1,
                // including 0, takes the success branch.
                if (num > -1)
                {
                    string scriptInfo = "添加入收藏夹成功！";
                    // Rebuilds the return URL from the current query, for example brandpname=X,
                    // printname=Y, id=5 gives "ProductInfo.aspx?brandpname=X&printname=Y&id=5",
                    // and passes it with the message to showAndGo.
                    MessageID = new string[] { "ProductInfo.aspx?brandpname=", Request["brandpname"], "&printname=", Request["printname"], "&id=", Request["id"] };
                    PRIRONOR.Common.alert.showAndGo(scriptInfo, string.Concat(MessageID));
                }
                else
                {
                    string scriptInfo = "添加入收藏夹失败！";
                    MessageID = new string[] { "ProductInfo.aspx?brandpname=", Request["brandpname"], "&printname=", Request["printname"], "&id=", Request["id"] };
                    PRIRONOR.Common.alert.showAndGo(scriptInfo, string.Concat(MessageID));
                }
            }
            else
            {
                // This message is used when the existence check found a row, so no insert is
                // attempted.
                string scriptInfo = "抱歉！你已经收藏过该商品了！";
                string[] MessageID = new string[] { "ProductInfo.aspx?brandpname=", Request["brandpname"], "&printname=", Request["printname"], "&id=", Request["id"] };
                PRIRONOR.Common.alert.showAndGo(scriptInfo, string.Concat(MessageID));
            }
        }

        public void BindData(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    if (!string.IsNullOrEmpty(Request["brandpname"]) && !string.IsNullOrEmpty(Request["printname"]))
                    {
                        // This banner shows when both the brand and the printer name are present.
                        this.brandandprint = "<font color='#388BC1' style='font-size:14px;font-weight:bold'>适用于打印机：" + HttpUtility.HtmlEncode(Request["brandpname"]) + "-->" + HttpUtility.HtmlEncode(Request["printname"]) + "</font>";
                    }
                    if (!string.IsNullOrEmpty(Request["brandpname"]))
                    {
                        // Because onlybrand=1 is checked after the first banner is set, it
                        // replaces that banner with a brand-only one.
                        if (Request["onlybrand"] == "1")
                        {
                            brandandprint = "<font color='#388BC1' style='font-size:14px;font-weight:bold'>适用于：<font color='red'>" + HttpUtility.HtmlEncode(Request["brandpname"]) + "</font>品牌打印机的耗材</font>";
                        }
                    }
                    // If _id is not numeric, or the query fails, the empty catch leaves buyhc
                    // unbound and the page renders without the product.
                    buyhc.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1  * from MT_Hc where id=" + int.Parse(_id), null);
                    buyhc.DataBind();
                }
            }
            catch { }
        }

        public string GetBrandName(string id)
        {
            string name = "";
            try
            {
                // When no row matches, the cast gives null. Any exception, such as a non-numeric
                // id or a DBNull value, leaves the empty string.
                name = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_Name from MT_TradeClass where Class_ID=" + int.Parse(id), null);
            }
            catch { }
            return name;
        }

        public string GetKindName(string _id)
        {
            string name = "";
            try
            {
                // Same lookup as GetBrandName, but against the Class table.
                name = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_Name from Class where Class_ID=" + int.Parse(_id), null);
            }
            catch { }
            return name;
        }

        public void BindDataP(string _hcid)
        {
            if ((!string.IsNullOrEmpty(_hcid)))
            {
                try
                {
                    SqlDataReader sqldrp;
                    // All active printers are read, and the match against _hcid is done in memory,
                    // row by row.
                    sqldrp = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select id,p_applytohc from MT_Print where  p_flag=1", null);
                    using (sqldrp)
                    while (sqldrp.Read())
                    {
                        // Commas are wrapped around both sides so that only whole entries match.
                        // For example, "15,5,7" becomes ",15,5,7," and contains ",5,", while "15"
                        // alone would not match an id of 5.
                        if ((("," + sqldrp[1].ToString() + ",").IndexOf("," + _hcid + ",") != -1))
                        {
                            // Each match adds a leading comma, and that comma is stripped below,
                            // so ",3,7" becomes "3,7".
                            printlist += "," + sqldrp[0].ToString();
                        }
                    }
                    sqldrp.Close();
                    if (!string.IsNullOrEmpty(printlist))
                    {
                        if (!(printlist.Length < 2))
                        {
                            printlist = printlist.Substring(1);
                        }
                    }
                }
                catch { }
                if (!string.IsNullOrEmpty(printlist))
                {
                    try
                    {
                        // Binds the distinct kinds of the matched printers, ordered by name. The
                        // printer ids are concatenated into the IN clause, so printlist must hold
                        // only comma-separated integers.
                        plist.DataSource = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_ID,Class_Name from Class where Class_ID in(select distinct p_kind from MT_Print where id in(" + printlist + ")) order by Class_Name", null);
                        plist.DataBind();
                    }
                    catch { }
                }
                else
                {
                    // The printer panel is hidden when no printer matched or when the lookup
                    // failed.
                    printpanel.Visible = false;
                }
            }
        }

        /// <summary>
        /// Returns an empty string if either argument is empty. If an exception occurs partway
        /// through, it returns whatever HTML was appended before the failure.
        /// </summary>
        public string GetPrints(string _pkindid, string _prints)
        {
            System.Text.StringBuilder strhtml = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(_pkindid))
            {
                if (!string.IsNullOrEmpty(_prints))
                {
                    try
                    {
                        SqlParameter[] kindpara = { new SqlParameter("@pkind", _pkindid) };
                        // The kind is passed as a parameter, but _prints goes straight into the IN
                        // clause, so it must be a comma-separated list of integers.
                        SqlDataReader sqldrp = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  id,p_type,pbrand from  MT_Print where p_flag=1 and p_kind=@pkind and  id in(" + _prints + ") order by p_type", kindpara);
                        int index = 1;
                        strhtml.Append("<table border='0' width='100%'  style='border:solid 1px #DCDCDC;padding:2px 2px 2px 5px' bgcolor='#FCFCFC' cellpadding='0' cellspacing='0'><tr>");
                        while (sqldrp.Read())
                        {
                            strhtml.Append("<td width='33%' height='22' style='word-break: break-all;' onmouseover=\"this.style.backgroundColor='#DDDBDC';this.style.cursor='hand';\"  onmouseout=\"this.style.backgroundColor='#FCFCFC'; \">");
                            string strbrand = "";
                            try
                            {
                                SqlParameter[] brandpara = { new SqlParameter("@secid", sqldrp[2].ToString()) };
                                // Runs a separate query for each printer row to get its brand
                                // name; if that lookup fails, the brand is left empty in the link.
                                strbrand = (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  Class_Name from MT_TradeClass_Sec where  Sec_Class_ID=@secid", brandpara);
                            }
                            catch { }
                            // Each printer links to SProduct.aspx with its id, its type as
                            // printname, and its brand as brandpname.
                            strhtml.Append("<a href='SProduct.aspx?printid=" + sqldrp[0].ToString() + "&printname=" + sqldrp[1].ToString() + "&brandpname=" + strbrand + "' class='aself'>");
                            strhtml.Append(sqldrp[1].ToString());
                            strhtml.Append("</a>");
                            strhtml.Append("</td>");
                            // A row is closed after every third cell, at index 3, 6 and so on.
                            // With exactly 3 or 6 printers, an empty row pair is left just before
                            // the closing tag.
                            if ((index % 3 == 0))
                            {
                                strhtml.Append("</tr><tr>");
                            }
                            index = index + 1;
                        }
                        sqldrp.Close();
                        strhtml.Append("</tr></table>");
                    }
                    catch { }
                }
            }
            return strhtml.ToString();
        }

        public void BindDataHcToHc(string _hcid)
        {
            if ((!string.IsNullOrEmpty(_hcid)))
            {
                try
                {
                    SqlDataReader sqldrp;
                    SqlParameter[] idpara = { new SqlParameter("@id", _hcid) };
                    // If several rows were returned, the last non-empty hctohc value would win; a
                    // row with an empty value leaves hctohclist unchanged.
                    sqldrp = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select hctohc from MT_Hc where  hc_flag=1 and id=@id", idpara);
                    while (sqldrp.Read())
                    {
                        if (!string.IsNullOrEmpty(sqldrp[0].ToString()))
                        {
                            hctohclist = sqldrp[0].ToString();
                        }
                    }
                    sqldrp.Close();
                }
                catch { }
            }
        }

        public string GetHcToHc(string _kindid, string _hcs)
        {
            System.Text.StringBuilder strhtml = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(_kindid))
            {
                if (!string.IsNullOrEmpty(_hcs))
                {
                    try
                    {
                        SqlParameter[] kindpara = { new SqlParameter("@kind", _kindid) };
                        // Same three-per-row layout as GetPrints, but only active products of the
                        // given kind are listed, each linking back to this page by id.
                        SqlDataReader sqldrp = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select  id,hc_type from  MT_Hc where hc_flag=1 and  hc_kind=@kind and  id in(" + _hcs + ")", kindpara);
                        int index = 1;
                        strhtml.Append("<table border='0' width='100%'  style='border:solid 1px #DCDCDC;padding:2px 2px 2px 5px' bgcolor='#FCFCFC' cellpadding='0' cellspacing='0'><tr>");
                        while (sqldrp.Read())
                        {
                            strhtml.Append("<td width='33%' height='22' style='word-break: break-all;' onmouseover=\"this.style.backgroundColor='#DDDBDC';this.style.cursor='hand';\"  onmouseout=\"this.style.backgroundColor='#FCFCFC'; \">");
                            strhtml.Append("<a href='ProductInfo.aspx?id=" + sqldrp[0].ToString() + "' class='aself'>");
                            strhtml.Append(sqldrp[1].ToString());
                            strhtml.Append("</a>");
                            strhtml.Append("</td>");
                            if ((index % 3 == 0))
                            {
                                strhtml.Append("</tr><tr>");
                            }
                            index = index + 1;
                        }
                        sqldrp.Close();
                        strhtml.Append("</tr></table>");
                    }
                    catch { }
                }
            }
            return strhtml.ToString();
        }


    }
}
