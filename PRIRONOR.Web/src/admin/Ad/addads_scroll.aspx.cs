/*
 * Adds or edits one row of MT_webscrolladlist from a name text box and an order drop-down. When
 * the query string has an id, Page_Load fills the form from that row on the first request and
 * relabels the button, and the click handler then updates that id; without an id the click inserts
 * a new row. On success the form is locked and msg shows links that carry the id, B and page query
 * values back to this page or to ads_scroll.aspx.
 */
namespace PRIRONOR.Web.admin.Ad
{
    using PRIRONOR.Common;
    using PRIRONOR.DBUtility;
    using PRIRONOR.TemplateAction;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class addads_scroll : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox scrollname;
        protected RequiredFieldValidator validatecname;
        protected DropDownList orderno;
        protected Label msg;
        protected Button actionbtn;

        protected void actionbtn_Click(object sender, EventArgs e)
        {
            // The validators must pass first; if they fail, msg asks for complete input and
            // nothing is written.
            if (base.Page.IsValid)
            {
                if (!string.IsNullOrEmpty(this.scrollname.Text))
                {
                    SqlParameter[] parameterArray1;
                    // Two typed parameters: the name as NVarChar(50) and souno as Int, filled from
                    // the drop-down's selected value string.
                    SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("@scrollname", SqlDbType.NVarChar, 50), new SqlParameter("@souno", SqlDbType.Int) };
                    parameterArray1 = parameterArray;
                    parameterArray1[0].Value = this.scrollname.Text;
                    parameterArray1[1].Value = this.orderno.SelectedValue;
                    // An id in the query string selects update mode. int.Parse converts it, so a
                    // non-numeric id throws before any SQL runs.
                    if (!string.IsNullOrEmpty(base.Request["id"]))
                    {
                        // The row count is compared with -1, so an update that matches no row
                        // (count 0) is still reported as success.
                        if (SqlHelper.ExecuteNonQuery(CommandType.Text, "update MT_webscrolladlist set scrollname=@scrollname,souno=@souno where id=" + int.Parse(base.Request["id"]), parameterArray1) > -1)
                        {
                            // Hiding the button and disabling the name box stops the same form
                            // from being submitted a second time.
                            this.actionbtn.Visible = false;
                            this.scrollname.Enabled = false;
                            // Query values are UrlEncoded and then HtmlEncoded before they go into
                            // the href attributes.
                            this.msg.Text = "<img src='../images/success.gif' border=0 /> 编辑成功！ <a href='addads_scroll.aspx?id=" + base.Server.HtmlEncode(base.Server.UrlEncode(base.Request["id"])) + "&B=" + base.Server.HtmlEncode(base.Server.UrlEncode(base.Request["B"])) + "'>继续编辑</a>     <a href='ads_scroll.aspx?page=" + base.Server.HtmlEncode(base.Server.UrlEncode(base.Request["page"])) + "&B=" + base.Server.HtmlEncode(base.Server.UrlEncode(base.Request["B"])) + "'>返回管理</a>";
                        }
                        else
                        {
                            alert.reload("提示： 编辑失败！");
                        }
                    }
                    else if (SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into MT_webscrolladlist(scrollname,souno) values(@scrollname,@souno)", parameterArray1) > -1)
                    {
                        this.actionbtn.Visible = false;
                        this.scrollname.Enabled = false;
                        this.msg.Text = " 提示：添加成功！<a href='addads_scroll.aspx?B=" + base.Server.HtmlEncode(base.Server.UrlEncode(base.Request["B"])) + "'>继续添加</a>   <a href='ads_scroll.aspx?B=" + base.Server.HtmlEncode(base.Server.UrlEncode(base.Request["B"])) + "'>返回管理</a>";
                    }
                    else
                    {
                        alert.reload("提示：添加失败！");
                    }
                }
            }
            else
            {
                this.msg.Text = "请输入完整信息后再提交！";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // This block runs only on the first request. Postbacks keep the form state, and the
            // click handler reads the id from the query string itself.
            if (!base.IsPostBack)
            {
                // Sets up the client-side clearing of the characters in Util.UnSafeSymbol, wrapped
                // in brackets as a character class.
                Util.TextBoxOnblurClear(this.scrollname, "[" + Util.UnSafeSymbol + "]");
                if (!string.IsNullOrEmpty(base.Request["id"]))
                {
                    // GetStringToInt32 converts the id here, while the click handler uses
                    // int.Parse for the same value.
                    this.Bind(Util.GetStringToInt32(base.Request["id"]));
                    this.actionbtn.Text = "修  改";
                }
            }
        }

        /// <summary>
        /// Disables the order drop-down before the query runs, so it stays disabled even when no
        /// row matches. If several rows came back, the last one would win. Any exception, such as a
        /// souno that is not among the drop-down's items, is swallowed and leaves the form partly
        /// filled.
        /// </summary>
        private void Bind(int id)
        {
            try
            {
                this.orderno.Enabled = false;
                using (SqlDataReader reader = SqlHelper.ExecuteReader("select scrollname,souno from MT_webscrolladlist where id=" + id))
                {
                    while (reader.Read())
                    {
                        this.scrollname.Text = reader["scrollname"].ToString();
                        this.orderno.SelectedValue = reader["souno"].ToString();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
