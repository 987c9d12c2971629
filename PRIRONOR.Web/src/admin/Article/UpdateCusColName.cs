/*
 * Renames one of the three custom type columns, CusCol1 to CusCol2, for a channel in
 * MT_InforChannel. On the first load it builds links that pick a column, shows that column's
 * current name and keeps the chosen column in a hidden field. On save, the colname request value
 * must be one of the three column names before it is put into the UPDATE statement. The new name
 * is passed as a parameter.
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
namespace PRIRONOR.Web.admin.Article
{
    public class UpdateCusColName : PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected Label msgcolname;
        protected TextBox cuscol_name;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected HiddenField colname;
        protected Button AdAddBtn;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request["channelID"]))
            {
                // The alert does not stop the page. Loading continues, and the try block below
                // absorbs any failure from the missing id.
                alert.show("抱歉，参数传递有误！");

            }
            if (!IsPostBack)
            {
                try
                {
                    // The id is URL-encoded and then attribute-encoded because it is placed inside
                    // an href written as raw HTML.
                    string channelID = HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Request["channelID"]));
                    msgcolname.Text = "<a href='?channelID=" + channelID + "&colname=CusCol1'>自定义类型名称1</a>&nbsp;&nbsp;<a href='?channelID=" + channelID + "&colname=CusCol2'>自定义类型名称2</a>&nbsp;&nbsp;<a href='?channelID=" + channelID + "&colname=CusCol3'>自定义类型名称3</a>";
                    cuscol_name.Text = new PRIRONOR.BLL.MT_Article().GetCusColName(Request["channelID"], Request["colname"]);
                    colname.Value = Request["colname"];
                }
                catch { }

            }
        }

        protected void cuscolAddBtn_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    string column = WebUtility.replaceStr(Request["colname"]);
                    // The column name cannot be a SQL parameter, so the exact three-value check is
                    // what limits what can be concatenated into the UPDATE.
                    if (column != "CusCol1" && column != "CusCol2" && column != "CusCol3")
                    {
                        msg.Text = "修改失败！";
                        return;
                    }
                    SqlParameter[] parameters = { new SqlParameter("@colvalue", WebUtility.replaceStr(cuscol_name.Text)) };
                    // A channel id that is not numeric is converted to an integer, so the update
                    // then matches whatever rows have that id, possibly none.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update  MT_InforChannel  set " + column + "=@colvalue where MT_ID=" + Util.GetStringToInt32(Request["channelID"]), parameters);
                    msg.Text = "修改成功！";
                }
                catch
                {
                    msg.Text = "修改失败！";
                }
            }
        }
    }
}
