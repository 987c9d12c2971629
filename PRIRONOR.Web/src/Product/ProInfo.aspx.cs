/*
 * Renders one product's detail page and lets a signed-in user add that product to their
 * favourites. On first load, Page_Load passes the id query value to BindData. BindData strips a
 * three-character prefix, reads one MT_Pro row, builds an HTML attribute table into proinfo and
 * fills the public string fields the markup reads; it also adds the product id to the showpro
 * cookie. On every request, postbacks included, if pid, pname, price and vipprice are all present,
 * Page_Load calls FavAction with the userid cookie, or redirects to the login page when that
 * cookie is empty. FavAction inserts an MT_Fav row only when none exists for that product and
 * user, then shows a message and returns to this page.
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

namespace PRIRONOR.Web.Product {
    /// <summary>
    /// Code-behind whose public string fields are read by the page markup. They start empty on each
    /// request and stay empty when BindData finds no row.
    /// </summary>
    public class ProInfo : System.Web.UI.Page {
        protected PRIRONOR.Web.controls.allHead allHead1;
        protected PRIRONOR.Web.controls.Left Left1;
        protected PRIRONOR.Web.controls.allBottom allBottom1;

        /// <summary>
        /// Image URL relative to this page: the stored pro_picpath with ../ in front when pro_ispic
        /// is "1", otherwise the nopic placeholder.
        /// </summary>
        public string picpath = "";
        public string ispic = "";
        public string proinfo = "";
        public string favhref = "";
        public string vipprice = "";
        public string prodes = "";

        public string price = "";
        public string protype = "";
        public string brand = "";
        /// <summary>
        /// Holds the buy-button image input only for a row with status "1" and a pro_vipprice whose
        /// text is not 0.00; otherwise it stays empty and no button is rendered.
        /// </summary>
        public string buygo = "";
        public string score = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Product data is bound only on the initial request. The page is a new instance per
            // request, so on a postback the fields keep their empty defaults.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["id"]))
                {


                    this.BindData(Request["id"]);

                }
            }
            // This check sits outside the IsPostBack test, so any request carrying all four
            // favourite values triggers the save path.
            if (!string.IsNullOrEmpty(Request["pid"]) && !string.IsNullOrEmpty(Request["pname"]) && !string.IsNullOrEmpty(Request["price"]) && !string.IsNullOrEmpty(Request["vipprice"]))
            {
                // The userid cookie is read with a first argument of 0. An empty value sends the
                // visitor to login instead of saving.
                if (!string.IsNullOrEmpty(BLL.Cookie.getCookie(0, "userid")))
                {
                    this.FavAction(Request["pid"], Request["pname"], Request["price"], Request["vipprice"], BLL.Cookie.getCookie(0, "userid"));
                }
                else
                {
                    Response.Redirect("../User/Login.aspx");
                }
            }

        }
        /// <summary>
        /// Builds proinfo and sets the other public fields from the first matching MT_Pro row. Any
        /// exception, such as a non-numeric id once the prefix is removed, replaces proinfo with a
        /// red load-failure notice. Fields assigned before the failure keep their values.
        /// </summary>
        public  void BindData(string _id)
        {
            try
            {
                if (!string.IsNullOrEmpty(_id))
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append("<table border='0' bordercolor='#F6F4F5' cellpadding='1' cellspacing='1' align='center' width='90%'>");
                    //去除编号前缀
                    if (_id.Length >= 4)
                    {
                        // Keeps everything from index 3 on, so "ABC123" becomes "123". Ids shorter
                        // than four characters are parsed whole, and int.Parse turns a non-numeric
                        // remainder into an exception that the outer catch handles.
                        _id = _id.Substring(3);
                    }
                    // With top 1 the loop below runs at most once. When no row matches, proinfo
                    // ends up as just the opening and closing table tags.
                    SqlDataReader reader = DBUtility.SqlHelper.ExecuteReader(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1  * from MT_Pro where pro_id=" + int.Parse(_id), null);
                    while (reader.Read())
                    {
                        if (reader["pro_ispic"].ToString() == "1")
                        {
                            picpath = "../" + reader["pro_picpath"].ToString();
                        }
                        else
                        {
                            picpath = "../images/nopic.gif";
                        }
                        string kindName = "";
                        // The category lookup has its own catch, so a non-numeric pro_kind or a
                        // failed query leaves kindName empty instead of aborting the whole table.
                        try
                        {
                            kindName = (string)DBUtility.SqlHelper.ExecuteScalar(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select Class_Name from Class where Class_ID=" + int.Parse(reader["pro_kind"].ToString()), null);
                        }
                        catch { }
                        sb.Append("<tr><td  height='22' style='font-weight:bold;width:150px'>商品类别</td><td  align='left' height='22' style=' font-weight:bold;font-size:14px'>" + kindName + "</td></tr>");
                        sb.Append("<tr><td  height='22' style='font-weight:bold;width:150px'>商品名称</td><td>" + reader["pro_type"].ToString() + "</td></tr>");
                        // Optional rows are written only when their column text is non-empty. The
                        // category, name, brand and pro_sum rows are written for every row read.
                        if (!string.IsNullOrEmpty(reader["pro_type1"].ToString()))
                        {
                            sb.Append("<tr ><td height='22' style='font-weight:bold; '>商品编号</td><td>" + reader["pro_type1"].ToString() + "</td></tr>");
                        }
                        if (!string.IsNullOrEmpty(reader["pro_oldtype"].ToString()))
                        {
                            sb.Append("<tr><td height='22' style='font-weight:bold;'>生产厂家</td><td>" + reader["pro_oldtype"].ToString() + "</td></tr>");
                        }
                        sb.Append("<tr  ><td height='22' style='font-weight:bold;'>品牌</td><td>" + reader["pro_brandName"].ToString() + "</td></tr>");
                        if (!string.IsNullOrEmpty(reader["djguige"].ToString()))
                        {
                            sb.Append("<tr><td height='22' style='font-weight:bold;'>商品重量</td><td>" + reader["djguige"].ToString() + "</td></tr>");
                        }
                        if (!string.IsNullOrEmpty(reader["dxguige"].ToString()))
                        {
                            sb.Append("<tr  ><td height='22' style='font-weight:bold;'>型号</td><td>" + reader["dxguige"].ToString() + "</td></tr>");
                        }
                        if (!string.IsNullOrEmpty(reader["jiekouway"].ToString()))
                        {
                            sb.Append("<tr><td height='22' style='font-weight:bold;'>特性</td><td>" + reader["jiekouway"].ToString() + "</td></tr>");
                        }
                        if (!string.IsNullOrEmpty(reader["color"].ToString()))
                        {
                            sb.Append("<tr  ><td height='22' style='font-weight:bold;'>颜色</td><td>" + reader["color"].ToString() + "</td></tr>");
                        }
                        if (!string.IsNullOrEmpty(reader["life"].ToString()))
                        {
                            sb.Append("<tr><td height='22' style='font-weight:bold;'>尺寸</td><td>" + reader["life"].ToString() + "</td></tr>");
                        }
                        sb.Append("<tr  ><td height='22' style='font-weight:bold;'>单位数量</td><td>" + reader["pro_sum"].ToString() + "</td></tr>");
                        // These values feed markup outside the table. Prices are kept as the
                        // column's text form, not as numbers.
                        vipprice = reader["pro_vipprice"].ToString();
                        prodes = reader["pro_des"].ToString();
                        price = reader["pro_price"].ToString();
                        protype = reader["pro_type"].ToString();
                        brand = reader["pro_brandName"].ToString();
                        score = reader["score"].ToString();
                        //浏览记录：httphandler/ShowPro.ashx 读取的 showpro Cookie
                        string ck = TemplateAction.Util.GetCookie("showpro");
                        if (string.IsNullOrEmpty(ck))
                        {
                            TemplateAction.Util.SetULoginCookie("showpro", reader["pro_id"].ToString());
                        }
                        else if (!("," + ck + ",").Contains("," + reader["pro_id"] + ","))
                        {
                            TemplateAction.Util.SetULoginCookie("showpro", ck + "," + reader["pro_id"]);
                        }

                        if (reader["status"].ToString() == "1" && reader["pro_vipprice"].ToString() != "0.00")
                        {
                            buygo = "<input type='image' src='../Skins/image/s19.gif' border='0'  style=' border-style:none'/>";
                        }


                        // The title is the product name followed by a fixed suffix meaning product
                        // information.
                        this.Page.Title = reader["pro_type"].ToString() + "商品信息";
                    }
                    reader.Close();
                    sb.Append("</table>");
                    // proinfo is set only after the loop. A failure partway through therefore
                    // leaves the catch's notice, never a half-built table.
                    proinfo = sb.ToString();
                }
            }
            catch
            {
                proinfo = "<font color='red' >提示：数据加载失败，请稍后再试！</font>";
            }

        }
        /// <summary>
        /// Saves one favourite unless a row with the same pid and uid already exists. Either way it
        /// replies through alert.showAndGo, pointing back to this page with the current kindname
        /// and id query values. There is no try here, so a non-numeric uid or a database error
        /// propagates out of Page_Load.
        /// </summary>
        public void FavAction(string pid, string pname, string price, string vipprice, string uid)
        {


            pid = PRIRONOR.Web.WebUtility.replaceStr(pid);

            pname = PRIRONOR.Web.WebUtility.replaceTextareaStr(pname);
            price = PRIRONOR.Web.WebUtility.replaceTextareaStr(price);
            vipprice = PRIRONOR.Web.WebUtility.replaceTextareaStr(vipprice);
            bool isSave = false;
            SqlParameter[] checkPrams = { new SqlParameter("@pid", SqlDbType.VarChar) };
            // A null pid is sent as DBNull.Value.
            checkPrams[0].Value = (object)pid ?? DBNull.Value;
            SqlDataReader reader = DBUtility.SqlHelper.ExecuteReader(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, " select  id from MT_Fav where pid=@pid and uid=" + int.Parse(uid), checkPrams);
            // Any returned row marks the product as already saved; the id values themselves are
            // not used.
            while (reader.Read())
            {
                isSave = true;

            }
            reader.Close();
            if (!isSave)//无记录则保存
            {
                string _sql = "insert into MT_Fav(pid,uid,pname,adddate,price,vipprice)"
                + "values(@pid,@uid,@pname,@adddate,@price,@vipprice)";

                // pname is declared with size 30, so longer names are truncated to 30 characters
                // when sent.
                SqlParameter[] prams = {			
				new SqlParameter("@pid",SqlDbType.VarChar) ,
				new SqlParameter("@uid",SqlDbType.Int),
				new SqlParameter("@pname",SqlDbType.VarChar,30),
                new SqlParameter("@adddate",SqlDbType.DateTime),
                new SqlParameter("@price",SqlDbType.VarChar),
                  new SqlParameter("@vipprice",SqlDbType.VarChar)};
                prams[0].Value = pid;
                prams[1].Value = int.Parse(uid);
                prams[2].Value = pname;
                // adddate receives the short date string of the server's local time, so the time
                // of day is not stored.
                prams[3].Value = DateTime.Now.ToShortDateString();
                prams[4].Value = price;
                prams[5].Value = vipprice;

                int _intRes = DBUtility.SqlHelper.ExecuteNonQuery(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, _sql, prams);
                // ExecuteNonQuery's affected-row count is treated as success for any value from 0
                // up. Only a negative result shows the failure message.
                if (_intRes > -1)
                {
                      PRIRONOR.Common.alert.showAndGo("添加入收藏夹成功！"
                          , "ProInfo.aspx?kindname="+Request["kindname"] +"&id=" + Request["id"]);

                }
                else
                {
                      PRIRONOR.Common.alert.showAndGo("添加入收藏夹失败！"
                          , "ProInfo.aspx?kindname="+Request["kindname"] +"&id=" + Request["id"]);

                }

            }
            else
            {
             
                // Duplicate case: nothing is written, and the message tells the user the product
                // is already in their favourites.
                PRIRONOR.Common.alert.showAndGo("抱歉！你已经收藏过该商品了！"
                          , "ProInfo.aspx?kindname="+Request["kindname"] +"&id=" + Request["id"]);
                    
            }

        }
    }
}
