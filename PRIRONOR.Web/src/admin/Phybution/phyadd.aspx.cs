/*
 * Creates or edits one MT_phydion row holding a name, URL, description and phone. On the first
 * request, an "id" in the query string makes BindData copy that row into the text boxes and
 * relabel the button. On submit, Button1_Click reads the id from the query string again: a
 * positive id updates that row and any other value inserts a new one. Both branches send the four
 * boxes as SQL parameters. Success redirects to phylist.aspx through alert.showAndGo, and failure
 * writes text to msg.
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
using PRIRONOR.Common;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.admin.Phybution
{
    public partial class phyadd : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on the first request, so on postback the boxes keep what the
            // user typed, and Button1_Click saves that.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["id"]))
                {
                    BindData(Request["id"]);
                }
            }
        }

        public void BindData(string id)
        {
            // Any error while reading is swallowed, so a failed query or a missing row leaves the
            // form blank with its default button label.
            try
            {
                // The query-string id goes through Util.GetStringToInt32 before it is joined into
                // the SQL text.
                using (SqlDataReader _SqlReader = SqlHelper.ExecuteReader("select * from MT_phydion where id=" + Util.GetStringToInt32(id)))
                {
                    while (_SqlReader.Read())
                    {
                        dname.Text = _SqlReader["phyname"].ToString();
                        ddes.Text = _SqlReader["phydes"].ToString();
                        txturl.Text = _SqlReader["phyUrl"].ToString();
                        txtphon.Text = _SqlReader["phyphon"].ToString();
                        // The label changes only when a row was actually read, so the button text
                        // shows whether the form is editing or adding.
                        Button1.Text = "修 改";
                    }
                }
            }
            catch { }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid == true)
            {
                int _Pline = 0;
                try
                {
                    string Sqlstr = "";
                    SqlParameter[] param ={
                                         new SqlParameter("@phyname",SqlDbType.NVarChar,50),
                                         new SqlParameter("@phyUrl",SqlDbType.NVarChar,100),
                                         new SqlParameter("@phydes",SqlDbType.NVarChar,100),
                                         new SqlParameter("@phyphon",SqlDbType.NVarChar,20)
                                        };
                    param[0].Value = Util.ClearUnSafeString(dname.Text);
                    param[1].Value = Util.ClearUnSafeString(txturl.Text);
                    param[2].Value = Util.ClearUnSafeString(ddes.Text);
                    param[3].Value = Util.ClearUnSafeString(txtphon.Text);
                    // Add or edit is decided from the query string, not from the button label, so
                    // an id that converts to zero or less always inserts.
                    if (Util.GetStringToInt32(Request["id"]) > 0)
                    {

                        Sqlstr = "update MT_phydion set phyname=@phyname,phyUrl=@phyUrl,phydes=@phydes,phyphon=@phyphon where id=" + Util.GetStringToInt32(Request["id"]);
                        _Pline = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, Sqlstr, param);
                        // An update counts as success only when at least one row changed, so an id
                        // with no matching row shows the failure text.
                        if (_Pline > 0)
                        {
                            alert.showAndGo("修改成功！", "phylist.aspx");
                        }
                        else
                        {
                            msg.Text = "修改失败！";
                        }
                    }
                    else
                    {
                        Sqlstr = "insert into MT_phydion(phyname,phyUrl,phydes,phyphon)values(@phyname,@phyUrl,@phydes,@phyphon)";
                        _Pline = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, Sqlstr, param);
                        // The insert test is greater than -1, so any returned count of zero or
                        // more is treated as success.
                        if (_Pline > -1)
                        {
                            dname.Text = "";
                            ddes.Text ="";
                            txturl.Text="";
                            txtphon.Text="";
                            alert.showAndGo("添加成功！", "phylist.aspx");
                        }
                        else
                        {
                            msg.Text = "添加失败！";
                        }
                    }
                }
                catch
                {
                    // Any exception in either branch shows the add-failure text, even when the
                    // page was editing.
                    msg.Text = "添加失败！";
                }
            }
        }
    }
}
