/*
 * Lists products with filtering and paging, plus side panels of categories and brands. Page_Load
 * reads the page number, then builds strWhere from classid, pinpaiid, keywords and a proprice
 * band. A classid matches that class and every MT_Proclass row whose Class_Path contains it.
 * Page_Load also sets getkey, the text describing the search, and listname, the breadcrumb. On
 * first load it calls Bind to fill the category and brand repeaters, and BindData to run the paged
 * MT_Pro query and build pager links. The remaining methods return HTML strings for the markup,
 * and SafeString cuts text to a fixed length for them.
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
using PRIRONOR.Web.Old_App_Code;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.Product
{
/// <summary>
/// Page class Pro; the pager links built in BindData point at Pro.aspx.
/// </summary>
public class Pro : System.Web.UI.Page
{
    protected PRIRONOR.Web.controls.allHead allHead1;
    protected Repeater Repclass;
    protected Repeater listpinpai;
    protected Repeater prodcutlist;
    protected Repeater listclass;
    protected PRIRONOR.Web.controls.allBottom allBottom1;

    /// <summary>
    /// Base filter that every later condition is appended to, so it must stay a complete condition
    /// on its own.
    /// </summary>
    public string strWhere = "flag=1 ";  //查询用到的sql语句 where
    public int pageIndexNow = 1;  //当前页码
    /// <summary>
    /// Set to 1 when the selected class has child classes, otherwise 0. Only Bind sets it, and only
    /// when classid &gt; 0.
    /// </summary>
    public int numclass = 0;
    public string ShowPageText = string.Empty;
    /// <summary>
    /// Total record count as text, read from the pager's second result table in BindData.
    /// </summary>
    public string num="0";
    /// <summary>
    /// Description of the current search shown on the page. Page_Load builds a local of the same
    /// name and copies it here at the end.
    /// </summary>
    public string getkey = string.Empty;
    public string listname = "&nbsp;&gt;&nbsp;全部分类";
    public string classname = "全部分类";
    public string webname = "";
    public string key = string.Empty;
    /// <summary>
    /// Query-string fragment of the active filters. When classid is absent it begins with &amp;
    /// because the later parts all add one.
    /// </summary>
    public string keys = ""; 
    protected void Page_Load(object sender, EventArgs e)
    {
        // GetSysInfo is called first so that WebName is read afterwards.
        SystemLabel.GetSysInfo();
        webname = SystemLabel.WebName;
        #region 获取当前页数
        if (!string.IsNullOrEmpty(Request["page"]))
        {
            try
            {
                // A non-numeric page value falls back to 1. Zero or negative numbers pass through
                // unchanged.
                pageIndexNow = Convert.ToInt32(Request["page"]);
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
        #region 商品搜索
        string getkey = "";
        // Both class branches add the same filter and breadcrumb. The second also seeds getkey
        // with the class name from weballname.ClassName, because there is no kindname to show.
        if ((Util.GetStringToInt32 (Request["classid"]) >0) && (!string.IsNullOrEmpty(Request["kindname"])))
        {
            try
            {
                // CHARINDEX looks for '|'+id+'|' inside '|'+Class_Path+'|'. For classid 7, a path
                // of 3|7|12 becomes |3|7|12| and matches, while ids 17 or 70 do not. Ltrim removes
                // the leading spaces that Str adds when it turns the number into text.
                this.strWhere += " and  (pro_kind=" + Util.GetStringToInt32 (Request["classid"])+" or pro_kind in(select Class_ID from MT_Proclass where  CHARINDEX('|'+Ltrim(Str("+Util.GetStringToInt32(Request["classid"])+"))+'|','|'+Class_Path+'|',0)<>0))";
            }
            catch
            { }
            listname = GetP(Util.GetStringToInt32(Request["classid"]));
            keys = keys + "classid=" + Request["classid"];
        }
        else if ((Util.GetStringToInt32(Request["classid"]) > 0) && (string.IsNullOrEmpty(Request["kindname"])))
        {
            try
            {
                this.strWhere += " and  (pro_kind=" + Util.GetStringToInt32(Request["classid"]) + " or pro_kind in(select Class_ID from MT_Proclass where  CHARINDEX('|'+Ltrim(Str(" + Util.GetStringToInt32(Request["classid"]) + "))+'|','|'+Class_Path+'|',0)<>0))"; 
            }
            catch
            { }

            listname = GetP(Util.GetStringToInt32 (Request["classid"]));//获取无超有速栏目地址
            keys = keys + "classid=" + Request["classid"];
            getkey += weballname.ClassName(Util.GetStringToInt32 (Request["classid"]));
        }
        else
        {
            // With no class, the search label reads as all products and the breadcrumb as all
            // categories.
            getkey = "全部商品"; 
            listname = "&nbsp;&gt;&nbsp;全部分类";
        }
        
        // kindname, when present, replaces getkey with its URL-decoded text after it passes
        // through ClearUnSafeString.
        if (!string.IsNullOrEmpty(Request["kindname"]))
        {
            getkey = Util.ClearUnSafeString(Server.UrlDecode(Request["kindname"]));

            keys = keys + "&kindname=" + Request["kindname"];
        }
            // Brand filter: adds a bandID equality. The kindname reassignment inside repeats the
            // one above.
            if (Util.GetStringToInt32(Request["pinpaiid"])>0)
            {
                if (!string.IsNullOrEmpty(Request["kindname"]))
                {
                    getkey = Util.ClearUnSafeString(Server.UrlDecode(Request["kindname"]));
                }

                keys = keys + "&pinpaiid=" + Request["pinpaiid"];
                strWhere = strWhere + " and bandID=" + Util.GetStringToInt32(Request["pinpaiid"]);
 
            }
            // Keywords override getkey again and match pro_type, pro_brandName or pro_type1 by
            // substring. The SQL uses replaceStr's output while the label uses
            // ClearUnSafeString's, so the two texts can differ.
            if (!string.IsNullOrEmpty(Request["keywords"]))
            {
                getkey = Util.ClearUnSafeString(Server.UrlDecode(Request["keywords"]));
                string strWhere1 = WebUtility.replaceStr(Request["keywords"]);
                this.strWhere += " and (pro_type like '%" + strWhere1 + "%'  or pro_brandName like '%" + strWhere1 + "%'  or pro_type1 like  '%" + strWhere1 + "%'  )";

                keys = keys + "&keywords=" + Request["keywords"];
            }
            if (!string.IsNullOrEmpty (Request["proprice"]))
            {
                // Price bands filter pro_vipprice with the lower bound inclusive and the upper
                // bound exclusive, so proprice=3 keeps 100 up to but not including 150. Band 1
                // uses >0 and so drops zero prices. Values outside 1 to 6 add no condition.
                switch (Util.GetStringToInt32(Request["proprice"]))
                {
                    case 1:
                        strWhere += "and pro_vipprice>0 and pro_vipprice<50";
                        getkey += " 价格0-49";
                        break;
                    case 2:
                        strWhere += "and pro_vipprice>=50 and pro_vipprice<100";
                        getkey += " 价格50-99";
                        break;
                    case 3:
                        strWhere += "and pro_vipprice>=100 and pro_vipprice<150";
                        getkey += " 价格100-149";
                        break;
                    case 4:
                        strWhere += "and pro_vipprice>=150 and pro_vipprice<200";
                        getkey += " 价格150-199";
                        break;
                    case 5:
                        strWhere += "and pro_vipprice>=200 and pro_vipprice<400";
                        getkey += " 价格200-399";
                        break;
                    case 6:
                        strWhere += "and pro_vipprice>=400";
                        getkey += " 价格400以上";
                        break;
                }

            }

        // The local getkey shadows this field throughout the method, so it is copied back here.
        this.getkey = getkey;

        #endregion

        // Binding happens only on first load. With classid absent, Bind(0) lists top-level
        // classes; any classid text, even non-numeric, takes the second branch.
        if (!IsPostBack)
        {
            if (string.IsNullOrEmpty(Request["classid"]))
            {
              Bind(0);
              BindData(strWhere);
            }
            else
            {
                Bind(Util.GetStringToInt32(Request["classid"]));
                BindData(strWhere);
            }


        }
    }
    /// <summary>
    /// 无限极分类
    /// </summary>
    /// <param name="id">当前id</param>
    /// <returns></returns>
    public string GetP(int id)//无限极分取当前位置id
    {
        // GetClassName's result is split on | into id,name entries, and each entry becomes a
        // breadcrumb link. "3,A|7,B" yields two links separated by >. A malformed entry throws
        // inside the try, which ends the loop and keeps the links built so far.
        System.Text.StringBuilder cont = new System.Text.StringBuilder();
        string p = weballname.GetClassName(id);
        string[] arr = p.Split('|');
        try
        {
            for (int i = 0; i < arr.Length; i++)
            {
                cont.Append("&nbsp;&gt;&nbsp;<a href='?classid=" + arr[i].Split(',')[0] + "&kindname=" + Server.UrlEncode(arr[i].Split(',')[1])+"' >" + arr[i].Split(',')[1] + "</a>"); //直接输出所有的类的当前位置             
            }
        }
        catch
        { }
        return cont.ToString();
    }
    /// <summary>
    /// 绑定类别
    /// </summary>
    /// <param name="classid">类别</param>
    public void Bind(int classid)
    {
        string sql = string.Empty;
        string id = "0";
        DataTable dv = new DataTable();
        DataTable d = new DataTable();
        // For a top-level class (Parent_ID 0), id stays the class itself. Otherwise id ends as the
        // parent id and classname as the parent's name cut to 10 characters, so dv holds that
        // upper row and d the requested class's children.
        if (classid > 0)
        {
            using (SqlDataReader dr = SqlHelper.ExecuteReader("select Class_ID,Class_Name,Parent_ID from MT_Proclass where Class_ID=" + classid))
            {
                while (dr.Read())
                {
                    if (int.Parse(dr[2].ToString()) == 0)
                    {
                        id = dr[0].ToString();
                        classname = Util.GetSomeString(dr[1].ToString(),10);
                    }
                    else
                    {
                        id = dr[0].ToString();
                        classname = Util.GetSomeString((string)SqlHelper.ExecuteScalar("select Class_Name from MT_Proclass where Class_ID=" + Util.GetStringToInt32(dr[2].ToString())),10);
                        id = dr[2].ToString();
       
                    }
                }
            }
            #region
            dv = SqlHelper.ExecuteDataTable("select Class_ID,Class_Name,Parent_ID from MT_Proclass where Class_ID=" + int.Parse(id)); 
            d = SqlHelper.ExecuteDataTable("select Class_ID,Class_Name,Parent_ID from MT_Proclass where Parent_ID=" + classid);
            // Any child rows mark the class as having subclasses for the markup.
            if (d.Rows.Count > 0) 
            {
                numclass = 1;

            }
            else
            {
                numclass = 0;
            }
            #endregion
        }
        else
        {
            // With no class, the category list shows every top-level class, highest Class_ID
            // first, and d stays an empty table.
            dv = SqlHelper.ExecuteDataTable("select Class_ID,Class_Name,Parent_ID from MT_Proclass where Parent_ID=0 order by Class_ID desc");
        }
        listclass.DataSource = dv;
        listclass.DataBind();
        #region
        Repclass.DataSource = d;
        Repclass.DataBind();
        #endregion
        // Brand list: with a classid, brands from sysmtbang for id, the class or its parent.
        // Otherwise every row of MT_band.
        if (Util.GetStringToInt32(Request["classid"]) > 0)
        { 
            sql = "select ID,bandName from sysmtbang where classID=" + id;
        }
        else
        {
            sql = "select ID,bandName from MT_band ";

        }


        listpinpai.DataSource = SqlHelper.ExecuteDataSet(sql);
        listpinpai.DataBind();


    }
    /// <summary>
    /// 取类别
    /// </summary>
    /// <param name="id">类别ID</param>
    /// <returns></returns>
    public string getclass(int id)
    {
        // Builds li links for the direct children of id. Each shows the name cut to 6 characters,
        // while its link carries the full URL-encoded name. Returns an empty string when there are
        // no children.
        string text = string.Empty;
        using (SqlDataReader dr = SqlHelper.ExecuteReader("select Class_ID,Class_Name,Parent_ID from MT_Proclass where Parent_ID=" + id))
        {
            while (dr.Read())
            {
                text += " <li><a href='?classid=" + dr[0] + "&kindname=" + Server.UrlEncode(dr[1].ToString()) + "'>" + Util.GetSomeString(dr[1].ToString(),6 ) + "</a></li>";
            }
        }
        return text;
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    /// <param name="Where">条件</param>
    public void BindData(string Where)//绑定数据
    {
        // Fetches page pageIndexNow of MT_Pro, 20 rows per page, through DataSelect, with
        // pro_vipprice as the ordering column. Any exception is swallowed, leaving the list
        // unbound and num and ShowPageText at their defaults.
        try
        {
            string order_ASC_DESC = "pro_vipprice";//排序顺序
            DataSet ds = new DataSet();//接受获取的数据集
            DataSelect ds2 = new DataSelect();
            ds = ds2.GetData("MT_Pro", pageIndexNow, 20, "pro_id,pro_type,pro_brandName,pro_price,pro_vipprice,pro_des,status,pro_ispic,pro_picpath", "pro_id", Where, order_ASC_DESC);
            // The total count is the first cell of the second table in ds2.dsTemp, not of the
            // returned page.
            num = ds2.dsTemp.Tables[1].Rows[0][0].ToString();
            if (ds.Tables[0].Rows.Count > 0)
            {
                // key repeats the active filters, URL-encoded, so pager links keep them. It starts
                // with & when classid is absent.
                if (!string.IsNullOrEmpty(Request["classid"]))
                {
                    key = "classid=" + Server.UrlEncode(Request["classid"]);
                }
                if (!string.IsNullOrEmpty(Request["keywords"]))
                {
                    key = key + "&keywords=" + Server.UrlEncode(Request["keywords"]);
                }
                if (!string.IsNullOrEmpty(Request["proprice"]))
                {
                    key = key + "&proprice=" + Server.UrlEncode(Request["proprice"]);
                }
                if (!string.IsNullOrEmpty(Request["kindname"]))
                {
                    key = key + "&kindname=" + Server.UrlEncode(Request["kindname"]);

                }
                if (!string.IsNullOrEmpty(Request["pinpaiid"]))
                {
                    key = key + "&pinpaiid=" + Server.UrlEncode(Request["pinpaiid"]);
                }
                ShowPageText = ds2.PageText("Pro.aspx?" + key);
            }else
            {
                // No rows on this page: a red notice that there are no products replaces the
                // pager.
                ShowPageText = "<font color='red' style='font-size:14px;font-weight:700' >提示：暂无任何商品信息！</font>";
            }


            prodcutlist.DataSource = ds.Tables[0]; //为列表控件的DataSource属性绑定数据集
            prodcutlist.DataBind();  //列表控件绑定数据

        }
        catch
        {

        }

    }
    /// <summary>
    /// Returns WebUtility.InputText(str, num), or str unchanged if that call throws.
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

    /// <summary>
    /// 根据id取相关产品
    /// </summary>
    /// <param name="id">类别id</param>
    /// <param name="pid">ID除出</param>
    /// <returns></returns>
    public string GetnewsbyClassid(string id,string pid)
    {
        // Lists up to five in-stock products (Stock=1) of class id, excluding pid. Each is a
        // ProInfo link titled with the full name, shows the name cut to 12 characters, and gets a
        // red hot marker when ishot is 1. A non-numeric pid makes Convert.ToInt32 throw.
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        text.Append("<ul>");
        using (SqlDataReader dr = SqlHelper.ExecuteReader("select top 5 pro_id,pro_brandName,pro_type,ishot from MT_Pro where Stock=1 and classID=" + Util.GetStringToInt32(id) + " and pro_id<>" + Convert.ToInt32(pid)))
        {
            while (dr.Read())
            {
                text.Append("<li style='margin-top:5px;'><a title='"+dr[2]+"' href='ProInfo.aspx?id=" + dr[0] + "&classid=" + weballname.GetClassid(dr[0].ToString()) + "&kindname=" + dr[1] + "'>" + SafeString(dr[2].ToString(), 12) + "</a>");
                if (dr[3].ToString() == "1")
                {
                    text.Append("&nbsp;<font style='color:red; font-weight:700; '>热</font>");
                }
                text.Append("</li>");
            }
        }
        text.Append("</ul>");
        return text.ToString();
    }

    /// <summary>
    /// 根据ID取最新产品
    /// </summary>
    /// <param name="id">类别id</param>
    /// <returns></returns>
    public string Getnewsby(string id)
    {
        // Shows at most one in-stock product of the class as a picture and detail table. key
        // records its pro_id so the related list appended below excludes it. When no product
        // exists, a red notice is appended instead.
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        string key = string.Empty;
        using (SqlDataReader dr = SqlHelper.ExecuteReader("select top 1 pro_id,pro_brandName,pro_picpath,pro_type,dxguige,jiekouway from MT_Pro where Stock=1 and classID=" + Util.GetStringToInt32(id)))
        {
            text.Append("<table>");
            while (dr.Read())
            { 
                

                text.Append("<tr><td rowspan='4'><a href='ProInfo.aspx?id=" + dr[0] + "&classid=" + weballname.GetClassid(dr[0].ToString()) + "&kindname=" + dr[1] + "'><img  src='" + dr[2] + "' width='60' height='60' border='0'></a></td></tr>");
                text.Append("<tr><td><a title='"+dr[3]+"' style='font-size:12px;' href='ProInfo.aspx?id=" + dr[0] + "&classid=" + weballname.GetClassid(dr[0].ToString()) + "&kindname=" + dr[1] + "'>商品名称："+SafeString (dr[3].ToString (),10)+"</a></td></tr>");
                text.Append("<tr><td style='font-size:12px;'>商品类型："+dr[4]+"</td></tr>");
                text.Append("<tr><td style='font-size:12px;'>商品特点："+dr[5]+"</td></tr>");
                key = dr[0].ToString();
            }
            text.Append("</table>");
            if (!string.IsNullOrEmpty (key))
            { 
                text.Append(GetnewsbyClassid(id,key));
            }else
            {
                text.Append("<font color='red' style='font-size:14px;font-weight:700' >提示：暂无任何商品信息！</font>");
            
            }

        }
        return text.ToString();
    }
    /// <summary>
    /// 截取字段长度
    /// </summary>
    /// <param name="str">内容</param>
    /// <param name="num">长度</param>
    /// <returns></returns>
    public static string SafeString(string str, int num)
    {
        // Strings shorter than num come back unchanged; longer ones are cut to exactly num
        // characters, so with num 10 a 12-character name keeps its first 10. A null str throws.
        if (str.Length < num)
        {
            return str;
        }
        else
            return str.Substring(0, num);
    }
}
}
