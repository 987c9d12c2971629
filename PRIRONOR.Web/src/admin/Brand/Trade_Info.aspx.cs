/*
 * Maintains trade categories in GridView_Class, with in-place editing and deletion through
 * Trade_Class. It also writes all categories and their sub-categories to Js/TradeClass.js. Each
 * grid event changes EditIndex or the data and then calls BindData again, because the grid only
 * shows rows from its most recent bind. DataKeys holds each row's Class_ID, and the edit and
 * delete handlers read it. createjs writes JavaScript arrays for both levels, plus two functions
 * that fill the select elements tradeClass and tradeClassSec.
 */
using PRIRONOR.BLL;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;


namespace PRIRONOR.Web.admin.Brand
{
    public class Trade_Info : PageBase
    {
        protected HtmlForm form1;
        protected Button Button2;
        protected GridView GridView_Class;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.BindData();
                
            }
        }
        public void BindData()
        {
            try
            {
                Trade_Class tClass = new Trade_Class();
                GridView_Class.DataSource = tClass.Class_Select();
                // Class_ID as the key lets DataKeys[rowIndex] supply the id for update and delete
                // without showing it in a column.
                GridView_Class.DataKeyNames = new string[] { "Class_ID" };
                GridView_Class.DataBind();
            }
            catch { }
        }

        protected void GridView_Class_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex does not redraw the grid by itself; the rebind renders that row
            // with editors.
            GridView_Class.EditIndex = e.NewEditIndex;
            BindData();
        }

        protected void GridView_Class_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            try
            {
                Trade_Class tClass = new Trade_Class();
                // The delete uses the key of the clicked row, and the rebind drops that row from
                // the display.
                tClass.Class_Delete(GridView_Class.DataKeys[e.RowIndex].Value.ToString());
                BindData();
            }
            catch { }
        }

        protected void GridView_Class_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            try
            {
                Trade_Class tClass = new Trade_Class();
                // In edit mode the first control of cell 0 is taken to be a TextBox, and its
                // trimmed text becomes the new name; a failed cast lands in the catch and leaves
                // the row in edit mode.
                tClass.Class_Update(GridView_Class.DataKeys[e.RowIndex].Value.ToString(),((TextBox)GridView_Class.Rows[e.RowIndex].Cells[0].Controls[0]).Text.Trim());
                // -1 takes the grid out of edit mode before the rebind.
                GridView_Class.EditIndex = -1;
                BindData();
            }
            catch { alert.show("更新失败！"); }
        }

        protected void GridView_Class_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            GridView_Class.EditIndex = -1;
            BindData();
        }

        protected void GridView_Class_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try 
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Only plain and alternate data rows get the prompt. The first control of cell
                    // 3 is taken as the delete link, and the confirm text shows the name in cell
                    // 0. When the user cancels the confirm, it returns false and the postback does
                    // not happen.
                    if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
                    {
                        (e.Row.Cells[3].Controls[0] as LinkButton).Attributes.Add("onclick", "javascript:return confirm('你确认要删除：\"" + e.Row.Cells[0].Text + "\"吗?')");
                    }
                }
            }
            catch { }
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Any error in createjs is reported with a message.
                createjs();
            }
            catch (System.Threading.ThreadAbortException) { throw; }
            catch { alert.show("Js生成失败！"); }
        }
        
        //生成js文件
        public void createjs()
        {
            string filename = "";
            // The file sits under the site root at Js\TradeClass.js and is overwritten on every
            // run (append false), encoded as UTF-8.
            filename = Server.MapPath("~") + "\\Js\\TradeClass.js";
            // The whole output is wrapped between a "<!--" line and a "-->" line.
            string strhtm = "<!-- \n";
            string sql1 = "";
            System.Data.DataSet ds = new DataSet();
            // In each row, column 0 is used as the id and column 1 as the name, both here and for
            // sub-categories, so the tables' column order decides the output.
            ds = SqlHelper.ExecuteDataSet(SqlHelper.ConnectionStringLocalTransaction, "select * from MT_TradeClass");
            System.Data.DataTable dt = ds.Tables[0];
            string tradeClassName = "var tradeClassName = [";
            string tradeClassInt = "var tradeClassInt = [";
            string tradeClassSecs = "";
            string tradeClassSecInt = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                // The first element has no leading comma; for example, names A and B with ids 1
                // and 2 give var tradeClassName = ["A","B"]; and var tradeClassInt = [1,2];.
                if (i == 0)
                {
                    // JavaScriptStringEncode escapes quotes and backslashes, so a name cannot end
                    // the string literal early.
                    tradeClassName += "\"" + HttpUtility.JavaScriptStringEncode(dr[1].ToString()) + "\"";
                    tradeClassInt += dr[0].ToString();
                }
                else
                {
                    tradeClassName += ",\"" + HttpUtility.JavaScriptStringEncode(dr[1].ToString()) + "\"";
                    tradeClassInt += "," + dr[0].ToString();
                }
                sql1 = "select * from MT_TradeClass_Sec where Class_ParentID=" + dr[0];
                // One reader is opened per top-level category and closed at the end of the same
                // loop pass.
                SqlDataReader sdr1 = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql1, null);
                int j = 0;
                int pid = Convert.ToInt32(dr[0]);
                // Every category id written here gets its own pair of variables, such as
                // tradeClassSecs7 and tradeClassSecInt7, which is an empty array when the category
                // has no children.
                tradeClassSecs += "var tradeClassSecs" + pid + "=[";
                tradeClassSecInt += "var tradeClassSecInt" + pid + "=[";
                while (sdr1.Read())
                {
                    if (j == 0)
                    {
                        tradeClassSecs += "\"" + HttpUtility.JavaScriptStringEncode(sdr1[1].ToString()) + "\"";
                        tradeClassSecInt += sdr1[0].ToString();
                    }
                    else
                    {
                        tradeClassSecs += ",\"" + HttpUtility.JavaScriptStringEncode(sdr1[1].ToString()) + "\"";
                        tradeClassSecInt += "," + sdr1[0].ToString();
                    }
                    j++;
                }
                tradeClassSecs += "];\n";
                tradeClassSecInt += "];\n";
                sdr1.Close();
            }

            tradeClassName += "];\n";
            tradeClassInt += "];\n";
            strhtm += tradeClassName + tradeClassInt + tradeClassSecs + tradeClassSecInt;
            string js = "";
            js += "function tradeFun(provid){ \n";
            js += "var e = document.getElementById('tradeClass'); \n";
            js += "for (var i=0; i<tradeClassName.length; i++){ \n";
            js += "e.options.add(new Option(tradeClassName[i], tradeClassInt[i])); \n";
            // The index is offset by one, on the assumption that the page's select already holds
            // one option before these are added.
            js += "if (tradeClassInt[i] == provid) e.selectedIndex=i+1;//设置初始值 \n";
            js += "} \n";
            js += "} \n";

            js += "function tradeSecFun(n,cityid){ \n";
            js += "var e = document.getElementById('tradeClassSec'); \n";
            // The second select is emptied and given a placeholder with value 0, which is why i+1
            // matches below; n of 0 stops after the placeholder.
            js += "document.getElementById('tradeClassSec').length=0; \n";
            js += "e.options.add(new Option('请选择','0'));";
            js += "if (n == 0) return; \n";
            // eval builds the variable name from n; for example n=7 reads tradeClassSecs7 and
            // tradeClassSecInt7.
            js += "var a = eval('tradeClassSecs'+ n); \n";
            js += "var b = eval('tradeClassSecInt'+ n); \n";
            js += "for (var i=0; i<a.length; i++){ \n";
            js += "e.options.add(new Option(a[i], b[i])); \n";
            js += "if (b[i] == cityid) e.selectedIndex=i+1; \n";
            js += "} \n";
            js += "} \n";
            strhtm += js + "--> \n";
            StreamWriter sw = new StreamWriter(filename, false, System.Text.Encoding.UTF8);
            sw.Write(strhtm);
            sw.Flush();
            sw.Close();
            alert.show("Js生成成功！");

            Response.End();
        }
    }
}
