/*
 * Product detail page. Page_Load requires a positive id request value and otherwise redirects to
 * the site root. It adds the id to the showpro cookie, a comma list of viewed products, and on
 * first load calls BindData to fill the product, sub-class and sysmtbang repeaters plus the
 * breadcrumb in listname. Public helpers return HTML fragments: recently viewed products,
 * attribute choices, selectable standards, extra pictures and order counts. When pid, pname, price
 * and vipprice are present, FavAction saves the product to the logged-in user's favourites, or the
 * user is sent to the login page.
 */
namespace PRIRONOR.Web.Product
{
    using PRIRONOR.Common;
    using PRIRONOR.DBUtility;
    using PRIRONOR.Web.controls;
    using PRIRONOR.Web.Old_App_Code;
    using PRIRONOR.TemplateAction;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ProInfo : Page
    {
        /// <summary>
        /// Product id taken from the request in Page_Load before any binding.
        /// </summary>
        public int pid;
        protected allHead allHead1;
        protected HtmlForm form1;
        protected Repeater listclass;
        protected allBottom allBottom1;
        /// <summary>
        /// Starts as "0" and is replaced in BindData by the product's points converted with
        /// GetStringToInt32.
        /// </summary>
        public string points = "0";
        public string price = string.Empty;
        public string ispic = string.Empty;
        public string proinfo = string.Empty;
        public string favhref = string.Empty;
        public string vipprice = string.Empty;
        public string prodes = string.Empty;
        public string Websales = string.Empty;
        public string brand = string.Empty;
        public string listname = string.Empty;
        public string buygo = string.Empty;
        public string pinpailist = string.Empty;
        protected HiddenField hidsname;
        protected HiddenField hidstyoe;
        public string picpath = string.Empty;
        public string protype = string.Empty;
        protected Repeater repinpailist;
        protected Repeater reproinfo;
        /// <summary>
        /// These fields are static, so every request in the application shares them; they hold the
        /// Stock and proLiit of whichever product was bound last.
        /// </summary>
        public static int stro;
        public static int stror;

        /// <summary>
        /// Reads classID, pro_kind, pro_type, Stock, points and proLiit by column position, then
        /// binds the full row to reproinfo. When classID is positive, listclass gets the
        /// MT_Proclass rows whose Parent_ID is that class, and listname gets the breadcrumb built
        /// by GetP from pro_kind.
        /// </summary>
        public void BindData(string _id)
        {
            int num = 0;
            int tyi = 0;
            int proid = Util.GetStringToInt32(_id);
            if (!string.IsNullOrEmpty(_id))
            {
                // Because of top 1 the loop runs at most once; with no matching product the locals
                // stay 0 and protype stays empty.
                using (SqlDataReader reader = SqlHelper.ExecuteReader("select top 1 classID,pro_kind,pro_type,Stock,points,proLiit from MT_Pro where   pro_id=" + Util.GetStringToInt32(_id)))
                {
                    while (reader.Read())
                    {
                        // int.Parse needs these columns to hold integer text; a NULL column
                        // becomes an empty string and throws, while points goes through
                        // GetStringToInt32 instead.
                        num = int.Parse(reader[1].ToString());
                        this.protype = reader[2].ToString();
                        tyi = int.Parse(reader[0].ToString());
                        stro = int.Parse(reader[3].ToString());
                        stror = int.Parse(reader[5].ToString());
                        this.points = Util.GetStringToInt32(reader[4].ToString()).ToString();
                    }
                }
                this.reproinfo.DataSource = SqlHelper.ExecuteDataTable("select top 1  * from MT_Pro where  pro_id=" + Util.GetStringToInt32(_id));
                this.reproinfo.DataBind();
                if (_id.Length >= 4)
                {
                    _id = _id.Substring(3);
                }
                if (tyi > 0)
                {
                    this.listclass.DataSource = SqlHelper.ExecuteDataTable("select Class_ID,Class_Name from MT_Proclass where Parent_ID=" + tyi);
                    this.listclass.DataBind();
                    this.listname = this.GetP(num, proid);
                }
                // Runs even when classID stayed 0, in which case it binds the sysmtbang rows with
                // classID 0.
                this.repinpailist.DataSource = SqlHelper.ExecuteDataTable("select * from sysmtbang where classID=" + tyi);
                this.repinpailist.DataBind();
            }
        }

        /// <summary>
        /// Builds an HTML list of the products whose ids are stored in the showpro cookie, fetching
        /// at most col*row rows, so col 4 and row 2 give top 8. If the cookie is absent, a new one
        /// with value "0" is added and the list looks for pro_id 0. Each row becomes a picture cell
        /// and a text cell with the name and both prices.
        /// </summary>
        public string ECS_ShowPro(int col, int row, int fontnum, int width, int height)
        {
            StringBuilder builder = new StringBuilder();
            string str = string.Empty;
            try
            {
                if (base.Request.Cookies["showpro"] == null)
                {
                    HttpCookie cookie = new HttpCookie("showpro");
                    cookie.Value = "0";
                    base.Response.Cookies.Add(cookie);
                    str = "0";
                }
                else
                {
                    str = Util.ClearUnSafeString(base.Request.Cookies["showpro"].Value);
                }
            }
            finally
            {
            }
            // The last character is dropped and stays dropped only if what remains is exactly a
            // full-width comma; otherwise the cleaned cookie value is read again in full, so
            // "12,15" becomes "12,1" and is then restored to "12,15".
            int length = Math.Max(str.Length - 1, 0);
            str = str.Substring(0, length);
            if (str == "，")
            {
                str = str.Substring(0, length);
            }
            else
            {
                str = Util.ClearUnSafeString(base.Request.Cookies["showpro"].Value);
            }
            // Each comma-separated piece is replaced by its GetStringToInt32 result and the pieces
            // are rejoined, so the IN list holds only the converted numbers.
            string[] ids = str.Split(new char[] { ',' });
            for (int k = 0; k < ids.Length; k++)
            {
                ids[k] = Util.GetStringToInt32(ids[k]).ToString();
            }
            str = string.Join(",", ids);
            int num2 = 0;
            num2 = col * row;
            string sQLString = "select top " + num2 + " * from MT_Pro where  pro_id in (" + str + ") ";
            using (SqlDataReader reader = SqlHelper.ExecuteReader(sQLString))
            {
                int num3 = 1;
                builder.Append("<ul style='font-size:12px; list-style:none;'>");
                while (reader.Read())
                {
                    builder.Append("<li style='margin-left:-20px;'>");
                    // Each link carries the product id, its classID looked up again through
                    // weballname.GetClassid (one more query per row) and the URL-encoded brand
                    // name; a broken image switches to /images/nopic.gif.
                    builder.Append("<table ><tr><td style='text-align:left;'><a href='/Product/ProInfo.aspx?id=" + reader["pro_id"].ToString() + "&classid=" + weballname.GetClassid(reader["pro_id"].ToString()) + "&kindname=" + base.Server.UrlEncode(reader["pro_brandName"].ToString()) + "'> <IMG style=\"BORDER:#FDE7ED 1px solid;\"   onerror=\"this.src='/images/nopic.gif'\" height=" + height + " src=\"" + reader["pro_picpath"].ToString() + "\" width=" + width + " border=1  title='" + reader["pro_type"].ToString() + "'></a></td>\n");
                    // The name is cut to 10 characters by SafeString, and the full pro_type goes
                    // into the title attribute; pro_vipprice is labelled as the market price and
                    // pro_price as the store price.
                    builder.Append("<td><FONT><a target=_top href=\"/Product/ProInfo.aspx?id=" + reader["pro_id"].ToString() + "&classid=" + weballname.GetClassid(reader["pro_id"].ToString()) + "&kindname=" + base.Server.UrlEncode(reader["pro_brandName"].ToString()) + "'\" style='color:#ff7916;font-size:12px;' title='" + reader["pro_type"].ToString() + "'>" + SafeString(reader["pro_type"].ToString(), 10) + "</a></FONT><br/><font style='font-size:12px;'>市场价￥" + reader["pro_vipprice"].ToString() + "</font><br/><font style='font-size:12px;'>商城价￥<font style='font-size:12px;color:red;'>" + reader["pro_price"].ToString() + "</font></font></td></tr></table></li>");
                    // After every col items an extra list item boundary is written, so with col 3
                    // this happens after items 3, 6 and so on.
                    if ((num3 % col) == 0)
                    {
                        builder.Append("</li><li>");
                    }
                    num3++;
                }
                builder.Append(" </li></ul> ");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Adds a product to a user's favourites in MT_Fav unless a row with the same pid and uid
        /// already exists. When none is found, the insert runs with pid as text, uid as an int,
        /// today's date and the cleaned name and prices. Each outcome shows a message through
        /// alert.showAndGo. The return URL to this product is built from the kindname and id
        /// request values, with classid looked up through weballname.GetClassid.
        /// </summary>
        public void FavAction(string pid, string pname, string price, string vipprice, string uid)
        {
            pid = WebUtility.replaceStr(pid);
            pname = WebUtility.replaceTextareaStr(pname);
            price = WebUtility.replaceTextareaStr(price);
            vipprice = WebUtility.replaceTextareaStr(vipprice);
            bool flag = false;
            // Any matching row sets flag, which switches to the duplicate message instead of
            // inserting.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(" select  id from MT_Fav where pid='" + Util.GetStringToInt32(pid) + "' and uid=" + Util.GetStringToInt32(uid)))
            {
                while (reader.Read())
                {
                    flag = true;
                }
            }
            if (!flag)
            {
                string str;
                string str3;
                SqlParameter[] commandParameters = new SqlParameter[] { new SqlParameter("@pid", SqlDbType.VarChar), new SqlParameter("@uid", SqlDbType.Int), new SqlParameter("@pname", SqlDbType.VarChar, 30), new SqlParameter("@adddate", SqlDbType.DateTime), new SqlParameter("@price", SqlDbType.VarChar), new SqlParameter("@vipprice", SqlDbType.VarChar) };
                commandParameters[0].Value = pid;
                commandParameters[1].Value = Util.GetStringToInt32(uid);
                commandParameters[2].Value = pname;
                // ToShortDateString drops the time, so adddate holds only the day the favourite
                // was added.
                commandParameters[3].Value = DateTime.Now.ToShortDateString();
                commandParameters[4].Value = price;
                commandParameters[5].Value = vipprice;
                int num = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "insert into MT_Fav(pid,uid,pname,adddate,price,vipprice)values(@pid,@uid,@pname,@adddate,@price,@vipprice)", commandParameters);
                // A non-negative count is reported as success; in both branches the user returns
                // to the same product URL.
                if (num > -1)
                {
                    str = "添加入收藏夹成功！";
                    str3 = "ProInfo.aspx?kindname=" + base.Request["kindname"] + "&classid=" + weballname.GetClassid(base.Request["id"]) + "&id=" + base.Request["id"];
                    alert.showAndGo(str, str3);
                }
                else
                {
                    str = "添加入收藏夹失败！";
                    str3 = "ProInfo.aspx?kindname=" + base.Request["kindname"] + "&classid=" + weballname.GetClassid(base.Request["id"]) + "&id=" + base.Request["id"];
                    alert.showAndGo(str, str3);
                }
            }
            else
            {
                string message = "抱歉！你已经收藏过该商品了！";
                string url = "ProInfo.aspx?kindname=" + base.Request["kindname"] + "&classid=" + weballname.GetClassid(base.Request["id"]) + "&id=" + base.Request["id"];
                alert.showAndGo(message, url);
            }
        }

        /// <summary>
        /// Builds a breadcrumb from weballname.GetClassName, whose result is parsed as
        /// '|'-separated "id,name" entries. For "3,Phones|7,Smart" it produces two links to
        /// /Product/Pro.aspx, for classid 3 and 7, each preceded by a " &gt; " separator. A final
        /// link then shows the product's pro_type shortened by Util.GetSomeString with 15. An entry
        /// without a comma throws inside the loop, and the catch returns whatever had been built so
        /// far.
        /// </summary>
        public string GetP(int classid, int prid)
        {
            string str = string.Empty;
            string className = weballname.GetClassName(classid);
            string[] strArray = className.Split(new char[] { '|' });
            try
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    str = str + "&nbsp;&gt;&nbsp;<a href='/Product/Pro.aspx?classid=" + strArray[i].Split(new char[] { ',' })[0] + "&kindname=" + base.Server.UrlEncode(strArray[i].Split(new char[] { ',' })[1]) + "' >" + strArray[i].Split(new char[] { ',' })[1] + "</a>";
                }
                // pro_type is queried twice, once for the full title attribute and once for the
                // shortened link text.
                str = str + "&nbsp;&gt;&nbsp;<a title='" + Convert.ToString(SqlHelper.ExecuteScalar("select top 1 pro_type from MT_Pro where  pro_id=" + prid)) + "' href='#'>" + Util.GetSomeString(Convert.ToString(SqlHelper.ExecuteScalar("select top 1 pro_type from MT_Pro where  pro_id=" + prid)), 15) + "</a>";
            }
            catch
            {
            }
            return str;
        }

