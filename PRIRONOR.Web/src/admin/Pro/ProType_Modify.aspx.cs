/*
 * Edits a product type in MT_type together with its attribute rows in MT_butes. On the first load
 * with a positive "tid", BindData fills the name and attribute inputs and binds every MT_standard
 * row to respace. CutString, getcbox and getbutes are public helpers that return HTML or attribute
 * text used while the page renders. On submit, btn_Click first deletes the MT_butes ids listed in
 * hiddeles and then updates the MT_type row. It then walks the posted ckx_id names by position
 * alongside valuscobx, hiddes and Hidcbox, updating attribute rows that have a positive id and
 * inserting the rest under the type.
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
using System.Text;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.admin.Pro
{
    public partial class ProType_Modify : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Util.GetStringToInt32(Request["tid"]) > 0)
                {
                    BindData(Request["tid"]);
                }
            }
        }

        protected  void btn_Click(object sender, EventArgs e)
        {
            // After the tid check, _intLine holds the type id rather than a row count, so the
            // closing success test passes whenever tid is positive.
            int _intLine = 0;
            int _delsum = 0;
            string sqlstr = "";
            // hiddeles holds comma-separated ids with a trailing comma. For example, "4,9," is
            // trimmed and split into 4 and 9, and each id is deleted by its own statement.
            if (hiddeles.Value != "")
            {
                // The hidden value is trimmed and split again on every pass, both for the bound
                // and for the element read.
                for (int j = 0; j < hiddeles.Value.TrimEnd(',').Split(',').Length; j++)
                {
                    sqlstr = "delete from MT_butes where id=" + Util.GetStringToInt32(hiddeles.Value.TrimEnd(',').Split(',')[j]);
                    _delsum = SqlHelper.ExecuteNonQuery(sqlstr);
                }
            }

            // The deletions above have already run even when tid is missing or not positive.
            if (Util.GetStringToInt32(Request["tid"]) > 0)
            {
                _intLine = Util.GetStringToInt32(Request["tid"]);
                sqlstr = "update MT_type set typename=@typename,standardid=@standardid,attributes=@attributes where id=" + _intLine;
                SqlParameter[] param ={
                                     new SqlParameter("@typename",SqlDbType.NVarChar,50),
                                     new SqlParameter("@standardid",SqlDbType.NVarChar,100),
                                     new SqlParameter("@attributes",SqlDbType.NVarChar,50)
                                      };
                // The type name comes straight from the posted "required" field, not from the
                // server control, and passes through WebUtility.replaceStr.
                param[0].Value=WebUtility.replaceStr(Request.Form["required"]);
                if (!string.IsNullOrEmpty(valuelist.Value))
                {
                    // The trailing comma is trimmed, so "3,5," is stored as "3,5". getcbox later
                    // splits this value to decide which standards render as checked.
                    param[1].Value = WebUtility.replaceStr(valuelist.Value).TrimEnd(',');//里面包含Value属性选项
                }
                else
                {
                    param[1].Value = "";
                }
                param[2].Value = WebUtility.replaceStr(Request.Form["requireds"]);
               
                // The MT_type update runs here, and it runs a second time inside the condition
                // below whenever ckx_id is non-empty. The attribute loop starts only if that
                // second run reports a changed row.
                SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr, param);
                //保存属性
                if (!string.IsNullOrEmpty(Request.Form["ckx_id"]) && Request.Form["ckx_id"].TrimEnd(',') != "" && SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr, param) > 0)
                {
                    // Index i walks the ckx_id names and reads the same position from valuscobx,
                    // hiddes and Hidcbox. All four lists must therefore have the same count and
                    // order, or indexing past a shorter list throws.
                    for (int i = 0; i < Request.Form["ckx_id"].TrimEnd(',').Split(',').Length; i++)
                    {
                        // A positive id at this position means an existing attribute row to
                        // update; otherwise the name is inserted as a new attribute of this type.
                        if (Util.GetStringToInt32(valuscobx.Value.TrimEnd(',').Split(',')[i]) > 0)
                        {
                            sqlstr = "update MT_butes set butesname=@butesname,butesdes=@butesdes,butestyint=@butestyint where id=@id";
                            SqlParameter[] params2 = {
                                                 new SqlParameter("@id",SqlDbType.Int),
                                                 new SqlParameter("@butesname",SqlDbType.NVarChar,50),
                                                 new SqlParameter("@butesdes",SqlDbType.NVarChar,100),
                                                 new SqlParameter("@butestyint",SqlDbType.TinyInt)
                                               };
                            params2[0].Value = Util.GetStringToInt32(valuscobx.Value.TrimEnd(',').Split(',')[i]);
                            params2[1].Value = WebUtility.replaceStr(Request.Form["ckx_id"].TrimEnd(',').Split(',')[i]);//属性名称
                            // Descriptions are split on '|' rather than ',', so a description may
                            // contain commas.
                            params2[2].Value = WebUtility.replaceStr(hiddes.Value.TrimEnd('|').Split('|')[i]);//描述   

                            // The type flag is stored as TinyInt. getbutes renders the checkbox as
                            // checked only when the stored value reads "1".
                            params2[3].Value = WebUtility.replaceStr(Hidcbox.Value.TrimEnd(',').Split(',')[i]);//属性类型
                            _delsum = SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr, params2);
                        }
                        else
                        {
                            sqlstr = "insert into MT_butes(typeid,butesname,butesdes,butestyint)values(@typeid,@butesname,@butesdes,@butestyint)";
                            SqlParameter[] params2 = {
                                                 new SqlParameter("@typeid",SqlDbType.Int),
                                                 new SqlParameter("@butesname",SqlDbType.NVarChar,50),
                                                 new SqlParameter("@butesdes",SqlDbType.NVarChar,100),
                                                 new SqlParameter("@butestyint",SqlDbType.TinyInt)
                                               };
                            // New rows get the tid as their typeid, so getbutes lists them the
                            // next time this type is opened.
                            params2[0].Value = _intLine;      //类型ID值
                            params2[1].Value = WebUtility.replaceStr(Request.Form["ckx_id"].TrimEnd(',').Split(',')[i]);//属性名称
                            params2[2].Value = WebUtility.replaceStr(hiddes.Value.TrimEnd('|').Split('|')[i]);//描述   

                            params2[3].Value = WebUtility.replaceStr(Hidcbox.Value.TrimEnd(',').Split(',')[i]);//属性类型
                            _delsum = SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr, params2);
                        }
                    }
                }
                // Because _intLine is the positive tid here, this branch is always the one taken.
                if (_intLine > 0 || _delsum > 0)
                {
                    alert.showAndGo("修改商品类型成功！", "Pro_type.aspx");
                }
                else
                {
                    alert.showAndGo("发生异常！修改商品类型失败！", "Pro_type.aspx");
                }
            }
            else
            {
                // A missing or non-positive tid only reports failure and returns to the list; the
                // hiddeles deletions have already run by this point.
                alert.showAndGo("发生异常！修改商品类型失败！", "Pro_type.aspx");
            }
        }

        //绑定数据
        public void BindData(string id)
        {
            // Only typename and attributes are read. Because the filter is on id, the loop sets
            // the two inputs at most once per matching row.
            string str = "select typename,attributes from MT_type where id=" + Util.GetStringToInt32(id);
            using (SqlDataReader _sqlReader = SqlHelper.ExecuteReader(str))
            {
                while (_sqlReader.Read())
                {
                    required.Value = _sqlReader[0].ToString();
                    requireds.Value = _sqlReader[1].ToString();
                }
            }
            DataTable dtble = new DataTable();
            // All standards are bound newest first. The empty DataTable created above is replaced
            // by the query result.
            dtble = SqlHelper.ExecuteDataTable("select * from MT_standard order by id desc");
            respace.DataSource = dtble;
            respace.DataBind();
        }
        //截取字符串
        public string CutString(string str, string id, string sprc)
        {
            // Builds a link to space_Modify.aspx for the given id. The visible text is shortened
            // with WebUtility.GetLengthAll to 15 for str and 10 for sprc, the sprc part is added
            // in parentheses only when non-empty, and the full str goes in the title.
            string surl = "";
            if (!string.IsNullOrEmpty(sprc))
            {
                surl = "<a style=\"margin-left:10px;\" href='space_Modify.aspx?spaceid=" + id + "'  title='" + str + "'>" + WebUtility.GetLengthAll(str, 15) + "(" + WebUtility.GetLengthAll(sprc, 10) + ")</a>";
            }
            else
            {
                surl = "<a style=\"margin-left:10px;\" href='space_Modify.aspx?spaceid=" + id + "' title='" + str + "'>" + WebUtility.GetLengthAll(str, 15) + "</a>";
            }
            return surl;
        }

        #region 获取选中的规格

        /// <summary>
        /// Returns the checked attribute when id appears in the type's stored standardid list. For
        /// example, with standardid "3,5", id "5" gives "checked='checked'" and id "4" gives "".
        /// The comparison is exact string equality, and it runs one query per call.
        /// </summary>
        public string getcbox(string id)
        {
            string str = "";
            string _str = "";
            if (Util.GetStringToInt32(Request["tid"]) > 0)
            {
                _str = (string)SqlHelper.ExecuteScalar("select standardid from MT_type where id=" + Util.GetStringToInt32(Request["tid"]));
            }
            // Without a positive tid, _str stays "". Splitting it yields one empty element, so
            // only an empty id could match.
            for (int i = 0; i < _str.Split(',').Length; i++)
            {
                if (_str.Split(',')[i] == id)
                {
                    str = "checked='checked'";
                }
            }
            return str;
        }
        #endregion

        /// <summary>
        /// Builds one div per MT_butes row of the current type, with ids tables_0, tables_1 and so
        /// on. The inputs are named ckx_id (read-only name), txtbutesdes and cboxplay, and ckx_id
        /// is the field btn_Click reads back. Returns "" when tid is not positive.
        /// </summary>
        public string getbutes()
        {
            StringBuilder strbu = new StringBuilder();
            if (Util.GetStringToInt32(Request["tid"]) > 0)
            {
                int j = 0;
                string str = "select butesname,butesdes,butestyint,id from MT_butes where typeid=" + Util.GetStringToInt32(Request["tid"]);
                using (SqlDataReader _sqlReader = SqlHelper.ExecuteReader(str))
                {
                    while (_sqlReader.Read())
                    {
                        strbu.Append("<div id='tables_" + j + "'><table border=\"0\" bordercolor=\"#e3e3e3\" cellpadding=\"0\" cellspacing=\"0\" class=\"tablebody\"><tr onmouseover=\"this.style.backgroundColor='#F9F9F9'\" onmouseout=\"this.style.backgroundColor=''\" align=\"center\" height=\"25\">  <td style=\"color: Black;width:200px;\"><input readonly='readonly' Class=\"input_text\" name=\"ckx_id\" type=\"text\" maxlength=\"10\" value=\"" + _sqlReader[0].ToString() + "\" /><font color=\"red\">*</font></td><td style=\"word-break: break-all;\" width=\"300\"><input Class=\"input_text\" maxlength=\"80\" style=\" width:200px;\" name=\"txtbutesdes\" type=\"text\" value=\"" + _sqlReader[1].ToString() + "\"/></td><td width=\"100\">");
                        // The checkbox value is the attribute row id, and it is pre-checked when
                        // butestyint reads "1".
                        if (_sqlReader[2].ToString() == "1")
                        {
                            strbu.Append("<input name=\"cboxplay\" checked='checked' value='" + _sqlReader[3].ToString()+ "' type=\"checkbox\"/>");
                        }
                        else
                        {
                            strbu.Append("<input name=\"cboxplay\"  value='" + _sqlReader[3].ToString() + "'  type=\"checkbox\"/>");
                        }
                        // The delete image passes both the div index j and the database id to the
                        // client-side getParen call.
                        strbu.Append("</td><td width=\"100\"><a onclick=\"return showMsg('确定要删除吗？');\"><font color='#005f8c'><img style=\"cursor:pointer\" onclick=\"getParen(" + j + "," + _sqlReader[3].ToString()+ ")\" src=\"../images/no.gif\" border=\"0\" title=\"删除\" alt=\"删除\" /></font></a></td></tr></table></div>");
                        j++;
                    }
                }
            }
            return strbu.ToString();
        }
    }
}
