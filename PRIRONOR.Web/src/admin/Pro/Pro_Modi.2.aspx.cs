/*
 * Edits one MT_Pro product. On the first request it loads the row named by the id query parameter
 * into the form, and addBtn_Click writes the form back with one parameterized UPDATE. Several
 * values travel as delimited strings. Attributes are comma-joined attrId|optionIndex pairs, built
 * in addBtn_Click and parsed by GetButeValue. Picture paths are a comma list in hidpic.
 * Specification selections sit in hidsoke, which getstandard(temp, id) uses to precheck
 * checkboxes. The public fields open and imgsd hold HTML fragments built while loading, and
 * choosing a class in kind reloads the type and its attribute selects.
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
using PRIRONOR.Model;
using System.Text;

namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_Modi : PageBase
    {
        /// <summary>
        /// HTML of the attribute selects for the product's type, set by BindData or
        /// kind_SelectedIndexChanged.
        /// </summary>
        public string open = string.Empty;
        /// <summary>
        /// HTML of the picture thumbnails, each with a delete link, built by BindData.
        /// </summary>
        public string imgsd = string.Empty;
        /// <summary>
        /// Product type id read in Page_Load. It is set only during the first load, so on postbacks
        /// it keeps 0; getstandard reads it.
        /// </summary>
        private int tpid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup and loading happen only on the first request, so postbacks keep the user's
            // edits.
            if (!IsPostBack)
            {

                WebUtility.WebControlOnblur(this.sum);
                WebUtility.WebControlOnblur(this.vipprice);
                // Each call gets a pattern matching the characters not allowed in that box: digits
                // only here, letters and digits for type1, digits and dot for the prices.
                Util.TextBoxOnblurClear(this.txtscore, "[^0-9]");
                Util.TextBoxOnblurClear(this.txtLiit, "[^0-9]");
                Util.TextBoxOnblurClear(this.type1, "[^a-zA-Z0-9]");
                Util.TextBoxOnblurClear(this.sum, "[^0-9]");
                WebUtility.WebControlOnblur(this.price);
                //绑定
                BindDataDropDownList();


                // The dropdowns are filled before this, so BindData can select the stored brand
                // and stock values in them.
                if (!string.IsNullOrEmpty(Request.QueryString["id"]))
                {

                    // Reads protypeid as a string and converts it with Util.GetStringToInt32.
                    tpid = Util.GetStringToInt32(Convert.ToString(SqlHelper.ExecuteScalar("select top 1 protypeid from MT_Pro where pro_id=" + Util.GetStringToInt32(Request.QueryString["id"]))));
                    this.BindData(Request.QueryString["id"]);
                }
                Util.TextBoxOnblurClear(this.price, "[^0-9.]");
                Util.TextBoxOnblurClear(this.vipprice, "[^0-9.]");
            }

        }
        // 绑定数据
        public void BindData(string id)
        {
            string oldimg = string.Empty;
            if (!string.IsNullOrEmpty(id))
            {
                using (SqlDataReader dr = SqlHelper.ExecuteReader(" select * from MT_Pro where pro_id=" + Util.GetStringToInt32(id)))
                {
                    while (dr.Read())
                    {
                        // Selects the stored brand only if the list contains it, since setting a
                        // value the list lacks would throw.
                        if (this.brandnameList.Items.FindByValue(dr["bandID"].ToString()) != null) this.brandnameList.SelectedValue = dr["bandID"].ToString();
                        this.type.Text = dr["pro_type"].ToString();
                        this.type1.Text = dr["pro_type1"].ToString();
                        this.txtbao.Text = dr["pro_oldtype"].ToString();
                        this.sum.Text = dr["pro_sum"].ToString();
                        this.vipprice.Text = dr["pro_vipprice"].ToString();
                        this.price.Text = dr["pro_price"].ToString();
                        this.FCKeditor1.Value = dr["pro_des"].ToString();
                        // Runs while the product reader is still open. Every picture path goes
                        // both into a comma list and into a thumbnail block.
                        using (SqlDataReader dr1 = SqlHelper.ExecuteReader(" select propicUrl from MT_Propic where proid=" + Util.GetStringToInt32(id)))
                        {
                            while (dr1.Read())
                            {
                                oldimg += dr1[0].ToString() + ",";

                                // The path is HTML-encoded in src. Inside onclick it is
                                // JavaScript-string-encoded and then HTML-encoded, because the
                                // attribute is parsed as HTML before the script runs.
                                this.imgsd += "<div style=\"margin-left:3px;margin-bottom:5px;float:left;\"><img height=\"80\" width=\"100\" src='" + HttpUtility.HtmlEncode(dr1[0].ToString()) + "'><div style=\"background-color:#F2F2F2;line-height:15px;\">&nbsp;&nbsp;<span title=\"请谨慎操作！此操作是将图片从服务器中删除\" onclick=\"delpic('" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dr1[0].ToString())) + "')\" style=\"margin-top:5px;height:10px;  width:10px; cursor:pointer;\">删 除</span></div></div>";
                            }
                        }
                        // hidpic keeps the comma list without the trailing comma, and addBtn_Click
                        // saves its first entry as pro_picpath.
                        this.hidpic.Value = oldimg.TrimEnd(',');
                        if (this.dbStock.Items.FindByValue(dr["Stock"].ToString()) != null) this.dbStock.SelectedValue = dr["Stock"].ToString();
                        this.FCKeditor2.Text = dr["djguige"].ToString();
                        this.txtshou.Text = dr["dxguige"].ToString();
                        this.txtscore.Text = dr["score"].ToString();
                        // Stockst goes into hidsoke, the string getstandard(temp, id) reads to
                        // precheck specification checkboxes.
                        this.hidsoke.Value = dr["Stockst"].ToString();
                        this.txtLiit.Text = dr["proLiit"].ToString();
                        // These check boxes are only ever turned on here. A value other than 1
                        // leaves each at its default.
                        if (Convert.ToInt32(dr["status"]) == 1)
                        {
                            this.checkstatus.Checked = true;
                        }
                        if (Convert.ToInt32(dr["ishot"]) == 1)
                        {
                            this.checkhot.Checked = true;
                        }
                        if (Convert.ToInt32(dr["isRecomm"]) == 1)
                        {
                            this.checkRecomm.Checked = true;
                        }
                        // types gets a single entry for the stored type, named through
                        // weballname.GettypeName.
                        types.Items.Add(new ListItem(PRIRONOR.Web.Old_App_Code.weballname.GettypeName(dr["protypeid"].ToString()), dr["protypeid"].ToString()));
                        // btnid holds the saved attrId|optionIndex list, so the attribute selects
                        // open with the stored options chosen.
                        open = GetTypeAttributeSelects(int.Parse(dr["protypeid"].ToString()), dr["btnid"].ToString());


                    }
                }

            }


        }
        //获得规格
        public string getstandard()
        {
            StringBuilder GetSelectSpec = new StringBuilder();
            // standardid is placed unchanged inside the IN list below. An empty or missing value
            // becomes 0 so the query stays valid.
            string standards = Convert.ToString(SqlHelper.ExecuteScalar("select top 1 standardid from MT_type where id=" + this.tpid));
            if (string.IsNullOrEmpty(standards))
            {
                standards = "0";
            }
            using (SqlDataReader dr2 = SqlHelper.ExecuteReader("SELECT standardname, standardtyoe,standardnote,id FROM MT_standard where id in (" + standards + ")"))
            {
                while (dr2.Read())
                {
                    // Each standard becomes a table row. Its name and note form the header, and
                    // the cell holds checkboxes from getstandard(values, id).
                    GetSelectSpec.Append("<tr><th class=\"tabth\" align=\"right\">" + HttpUtility.HtmlEncode(dr2[0].ToString()) + "(" + HttpUtility.HtmlEncode(dr2[2].ToString()) + ")</th><td>" + getstandard(dr2[1].ToString(), dr2[3].ToString()) + "</td></tr>");
                    // hidsname gathers standard ids separated by |, giving for example 4|5 after
                    // the trim below.
                    this.hidsname.Value += dr2[3].ToString() + "|";
                }

            }
            this.hidsname.Value = this.hidsname.Value.TrimEnd('|');
            return GetSelectSpec.ToString();
        }
        // 获得对应的规格
        public string getstandard(string temp, string id)
        {
            StringBuilder GetSelectSpec = new StringBuilder();
            string idtemp = string.Empty;
            // hidsoke is split into comma entries of the form standardId|value.
            string[] tempStockst = this.hidsoke.Value.Split(new char[] { ',' });
            GetSelectSpec.Append("<div class=\"skuclist\"><ul><li style='float:left;' >");
            for (int i = 0; i < tempStockst.Length; i++)
            {
                // Keeps the entries belonging to this standard. With hidsoke 4|Red,4|Blue,5|XL and
                // id 4, idtemp ends as 4|Red,4|Blue.
                if (tempStockst[i].Split(new char[] { '|' })[0] == id)
                {
                    idtemp += tempStockst[i] + ",";
                }
            }
            idtemp = idtemp.TrimEnd(',');
            // An empty value list renders only the empty wrapper.
            if (!string.IsNullOrEmpty(temp))
            {
                // 获得对应的规格
                for (int i = 0; i < temp.Split(new char[] { ',' }).Length; i++)
                {
                    string specValue = HttpUtility.HtmlEncode(temp.Split(new char[] { ',' })[i]);
                    string specName = HttpUtility.HtmlEncode(id);
                    // Commas on both sides make the match exact per entry. With that idtemp and
                    // values Red,Green,Blue, Red and Blue are checked and Green isn't.
                    if (("," + idtemp + ",").Contains("," + id + "|" + temp.Split(new char[] { ',' })[i] + ","))
                    {
                        // Each checkbox is named cp_ plus the standard id, so all values of one
                        // standard share a name.
                        GetSelectSpec.Append("&nbsp;<input type='checkbox' checked='checked'  onclick='getstat()' value='" + specValue + "' id='' name='cp_" + specName + "'><span class='TextBoxReadWrite' size='12' id='txt_1627207_3232483'>" + specValue + "</span><input type='hidden' value='" + specValue + "' id='old_1627207_3232483'>&nbsp;&nbsp;");
                    }
                    else
                    {
                        GetSelectSpec.Append("&nbsp;<input type='checkbox'  onclick='getstat()' value='" + specValue + "' id='' name='cp_" + specName + "'><span class='TextBoxReadWrite' size='12' id='txt_1627207_3232483'>" + specValue + "</span><input type='hidden' value='" + specValue + "' id='old_1627207_3232483'>&nbsp;&nbsp;");
                    }

                }
            }

            GetSelectSpec.Append("</li></ul></div>");
            return GetSelectSpec.ToString();
        }
        // 绑定查询类别信息到下拉列表
        public void BindDataDropDownList()
        {
            try
            {
                this.kind.Items.Clear();
                using (SqlDataReader dr = SqlHelper.ExecuteReader("SELECT Class_ID, Class_Name, Parent_ID, Class_Path, Class_Depth, Class_Order, Class_Des FROM MT_Proclass  ORDER BY Class_Order"))
                {
                    // Value 0 is the top entry, and addBtn_Click refuses to save while it is
                    // selected.
                    kind.Items.Add(new ListItem("→顶级类别", "0"));
                    while (dr.Read())
                    {
                        string qzstr = string.Empty;
                        string qz = string.Empty;
                        for (int i = 1; i < Convert.ToInt32(dr["Class_Depth"]); i++)
                        {
                            // One prefix character for each depth level beyond the first, followed
                            // by ┝ and the name.
                            qz += "\uE800";
                        }
                        qzstr = qz + "┝" + dr[1].ToString();
                        kind.Items.Add(new ListItem(qzstr, dr[0].ToString()));
                    }
                }
                // Preselects the classid query value only when it exists in the list, since
                // setting a missing value would throw.
                if (!string.IsNullOrEmpty(Request.QueryString["classid"]) && kind.Items.FindByValue(Request.QueryString["classid"]) != null)
                {
                    kind.SelectedValue = Request.QueryString["classid"];
                }
                // Brand names with their ID as value fill brandnameList, which BindData and
                // addBtn_Click read as bandID.
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select ID, bandName from MT_band "))
                {
                    while (dr.Read())
                    {
                        brandnameList.Items.Add(new ListItem(dr[1].ToString(), dr[0].ToString()));
                    }

                }
            }
            catch
            { }

        }
        // 编辑信息
        protected void addBtn_Click(object sender, EventArgs e)
        {
            // Built as comma-joined attrId|optionIndex entries, the format GetButeValue parses.
            string butesname = string.Empty;

            if (!string.IsNullOrEmpty(types.SelectedValue))
            {
                // Rows are walked in the order returned, and i follows the Senbtn numbering
                // GetTypeAttributeSelects gives for the same type's MT_butes rows.
                using (SqlDataReader dr1 = SqlHelper.ExecuteReader("select id from MT_butes where typeid=" + Util.GetStringToInt32(types.SelectedValue)))
                {
                    int i = 0;
                    while (dr1.Read())
                    {
                        // n is the placeholder option, so an unchosen attribute is left out. Ids 7
                        // and 9 with Senbtn0=2 and Senbtn1=n give 7|2.
                        if (Request.Form["Senbtn" + i] == "n")
                        {
                            butesname = butesname + "";
                        }
                        else
                        {
                            // 获得商品属性值

                            butesname = butesname + dr1[0].ToString() + "|" + Request.Form["Senbtn" + i] + ",";
                        }
                        i++;
                    }
                }
            }
            butesname = butesname.TrimEnd(',');
            if (Page.IsValid)
            {
                bool proupload = true;
                // Both checks run, so when both fail, the description message replaces the class
                // message.
                if (kind.SelectedValue == "0")
                {
                    proupload = false;
                    msg.Text = "对不起！请选择商品的所属类别！如果暂没有类别请添加【<a href='../Class/ProClassAdd.aspx'>类别</a>】后再添加商品信息！ ";
                }

                if (string.IsNullOrEmpty(FCKeditor1.Value))
                {
                    proupload = false;
                    msg.Text = "对不起！请输入商品描述内容！";
                }
                // Saving also needs a non-empty type name. When it is empty the method ends
                // without setting a message.
                if (!string.IsNullOrEmpty(type.Text) && !string.IsNullOrEmpty(FCKeditor1.Value))
                {
                    //当商品是否能够发布状态为真时，执行保存操作！
                    if (proupload)
                    {
                        // The product id comes from the query string. Every other value is a
                        // parameter, and the indexes used below depend on the order of the parm
                        // array.
                        string sqlStr = "update MT_Pro set classID=@classID, pro_kind=@pro_kind,pro_brandName=@pro_brandName,pro_type=@pro_type,pro_type1=@pro_type1,pro_oldtype=@pro_oldtype,pro_sum=@pro_sum,pro_vipprice=@pro_vipprice,pro_price=@pro_price,pro_des=@pro_des,pro_ispic=@pro_ispic,pro_picpath=@pro_picpath,Stock=@Stock,djguige =@djguige,dxguige=@dxguige,bandID=@bandID,status=@status,ishot=@ishot,isRecomm=@isRecomm,protypeid=@protypeid, btnid=@btnid,score=@score,Stockst=@Stockst,proLiit=@proLiit where pro_id=" + PRIRONOR.TemplateAction.Util.GetStringToInt32(Request.QueryString["id"]);
                        SqlParameter[] parm = {
												 new SqlParameter("@classID",SqlDbType.Int),
												 new SqlParameter("@pro_kind",SqlDbType.Int),
                                                 new SqlParameter("@pro_brandName",SqlDbType.NVarChar,50),                   
                                                 new SqlParameter("@pro_type",SqlDbType.NVarChar,50),
                                                 new SqlParameter("@pro_type1",SqlDbType.NVarChar,50),
                                                 new SqlParameter("@pro_oldtype",SqlDbType.NVarChar,300),
                                                 new SqlParameter("@pro_sum",SqlDbType.NVarChar,50),
                                                 new SqlParameter("@pro_vipprice",SqlDbType.Decimal),
                                                 new SqlParameter("@pro_price",SqlDbType.Decimal),                               
                                                 new SqlParameter("@pro_des",SqlDbType.NText),
                                                 new SqlParameter("@pro_ispic",SqlDbType.TinyInt),
                                                 new SqlParameter("@pro_picpath",SqlDbType.NVarChar,150),
                                                 new SqlParameter("@Stock",SqlDbType.NVarChar, 10), 
                                                 new SqlParameter("@djguige",SqlDbType.NText), 
                                                 new SqlParameter("@dxguige",SqlDbType.NVarChar, 500), 
                                                 new SqlParameter("@bandID",SqlDbType.Int), 
                                                 new SqlParameter("@status",SqlDbType.TinyInt), 
                                                 new SqlParameter("@ishot",SqlDbType.TinyInt), 
                                                 new SqlParameter("@isRecomm",SqlDbType.TinyInt),
                                                  new SqlParameter("@protypeid",SqlDbType.Int), 
                                                  new SqlParameter("@btnid",SqlDbType.NVarChar, 50), 
                                                  new SqlParameter("@score",SqlDbType.Int),
                                                  new SqlParameter("@Stockst",SqlDbType.NText),
                                                  new SqlParameter("@proLiit",SqlDbType.Int)
											 };
                        int temp = 0;
                        // The first |-separated segment of the chosen class's Class_Path becomes
                        // classID, so a path 2|5|9 gives 2.
                        string[] parentClassID = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select Class_Path from MT_Proclass where " + " Class_ID=" + Util.GetStringToInt32(this.kind.SelectedValue)).ToString().Split(new char[] { '|' });
                        try
                        {
                            temp = Util.GetStringToInt32(this.kind.SelectedValue);
                        }
                        catch
                        { }
                        parm[0].Value = parentClassID[0];
                        parm[1].Value = temp;
                        // The brand name is looked up in MT_band by the selected brand ID and
                        // stored alongside bandID.
                        parm[2].Value = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select bandName from MT_band where ID=" + Util.GetStringToInt32(this.brandnameList.SelectedValue));
                        parm[3].Value = type.Text;
                        parm[4].Value = type1.Text;
                        parm[5].Value = txtbao.Text;
                        parm[6].Value = sum.Text;
                        // A price that doesn't parse is saved as 0.
                        decimal vipprice1 = 0;
                        decimal price1 = 0;
                        try
                        {
                            vipprice1 = Convert.ToDecimal(this.vipprice.Text);
                        }
                        catch
                        { }
                        try
                        {
                            price1 = Convert.ToDecimal(this.price.Text);
                        }
                        catch
                        { }
                        parm[7].Value = vipprice1;
                        parm[8].Value = price1;
                        parm[9].Value = FCKeditor1.Value;
                        //ishasPic 是否包含图片
                        parm[10].Value = "1";
                        // Only the first picture path is kept as pro_picpath: hidpic a.jpg,b.jpg
                        // gives a.jpg, and an empty hidpic gives an empty path.
                        parm[11].Value = this.hidpic.Value.Split(new char[] { ',' })[0];


                        parm[12].Value = PRIRONOR.TemplateAction.Util.ClearUnSafeString(this.dbStock.SelectedValue);
                        parm[13].Value = FCKeditor2.Text;
                        parm[14].Value = txtshou.Text;
                        parm[15].Value = this.brandnameList.SelectedValue;
                        // The check boxes map to 1 or 0 for status, ishot and isRecomm.
                        if (checkstatus.Checked)
                        {
                            parm[16].Value = 1;
                        }
                        else
                        {
                            parm[16].Value = 0;
                        }
                        if (checkhot.Checked)
                        {
                            parm[17].Value = 1;
                        }
                        else
                        {
                            parm[17].Value = 0;
                        }
                        if (checkRecomm.Checked)
                        {
                            parm[18].Value = 1;
                        }
                        else
                        {
                            parm[18].Value = 0;
                        }
                        // 商品绑定类型
                        parm[19].Value = types.SelectedValue;
                        // 属性选择的值
                        parm[20].Value = butesname;
                        // 会员购买商品的积分
                        parm[21].Value = PRIRONOR.TemplateAction.Util.ClearUnSafeString(this.txtscore.Text);
                        // 规格存储
                        parm[22].Value = this.hidstyoe.Value;
                        //活动商品报名数
                        parm[23].Value = Util.GetStringToInt32(this.txtLiit.Text);
                        // Any affected row counts as success.
                        int resultInt = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sqlStr, parm);
                        //修改商品信息成功
                        if (resultInt > 0)
                        {
                            msg.Text = "修改商品信息成功！";
                            // Reloads the form, then the written script shows an alert and sends
                            // the browser to Pro_Manage.aspx.
                            BindData(Request["id"]);

                            Response.Write("<script>alert('修改商品信息成功!返回商品列表');location.href='Pro_Manage.aspx'</script>");


                        }
                        else
                        {
                            msg.Text = "抱歉！修改商品信息失败！";

                        }


                    }
                }

            }


        }

        protected void kind_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing class clears the type list before refilling it.
            this.types.Items.Clear();
            // The top entry 0 leaves the type list empty.
            if (Util.GetStringToInt32(kind.SelectedValue) > 0)
            {
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select Class_typeid from MT_Proclass where Class_ID=" + Util.GetStringToInt32(this.kind.SelectedValue)))
                {

                    while (dr.Read())
                    {
                        types.Items.Add(new ListItem(PRIRONOR.Web.Old_App_Code.weballname.GettypeName(dr[0].ToString()), dr[0].ToString()));
                        // Passing "0" as the saved-value string applies no stored attribute
                        // options.
                        this.open = GetTypeAttributeSelects(int.Parse(dr[0].ToString()), "0");
                    }

                }
            }
        }

        //获得商品的属性
        public string GetTypeAttributeSelects(int tid, string temp)
        {
            StringBuilder getSelectOpet = new StringBuilder();
            getSelectOpet.Append("<th class=\"tabth\" align=\"right\" style=\"width:20%\"> 商品属性：</th><td class=\"style3\">");
            // tid is an int, so it goes straight into the query text.
            using (SqlDataReader dr = SqlHelper.ExecuteReader("select id,butesname,butesdes from MT_butes where typeid=" + tid))
            {
                int i = 0;
                while (dr.Read())
                {
                    // temp is "0" when there are no saved values. Otherwise each attribute looks
                    // up its saved option index.
                    if (temp != "0")
                    {
                        string buteValue = GetButeValue(temp, dr[0].ToString());
                        if (buteValue != null)
                        {
                            // Each select is named Senbtn plus its row index, the names
                            // addBtn_Click reads back, with n as the unselected option.
                            getSelectOpet.Append("&nbsp;<span>" + HttpUtility.HtmlEncode(dr[1].ToString()) + "&nbsp;&nbsp;<select name=\"Senbtn" + i + "\" id=\"Senbtn" + i + "\"><option value='n'>请选择</option>" + setopen(dr[2].ToString(), buteValue) + "</select></span>");
                        }
                        else
                        {

                            // An attribute with no saved entry is rendered with index 0.
                            getSelectOpet.Append("&nbsp;<span>" + HttpUtility.HtmlEncode(dr[1].ToString()) + "&nbsp;&nbsp;<select name=\"Senbtn" + i + "\" id=\"Senbtn" + i + "\"><option value='n'>请选择</option>" + setopen(dr[2].ToString(), "0") + "</select></span>");
                        }
                    }
                    else
                    {
                        getSelectOpet.Append("&nbsp;<span>" + HttpUtility.HtmlEncode(dr[1].ToString()) + "&nbsp;&nbsp;<select name=\"Senbtn" + i + "\" id=\"Senbtn" + i + "\"><option value='n'>请选择</option>" + setopen(dr[2].ToString(), "0") + "</select></span>");
                    }
                    i++;
                }

            }
            getSelectOpet.Append("</td>");
            return getSelectOpet.ToString();
        }
        /// <summary>
        /// Scans attrId|value pairs and returns the value of the first pair whose id matches. In
        /// 7|2,9|0, id 9 gives 0. No match, or a pair without |, gives null.
        /// </summary>
        private string GetButeValue(string temp, string id)
        {
            foreach (string part in temp.Split(new char[] { ',' }))
            {
                string[] kv = part.Split(new char[] { '|' });
                if (kv.Length > 1 && kv[0] == id)
                {
                    return kv[1];
                }
            }
            return null;
        }
        //设置选定
        public string setopen(string name, string temp)
        {
            StringBuilder options = new StringBuilder();
            // Option values are positions in the comma list of names, matching the index stored in
            // btnid.
            for (int i = 0; i < name.Split(new char[] { ',' }).Length; i++)
            {
                // temp must parse as an integer. S,M,L with temp 1 selects M, and temp 0 marks the
                // first real option selected.
                if (Convert.ToInt32(temp) == i)
                {
                    options.Append("<option value='" + i + "' selected=\"selected\">" + HttpUtility.HtmlEncode(name.Split(new char[] { ',' })[i]) + "</option>");

                }
                else
                {
                    options.Append("<option value='" + i + "'>" + HttpUtility.HtmlEncode(name.Split(new char[] { ',' })[i]) + "</option>");
                }
            }
            return options.ToString();

        }
    }
}
