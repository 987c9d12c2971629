/*
 * Ranks product brands by units sold or by sales amount, with optional brand and date filters read
 * from the query string. On the first request Page_Load fills the brand list, then InitBindData
 * builds the WHERE and ORDER BY text, loads one ranked row per bandID and binds a page of 20 to
 * the repeater. intsum and SpaceVal apply the same date conditions to total one brand, both
 * through ExecuteDateScalar. The search button only redirects with new query values, so every
 * filter change arrives as a fresh first request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction; 
using System.Data.SqlClient;
using PRIRONOR.DBUtility;

   namespace PRIRONOR.Web.admin.Counter
{
    public partial class statiproband : PageBase
    {

        public string price = string.Empty;   

        public string texts=string.Empty;
        public string orders = string.Empty;   
        public string classID=string.Empty;
        public string channelBar =string.Empty;
        public int pageIndexNow =1;
        public int j=0; 
        public string ShowPageText=string.Empty;
        public string action=string.Empty;
  
        public string caseName=string.Empty;  
        /// <summary>
        /// The full ranked result, one row per brand; its row count also sets the number of pager
        /// links.
        /// </summary>
        public DataTable ds = new DataTable();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindDataDropDownList();
                InitBindData();
            }
        }


        public void BindDataDropDownList()
        {
            createDate.Attributes.Add("onblur", "checkDateTime(this)"); 
            createDate_text.Attributes.Add("onblur", "checkDateTime(this)"); 
      
            string Udsql="select ID,bandName from MT_band where ID>0"; 
            brandnameList.Items.Clear();
            using (SqlDataReader reader = SqlHelper.ExecuteReader(Udsql +" order by ID"))
            {
                // The placeholder has value 0, which addArtBtn_Click reads as no brand chosen.
                brandnameList.Items.Add(new ListItem("请选择商品品牌", "0"));
                while (reader.Read())
                { 
                    brandnameList.Items.Add(new ListItem(reader["bandName"].ToString(), reader["ID"].ToString()));
                }
            }
        }

        //绑定数据
        public void InitBindData()
        {
            string where = " where o_PID<>0";
            string pa = string.Empty ;
            string dateWhere = string.Empty;
            //如果传递了品牌，按品牌统计
            if (!string.IsNullOrEmpty(Request["kinid"]))
            {
                where = where + " and bandID=" + Util.GetStringToInt32(Request["kinid"]);

                // Setting SelectedValue to a value not in the list throws, so the brand is only
                // selected when it exists.
                if (brandnameList.Items.FindByValue(Request["kinid"]) != null)
                {
                    brandnameList.SelectedValue = Request["kinid"];
                }
                // pa collects the filters as '&name=value' pairs so the ranking links and pager
                // links keep the current filters.
                pa = pa + "&kinid=" + HttpUtility.UrlEncode(Request["kinid"]);
            }
             
            if (!string.IsNullOrEmpty(Request["dataUp"]))
            {   
                createDate.Text =Request["dataUp"]; 
                // Inclusive start: a row counts if it is later than the start value or on the same
                // day, since Dateadd(day,Datediff(day,0,x),0) cuts o_AddDate to midnight of its
                // day.
                dateWhere = dateWhere + " and (o_AddDate>@dataUp or Dateadd(day,Datediff(day,0, o_AddDate),0)=@dataUp)";
                pa =pa+ "&dataUp=" + HttpUtility.UrlEncode(Request["dataUp"]);
            }

            if (!string.IsNullOrEmpty(Request["datadow"]))
            {
                createDate_text.Text = Request["datadow"];
                // Inclusive end: a row added at 09:30 on the end day is later than @datadow, which
                // is midnight, yet its truncated day equals @datadow, so it is kept.
                dateWhere = dateWhere + " and (o_AddDate<@datadow or Dateadd(day,Datediff(day,0, o_AddDate),0)=@datadow)";
                pa = pa + "&datadow=" + HttpUtility.UrlEncode(Request["datadow"]);
            }


            if (!string.IsNullOrEmpty(Request["Space"]))
            {
                price = "<a href='?price=up" + pa + "'>品牌销售量排行</a> | <a href='?Space=up" + pa + "' style='color: #FF6600'>品牌销售额排行</a>";
                // The subquery is left open so the date conditions can follow; the statement below
                // closes it. Space switches the ranking to price times quantity.
                orders = "order by (select sum(o_PPrice*o_PSum) from sysmcartBody where bandID=bodys.bandID" + dateWhere;
            }
            else
            {
                price = "<a style='color: #FF6600' href='?price=up" + pa + "'>品牌销售量排行</a> | <a href='?Space=up" + pa + "'>品牌销售额排行</a>";
                orders = "order by (select sum(o_PSum) from sysmcartBody where bandID=bodys.bandID" + dateWhere;
            }



            // Appending ') desc' closes the subquery and sorts descending, and the next ')' closes
            // over(, so row_number 1 is the brand with the largest total.
            string _sql = "SELECT row_number() over(" + orders + ") desc"
                        + ") as row_number,bandID FROM sysmcartBody as bodys " + where + " GROUP BY bandID";

           
            DBUtility.Pager pager = new DBUtility.Pager("", 20, Request["page"]);
            // Both parameters are always sent, empty when absent, because the SQL names them only
            // when the matching query value is present.
            SqlParameter[] parms =
            {
                new SqlParameter("@dataUp", Request["dataUp"] ?? string.Empty),
                new SqlParameter("@datadow", Request["datadow"] ?? string.Empty)
            };
            ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, _sql, parms).Tables[0];
            // All ranked rows are loaded; the pager gets the page number and size 20 to choose
            // what the repeater shows.
            articles.DataSource = pager.GetPagedTable(ds ,Util.GetStringToInt32(Request["page"]), 20);
            articles.DataBind();
            if (articles.Items.Count > 0)
            {
                // Pager links come from the page URL plus pa, so paging keeps the filters, and
                // from the total row count.
                ShowPageText = pager.PageHrefByDataTable("statiproband.aspx?" + pa, ds.Rows.Count);
            } 
            else
            {
                texts = "未找到相关记录";
            }
        }


        /// <summary>
        /// Total units for one brand under the same date conditions as the ranking; the ID is
        /// converted to an integer before it joins the SQL.
        /// </summary>
        public int intsum(string pid)
        {
            string where = " bandID=" + Util.GetStringToInt32(pid);

            if (!string.IsNullOrEmpty(Request["dataUp"]))
            {
                where = where + " and (o_AddDate>@dataUp or Dateadd(day,Datediff(day,0, o_AddDate),0)=@dataUp)";
            }

            if (!string.IsNullOrEmpty(Request["datadow"]))
            {
                where = where + " and (o_AddDate<@datadow or Dateadd(day,Datediff(day,0, o_AddDate),0)=@datadow)";
            }

            return Util.GetStringToInt32(ExecuteDateScalar("select sum(o_PSum) from sysmcartBody where " + where));
        }

        public string SpaceVal(string pid)
        {
            string where = " bandID=" + Util.GetStringToInt32(pid);

            if (!string.IsNullOrEmpty(Request["dataUp"]))
            {
                where = where + " and (o_AddDate>@dataUp or Dateadd(day,Datediff(day,0, o_AddDate),0)=@dataUp)";
            }

            if (!string.IsNullOrEmpty(Request["datadow"]))
            {
                where = where + " and (o_AddDate<@datadow or Dateadd(day,Datediff(day,0, o_AddDate),0)=@datadow)";
            }
            string sum = string.Empty;
            sum = ExecuteDateScalar("select sum(o_PPrice*o_PSum) from sysmcartBody where " + where);
            // SUM over no matching rows gives NULL, which ExecuteDateScalar returns as an empty
            // string, so 0.00 is shown instead.
            if (string.IsNullOrEmpty(sum))
            {
                sum = "0.00";
            }

            return sum;

        }

        /// <summary>
        /// Returns the first column of the first row as text, or an empty string when there is no
        /// row; a NULL also becomes empty because DBNull converts to an empty string.
        /// </summary>
        private string ExecuteDateScalar(string sql)
        {
            SqlParameter[] parms =
            {
                new SqlParameter("@dataUp", Request["dataUp"] ?? string.Empty),
                new SqlParameter("@datadow", Request["datadow"] ?? string.Empty)
            };
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, parms))
            {
                return reader.Read() ? reader[0].ToString() : string.Empty;
            }
        }

        //搜索
        protected void addArtBtn_Click(object sender, EventArgs e)
        {
            string paw = string.Empty ;
            // Only filled fields are added, so cleared filters drop out; Space is never added, so
            // a search returns to the units ranking.
            if (brandnameList.SelectedValue != "0")
            {
                paw = paw + "&kinid=" + brandnameList.SelectedValue;
            }

            if (!string.IsNullOrEmpty(createDate.Text))
            {
                paw = paw + "&dataUp=" + createDate.Text;
            }

            if (!string.IsNullOrEmpty(createDate_text.Text))
            {
                paw = paw + "&datadow=" + createDate_text.Text;
            }
 
             // The redirect is a new GET, so Page_Load runs InitBindData with the new filters.
             Response.Redirect("statiproband.aspx?" + paw);  
        }
    }
}