        /// <summary>
        /// Renders attribute labels. btnid holds comma-separated "attributeId|choiceIndex" pairs.
        /// For each MT_butes row with butestyint 1 and typeid tpid, each pair whose id matches the
        /// row id appends the attribute name and the choice text from getbtns. For btnid "5|1,8|0"
        /// and row 5 with butesdes "Red,Blue", it shows that name with "Blue"; a matching pair
        /// without '|' throws.
        /// </summary>
        public string getbtn(string btnid, string tpid)
        {
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(btnid))
            {
                using (SqlDataReader reader = SqlHelper.ExecuteReader("select id,butesname,butestyint,butesdes from MT_butes where butestyint=1 and typeid=" + Util.GetStringToInt32(tpid)))
                {
                    int num = 0;
                    while (reader.Read())
                    {
                        int num2 = 0;
                        while (num2 < btnid.Split(new char[] { ',' }).Length)
                        {
                            if (btnid.Split(new char[] { ',' })[num2].Split(new char[] { '|' })[0] == reader[0].ToString())
                            {
                                builder.Append("&nbsp;<span>" + reader[1].ToString() + ":</span><span>" + this.getbtns(reader[3].ToString(), btnid.Split(new char[] { ',' })[num2].Split(new char[] { '|' })[1]) + "<span>&nbsp;&nbsp;");
                            }
                            num2++;
                        }
                        num++;
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the comma-separated entry of btndes at the position named by typs; typs must
        /// equal i.ToString() exactly, so "1" picks the second entry while "01" or " 1" yields an
        /// empty string.
        /// </summary>
        public string getbtns(string btndes, string typs)
        {
            string str = string.Empty;
            if (!string.IsNullOrEmpty(btndes))
            {
                for (int i = 0; i < btndes.Split(new char[] { ',' }).Length; i++)
                {
                    if (i.ToString() == typs)
                    {
                        str = btndes.Split(new char[] { ',' })[i];
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Lists each MT_Propic image of the product as a 50x50 list item; pid 0 or below returns
        /// an empty string without a query.
        /// </summary>
        public string gerpic(int pid)
        {
            StringBuilder builder = new StringBuilder();
            if (pid > 0)
            {
                using (SqlDataReader reader = SqlHelper.ExecuteReader("select propicUrl from MT_Propic  where proid=" + pid))
                {
                    while (reader.Read())
                    {
                        builder.Append("<li><img src='" + reader[0].ToString() + "' width=\"50\" height=\"50\" /></li>");
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the count of MT_Order rows whose o_PID is the converted product id, followed by
        /// sum in a black 12px font, inserted as given.
        /// </summary>
        public string getnum(string no, string sum)
        {
            string str = string.Empty;
            str = Convert.ToString(SqlHelper.ExecuteScalar("select count(o_ID) from MT_Order where o_PID=" + Util.GetStringToInt32(no)));
            return (str + "&nbsp;<font style='color:#000000;font-size:12px;' >" + sum + "</font>");
        }

        /// <summary>
        /// Reads Stockst for the request's product id as comma-separated "standardId|value" pairs.
        /// The standard ids are collected, for example "2,2,4" from "2|S,2|M,4|Red", and passed to
        /// Util.GetNoRepeatString. When tpid is non-empty, the MT_standard rows for those ids are
        /// rendered through setopen with the full Stockst string. tpid is only checked for
        /// emptiness; an empty Stockst or tpid renders nothing.
        /// </summary>
        public string getstar(string tpid)
        {
            StringBuilder builder = new StringBuilder();
            string str = Convert.ToString(SqlHelper.ExecuteScalar("select top 1 Stockst from MT_Pro where pro_id=" + Util.GetStringToInt32(base.Request["id"])));
            if (!string.IsNullOrEmpty(str))
            {
                string temid = "";
                for (int i = 0; i < str.Split(new char[] { ',' }).Length; i++)
                {
                    temid = temid + str.Split(new char[] { ',' })[i].Split(new char[] { '|' })[0] + ",";
                }
                temid = Util.GetNoRepeatString(temid.TrimEnd(new char[] { ',' }));
                if (!string.IsNullOrEmpty(tpid))
                {
                    string sql = temid;
                    // With no ids collected, "0" keeps the IN list valid and hidsname is left
                    // unset; otherwise hidsname stores the id list.
                    if (string.IsNullOrEmpty(temid))
                    {
                        sql = "0";
                    }
                    else
                    {
                        this.hidsname.Value = sql;
                    }
                    using (SqlDataReader reader = SqlHelper.ExecuteReader("select standardname,standardtyoe,id from MT_standard where id in (" + sql + ")"))
                    {
                        int num2 = 0;
                        while (reader.Read())
                        {
                            builder.Append("&nbsp;<dl  class='size'><dt style='width:70px; text-align:right;'>" + reader[0].ToString() + "：</dt><dd>" + this.setopen(reader[1].ToString(), reader[2].ToString(), str) + "<dd></dl>");
                            num2++;
                        }
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// The id check runs on every request, and Response.Redirect ends the request for a missing
        /// or non-positive id before any binding.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Util.GetStringToInt32(base.Request["id"]) > 0)
            {
                pid = Util.GetStringToInt32(base.Request["id"]);
            }
            else
            {
                base.Response.Redirect("/");
            }
            if (!this.IsPostBack)
            {
                SystemLabel.GetSysInfo();
                this.Websales = SystemLabel.Websales;
                if (pid > 0)
                {
                    // Wrapping both the cookie and the id in commas makes the match exact, so with
                    // "12,150" the id 15 is not treated as present and the cookie becomes
                    // "12,150,15".
                    string ck = Util.GetCookie("showpro");
                    if (!string.IsNullOrEmpty(ck))
                    {
                        if (!(("," + ck + ",").Contains("," + pid + ",")))
                        {
                            Util.SetULoginCookie("showpro", ck + "," + pid);
                        }
                    }
                    else
                    {
                        Util.SetULoginCookie("showpro", pid.ToString());
                    }
                    // BindData receives the raw id string, which it converts again.
                    this.BindData(base.Request["id"]);
                    this.picpath = SystemLabel.GetPropropicCPics(base.Request["id"]);
                }
                else
                {
                    base.Response.Redirect("/");
                }
            }
            // Runs on every request, postback or not, when pid is positive and pname, price and
            // vipprice are non-empty; without a userid cookie the user goes to the login page with
            // the current raw URL as the return address.
            if (((Util.GetStringToInt32(base.Request["pid"]) > 0) && !string.IsNullOrEmpty(base.Request["pname"])) && (!string.IsNullOrEmpty(base.Request["price"]) && !string.IsNullOrEmpty(base.Request["vipprice"])))
            {
                if (!string.IsNullOrEmpty(Util.GetCookie("userid")))
                {
                    this.FavAction(base.Request["pid"], base.Request["pname"], base.Request["price"], base.Request["vipprice"], Util.GetCookie("userid"));
                }
                else
                {
                    base.Response.Redirect("../User/Login.html?url=" + base.Server.UrlEncode(base.Request.RawUrl.ToString()));
                }
            }
        }

        /// <summary>
        /// Returns the first num characters of str; a shorter string comes back unchanged, so
        /// "Notebook" with 10 stays whole, and a null str throws.
        /// </summary>
        public static string SafeString(string str, int num)
        {
            if (str.Length < num)
            {
                return str;
            }
            return str.Substring(0, num);
        }

        /// <summary>
        /// Renders one clickable option for each comma-separated value in name that appears in tem
        /// as "id|value". For id 2, name "S,M,L" and tem "2|S,2|L", it outputs options for S (index
        /// 0) and L (index 2). Each option calls the client-side getstat with the id, the index and
        /// the standard name joined to the value. Each also carries a hidden input whose id is
        /// "id-index".
        /// </summary>
        public string setopen(string name, string id, string tem)
        {
            string str = Convert.ToString(SqlHelper.ExecuteScalar("select standardname from MT_standard where id =" + id));
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(name))
            {
                for (int i = 0; i < name.Split(new char[] { ',' }).Length; i++)
                {
                    if (("," + tem + ",").Contains("," + id + "|" + name.Split(new char[] { ',' })[i] + ","))
                    {
                        builder.Append("<div><a class='asp' id='" + id + "_" + i + "' name='" + id + "'  href='#' onclick=\"getstat(" + id + "," + i + ",'" + str + " " + name.Split(new char[] { ',' })[i] + "')\">" + name.Split(new char[] { ',' })[i] + "</a><input type='hidden' value='' name='hidd' id='" + id + "-" + i + "'></div>");
                    }
                }
            }
            return builder.ToString();
        }
    }
}
