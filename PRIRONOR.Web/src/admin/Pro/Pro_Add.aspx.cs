/*
 * Serves an admin form that creates a product record in MT_Pro, together with its attribute
 * choices and pictures. On first load it fills the class and brand lists. Changing the class looks
 * up that class's product type, builds HTML for the type's attribute selects into open, and keeps
 * the type id in tpid, which getstandard then uses to render specification checkboxes. Saving
 * reads the attribute selects back in the same Senbtn index order, checks the choices, inserts the
 * product with parameters and gets back its new identity, then records and moves each picture
 * listed in hidpic.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.Web.Old_App_Code;
using PRIRONOR.DBUtility;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;
using System.Text;


namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_Add : PageBase
    {
        /// <summary>
        /// 编辑器的规格属性
        /// </summary>
        public string open =string.Empty;
        /// <summary>
        /// Type id of the selected class; only kind_SelectedIndexChanged sets it during the current
        /// request, and otherwise it stays 0, so getstandard then looks up MT_type id 0.
        /// </summary>
        private int tpid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Blur handlers and list items are set once; rebinding on a postback would clear and
            // refill kind and brandnameList, which would lose the user's selections.
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(sum);
                WebUtility.WebControlOnblur(vipprice);
                // Each pattern matches the characters outside a field's allowed set: digits only
                // for score, limit and quantity, letters and digits for type1, and digits plus a
                // dot for both prices.
                Util.TextBoxOnblurClear(txtscore, "[^0-9]");
                Util.TextBoxOnblurClear(txtLiit, "[^0-9]");
                Util.TextBoxOnblurClear(type1, "[^a-zA-Z0-9]");
                Util.TextBoxOnblurClear(sum, "[^0-9]");
                WebUtility.WebControlOnblur(price);
                Util.TextBoxOnblurClear(price, "[^0-9.]");
                Util.TextBoxOnblurClear(vipprice, "[^0-9.]");
                BindDataDropDownList();
              
            }
        }
        /// <summary>
        /// Builds table rows for the specifications linked to the product type in tpid and records
        /// their ids in hidsname. MT_type.standardid holds a list that is placed into an IN clause,
        /// so for standardid "4,6" two rows are read and hidsname gains "4|6".
        /// </summary>
        public string getstandard()
        {
            StringBuilder sb = new StringBuilder();

            string standard = Convert.ToString(SqlHelper.ExecuteScalar("select top 1 standardid from MT_type where id=" + tpid));
            // A missing type or an empty standard list falls back to "0", so the IN clause stays
            // well formed and matches only a specification with id 0.
            if (string.IsNullOrEmpty(standard))
            {
                standard = "0";
            }
            using (SqlDataReader dr = SqlHelper.ExecuteReader("SELECT standardname, standardtyoe,standardnote,id FROM MT_standard where id in (" + standard + ")"))
            {

                while (dr.Read())
                {
                    sb.Append("<tr><th class=\"tabth\" align=\"right\">" + dr[0].ToString() + "(" + dr[2].ToString() + ")</th><td>" + getstandard(dr[1].ToString(),dr[3].ToString()) + "</td></tr>");
                    // Appends to whatever hidsname already holds; the separator left at the end is
                    // trimmed after the loop.
                    hidsname.Value = hidsname.Value + dr[3].ToString() + "|";
                }
            }
            hidsname.Value = hidsname.Value.TrimEnd('|');
            return sb.ToString();
        }

        /// <summary>
        /// Renders one checkbox per comma-separated value in temp, all named cp_ plus the
        /// specification id, so the posted form groups them per specification; each box calls the
        /// client function getstat on click. For temp "S,M", two boxes with values S and M are
        /// written.
        /// </summary>
        public string getstandard(string temp,string id)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(temp))
            {
                sb.Append("<div class=\"skuclist\"><ul><li style='float:left;' >");
                for (int i = 0; i < temp.Split(',').Length; i++)
                {
                    sb.Append("&nbsp;<input type='checkbox'  onclick='getstat()' value='" + temp.Split(',')[i] + "' id='' name='cp_" + id + "'><span class='TextBoxReadWrite' size='12' id='txt_1627207_3232483'>" + temp.Split(',')[i] + "</span><input type='hidden' value='" + temp.Split(',')[i] + "' id='old_1627207_3232483'>&nbsp;&nbsp;");
                }
            }
            sb.Append("</li></ul></div>");
            return sb.ToString();
        }

        /// <summary>
        /// Fills kind with a top-level entry valued "0" followed by every MT_Proclass row in
        /// Class_Order, and fills brandnameList with every MT_band row whose ID is above 0, ordered
        /// by ID.
        /// </summary>
        public void BindDataDropDownList()
        {
            string Cmdtext2 = "select ID,bandName from MT_band where ID>0";
            kind.Items.Clear();

            brandnameList.Items.Clear();
            using (SqlDataReader dr = SqlHelper.ExecuteReader("SELECT Class_ID, Class_Name, Parent_ID, Class_Path, Class_Depth, Class_Order, Class_Des FROM MT_Proclass " + " ORDER BY Class_Order"))
            {
                kind.Items.Add(new ListItem("→顶级类别", "0"));
                while (dr.Read())
                {
                    string name = string.Empty;
                    string kongge = string.Empty;
                    // Indents by one full-width space per level below the first, so a class at
                    // depth 3 shows as two spaces, the ┝ mark, then its name.
                    for (int i = 1; i < Convert.ToInt32(dr["Class_Depth"]); i++)
                    {
                        kongge += "　";
                    }
                    name = kongge + "┝" + dr[1].ToString();
                    kind.Items.Add(new ListItem(name, dr[0].ToString()));
                }
            }
            using (SqlDataReader dr = SqlHelper.ExecuteReader(Cmdtext2 + " order by ID"))
            {
                while (dr.Read())
                {
                    brandnameList.Items.Add(new ListItem(dr["bandName"].ToString(), dr["ID"].ToString()));
                }
            }
        }

        /// <summary>
        /// Saves a new product. The attribute string is built first, and then the page validators
        /// and the class, description and brand checks decide whether the insert runs. Each failed
        /// check overwrites msg, so only the last failure is shown.
        /// </summary>
        protected void addBtn_Click(object sender, EventArgs e)
        {
            string st = string.Empty;
     
            // Reads the MT_butes rows for the chosen type with the same query shape
            // GetTypeAttributeSelects used, so row i is paired with the posted select Senbtn i.
            using (SqlDataReader rs = SqlHelper.ExecuteReader("select id from MT_butes where typeid=" + Util.GetStringToInt32(types.SelectedValue)))
            {
                int i = 0;
                while (rs.Read())
                {
                    // "n" is the placeholder option, so an unanswered attribute adds nothing, and
                    // an answered one adds id|optionIndex. With rows 7 and 9, where Senbtn0 is "2"
                    // and Senbtn1 is "n", st becomes "7|2" once the trailing comma is trimmed.
                    if (Request.Form["Senbtn" + i] == "n")
                    {
                        st = st + "";
                    }
                    else
                    {
                        st = st + rs[0].ToString() + "|" + Request.Form["Senbtn" + i] + ",";
                    }
                    i++;
                }
            }
            st = st.TrimEnd(',');
       
            if (this.Page.IsValid)
            {
                bool flag = true;
                // "0" is the top-level entry added by BindDataDropDownList, so a real class has to
                // be chosen.
                if (kind.SelectedValue == "0")
                {
                    flag = false;
                    msg.Text = "对不起！请选择商品的所属类别！如果暂没有类别请添加【<a href='../Class/Channel_Class_Add.aspx?channelID=5'>类别</a>】后再添加商品信息！ ";
                }
                if (string.IsNullOrEmpty(FCKeditor1.Value))
                {
                    flag = false;
                    msg.Text = "对不起！请输入商品描述内容！";
                }
                // The insert goes ahead only when the type text and the description are both
                // present; if the type text is empty, nothing is saved and this block sets no
                // message.
                if (!string.IsNullOrEmpty(type.Text) && !string.IsNullOrEmpty(FCKeditor1.Value))
                {
                    if (string.IsNullOrEmpty(brandnameList.SelectedValue))
                    {
                        flag = false;
                        msg.Text = "提示： 请选择品牌！";
                    }
                    string picpath = string.Empty;
                    if (flag)
                    {
                        {
                            string sql = @"insert into MT_Pro(classID,pro_kind,pro_brandName,pro_type,pro_type1,pro_oldtype,pro_sum,pro_vipprice,pro_price,pro_des,pro_ispic,flag,Stock,djguige,dxguige,bandID,status,ishot,isRecomm,score,protypeid,btnid,Stockst,proLiit)
                                values(@classID,@pro_kind,@pro_brandName,@pro_type,@pro_type1,@pro_oldtype,@pro_sum,@pro_vipprice,@pro_price,@pro_des,@pro_ispic,1,@Stock,@djguige,@dxguige,@bandID,@status,@ishot,@isRecomm,@score,@protypeid,@btnid,@Stockst,@proLiit);SELECT @@IDENTITY";

                            SqlParameter[] parameters = {
					   new SqlParameter("@classID",           SqlDbType.Int),
                       new SqlParameter("@pro_kind",          SqlDbType.Int),		
					   new SqlParameter("@pro_brandName",     SqlDbType.NVarChar,50),	
					   new SqlParameter("@pro_type",          SqlDbType.NVarChar,50),	
					   new SqlParameter("@pro_type1",         SqlDbType.NVarChar,50),	
					   new SqlParameter("@pro_oldtype",       SqlDbType.NVarChar,300),
					   new SqlParameter("@pro_sum",           SqlDbType.NVarChar,50),		
                       new SqlParameter("@pro_vipprice",      SqlDbType.Decimal),		
					   new SqlParameter("@pro_price",         SqlDbType.Decimal),		
					   new SqlParameter("@pro_des",           SqlDbType.NText),		
					   new SqlParameter("@pro_ispic",         SqlDbType.TinyInt),
					   new SqlParameter("@Stock",         SqlDbType.Int,10),
					   new SqlParameter("@djguige",          SqlDbType.NText),
					   new SqlParameter("@dxguige",          SqlDbType.NVarChar,500),
					   new SqlParameter("@bandID",          SqlDbType.Int),
					   new SqlParameter("@status",          SqlDbType.TinyInt),
					   new SqlParameter("@ishot",           SqlDbType.TinyInt),
					   new SqlParameter("@isRecomm",         SqlDbType.TinyInt),
					   new SqlParameter("@score",         SqlDbType.Int),
					   new SqlParameter("@protypeid",         SqlDbType.Int),
					   new SqlParameter("@btnid",         SqlDbType.NVarChar,50),
					   new SqlParameter("@Stockst",         SqlDbType.NText),
					   new SqlParameter("@proLiit",           SqlDbType.Int)
					};
                            // classID takes the first segment of the chosen class's Class_Path, so
                            // a path of "3|12|45" stores 3, while pro_kind keeps the selected
                            // class id itself.
                            parameters[0].Value = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select Class_Path from MT_Proclass where Class_ID=" + Util.GetStringToInt32(kind.SelectedValue), null).ToString().Split('|')[0];
                            int Class_ID = 0;
                            try
                            {
                                Class_ID = Util.GetStringToInt32(kind.SelectedValue);
                            }
                            catch
                            { }
                            parameters[1].Value = Class_ID;
                            // The brand is stored twice: its name, looked up from MT_band here,
                            // and its id in bandID below.
                            parameters[2].Value = SqlHelper.ExecuteScalar("select bandName from MT_band where ID=" + Util.GetStringToInt32(brandnameList.SelectedValue));
                            parameters[3].Value = type.Text;
                            parameters[4].Value = type1.Text;
                            parameters[5].Value = Util.ClearUnSafeString(txtbao.Text);
                            parameters[6].Value = sum.Text;
                            // Both prices stay 0 when the text does not convert, so "12.50" is
                            // stored as 12.50 and an empty or malformed box as 0.
                            decimal vipprice_1 = new decimal(0);
                            decimal price_1 = new decimal(0);
                            try
                            {
                                vipprice_1 = Convert.ToDecimal(vipprice.Text);
                            }
                            catch
                            { }
                            try
                            {
                                price_1 = Convert.ToDecimal(price.Text);
                            }
                            catch
                            { }
                            parameters[7].Value = vipprice_1;
                            parameters[8].Value = price_1;
                            parameters[9].Value = FCKeditor1.Value;
                            // pro_ispic is always set to 1, and the flag column is fixed to 1 in
                            // the SQL text.
                            parameters[10].Value = "1";
                            parameters[11].Value = Util.ClearUnSafeString(dbStock.SelectedValue);
                            parameters[12].Value = FCKeditor2.Text;
                            parameters[13].Value = Util.ClearUnSafeString(txtshou.Text); ;
                            parameters[14].Value = brandnameList.SelectedValue;
                            // Each checkbox maps to 1 when ticked and 0 otherwise, for status,
                            // ishot and isRecomm in turn.
                            if (checkstatus.Checked)
                            {
                                parameters[15].Value = 1;
                            }
                            else
                            {
                                parameters[15].Value = 0;
                            }
                            if (checkhot.Checked)
                            {
                                parameters[16].Value = 1;
                            }
                            else
                            {
                                parameters[16].Value = 0;
                            }
                            if (checkRecomm.Checked)
                            {
                                parameters[17].Value = 1;
                            }
                            else
                            {
                                parameters[17].Value = 0;
                            }
                            // An empty score box stores 0.
                            if (!string.IsNullOrEmpty(txtscore.Text))
                            {
                                parameters[18].Value = Util.GetStringToInt32(txtscore.Text);
                            }
                            else
                            {
                                parameters[18].Value = 0;
                            }
                            parameters[19].Value = types.SelectedValue;
                            // btnid receives the attribute string built at the top of the method,
                            // and Stockst receives the client-filled hidstyoe value.
                            parameters[20].Value = st;
                            parameters[21].Value = hidstyoe.Value;
                            parameters[22].Value = Util.GetStringToInt32(txtLiit.Text);
                            int result = 0;
                            // The batch ends with SELECT @@IDENTITY, so the scalar is the new
                            // pro_id; if it does not parse as an integer, result stays 0 and the
                            // failure message is shown.
                            int.TryParse(SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, parameters).ToString(), out result);

                            if (result > 0)
                            {

                                if (!string.IsNullOrEmpty(hidpic.Value))
                                {
                                    // hidpic holds comma-separated virtual paths, and the file
                                    // name of the first entry becomes the product's main picture
                                    // path under /UpFile/propic/; for example, "/UpFile/tmp/a.jpg"
                                    // gives "/UpFile/propic/a.jpg".
                                    string a = hidpic.Value.Split(',')[0].Substring(hidpic.Value.Split(',')[0].LastIndexOf('/') + 1);
                                    picpath = "/UpFile/propic/" + a;
                                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Pro set pro_picpath=@picpath where pro_id=" + result, new SqlParameter[] { new SqlParameter("@picpath", picpath) });
                                    for (int ii = 0; ii < hidpic.Value.Split(',').Length; ii++)
                                    {
                                        string aa = hidpic.Value.Split(',')[ii].Substring(hidpic.Value.Split(',')[ii].LastIndexOf('/') + 1);
                                        // An entry whose name is not a bare file name, or whose
                                        // path resolves outside ~/UpFile/, gets no MT_Propic row
                                        // and is not moved.
                                        if (!IsUploadedPicture(hidpic.Value.Split(',')[ii], aa))
                                        {
                                            continue;
                                        }
                                        picpath = "/UpFile/propic/" + aa;
                                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "insert into MT_Propic(proid,propicUrl)values(" + result + ",@propicUrl)", new SqlParameter[] { new SqlParameter("@propicUrl", picpath) });
                                        // The gallery row is inserted first, and then the file is
                                        // moved into ~/UpFile/propic/ under the same name the row
                                        // points to.
                                        System.IO.File.Move(Server.MapPath(hidpic.Value.Split(',')[ii]), Server.MapPath("~/UpFile/propic/" + aa));
                                    }
                                }

                                // Only the type, model, package, description, quantity and price
                                // fields are cleared; class, brand, checkboxes, score and limit
                                // keep their values for the next entry.
                                type.Text = string.Empty;
                                type1.Text = string.Empty;
                                txtbao.Text = string.Empty;
                                FCKeditor1.Value = string.Empty;
                                sum.Text = string.Empty;
                                price.Text = string.Empty;
                                vipprice.Text = string.Empty;
                                msg.Text = "'恭喜！ 添加商品信息成功! [<a href='Pro_Manage.aspx'>商品列表</a>],[<a id='aid' onclick=\"delFile()\"  href='#'>继续添加</a>]";
                            }
                            else
                            {
                                msg.Text = "抱歉！添加商品信息失败！";
                            }
                        }
                    }
                }
            }
        }
        //商品类型变换事件
        protected void kind_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A class with a positive id looks up its product type, while the top-level "0" choice
            // resets the type list to a single placeholder valued "0".
            if (Util.GetStringToInt32(kind.SelectedValue) > 0)
            {
                types.Items.Clear();
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select top 1 Class_typeid from MT_Proclass where Class_ID=" + Util.GetStringToInt32(kind.SelectedValue)))
                {
                    while (dr.Read())
                    {
                        // The query returns at most one row, so types ends up holding only the
                        // class's type, or nothing when no class row is found.
                        types.Items.Add(new ListItem(weballname.GettypeName(dr[0].ToString()), dr[0].ToString()));
                        // Stores the attribute select HTML in the public open field and the type
                        // id in tpid, for getstandard later in the same request.
                        open = GetTypeAttributeSelects(int.Parse(dr[0].ToString()));
                        tpid = Util.GetStringToInt32(dr[0].ToString());
                    }
                }
           
            }
            else
            {
                types.Items.Clear();
                types.Items.Add(new ListItem("未选中", "0"));
            }

        }
        /// <summary>
        /// 获取规格
        /// </summary>
        /// <param name="tid"></param>
        /// <returns></returns>
        public string GetTypeAttributeSelects(int tid)
        {
            // Produces a header cell and a data cell holding one select per MT_butes row of the
            // type. The selects are named Senbtn0, Senbtn1 and so on in row order, which
            // addBtn_Click relies on when it reads them back.
            StringBuilder sb = new StringBuilder();
            sb.Append("<th class=\"tabth\" align=\"right\" style=\"width:20%\"> 商品属性：</th><td class=\"style3\">");
            using (SqlDataReader dr = SqlHelper.ExecuteReader("select butesname,butesdes from MT_butes where  typeid=" + tid))
            {
                int i = 0;
                while (dr.Read())
                {
                    // The first option carries the value "n", which addBtn_Click treats as no
                    // choice.
                    sb.Append("&nbsp;<span>" + dr[0].ToString() + "&nbsp;&nbsp;<select name=\"Senbtn" + i + "\" id=\"Senbtn" + i + "\"><option value='n'>请选择</option>" + setopen(dr[1].ToString()) + "</select></span>");
                    i++;

                }

            }
            sb.Append("</td>");
            return sb.ToString();
        }
        /// <summary>
        /// Accepts a picture only if fileName is non-empty with no directory part and the fully
        /// resolved path of source lies inside the ~/UpFile/ folder.
        /// </summary>
        private bool IsUploadedPicture(string source, string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || fileName != System.IO.Path.GetFileName(fileName))
            {
                return false;
            }
            // The trailing separator stops a sibling folder whose name only begins with UpFile
            // from passing the prefix test.
            string root = System.IO.Path.GetFullPath(Server.MapPath("~/UpFile/")).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(Server.MapPath(source));
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Turns a comma-separated list into options whose values are the zero-based positions, so
        /// "Red,Blue" gives value 0 for Red and 1 for Blue; an empty string yields one empty option
        /// valued 0.
        /// </summary>
        public string setopen(string name)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < name.Split(',').Length; i++)
            {
                sb.Append("<option value='" + (i).ToString() + "'>" + name.Split(',')[i] + "</option>");
            }
            return sb.ToString();
        }
       }
}
