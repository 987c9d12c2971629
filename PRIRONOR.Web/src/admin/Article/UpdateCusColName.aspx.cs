/*
 * Renames one of three custom type columns, CusCol1 to CusCol3, of an information channel. On
 * first load it shows a link for each column, each carrying the channelID. It also loads the
 * current name of the column given by colname into the text box and a hidden field. Saving writes
 * the text back to MT_InforChannel for the channel given by channelID.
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
using PRIRONOR.BLL;
using PRIRONOR.Common;
namespace PRIRONOR.Web.admin.Article
{
    public partial class UpdateCusColName : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request["channelID"]))
            {
                // The missing-channelID alert is raised before anything else; any later failure
                // caused by the missing value is absorbed by the catch below.
                alert.show("抱歉，参数传递有误！");
            }

            if (!IsPostBack)
            {
                try
                {
                    // The id is URL-encoded and then attribute-encoded because it is placed inside
                    // href attributes of HTML built by concatenation.
                    string _channelID = HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Request["channelID"] ?? ""));
                    msgcolname.Text = "<a href='?channelID=" + _channelID + "&colname=CusCol1'>自定义类型名称1</a>&nbsp;&nbsp;<a href='?channelID=" + _channelID + "&colname=CusCol2'>自定义类型名称2</a>&nbsp;&nbsp;<a href='?channelID=" + _channelID + "&colname=CusCol3'>自定义类型名称3</a>";
                    PRIRONOR.BLL.MT_Article myArticle = new PRIRONOR.BLL.MT_Article();
                    cuscol_name.Text = myArticle.GetCusColName(Request["channelID"], Request["colname"]);
                    colname.Value = Request["colname"];
                }
                catch
                { }
            }
        }

        protected void cuscolAddBtn_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    string _colName = Request["colname"];
                    // The column name is spliced into the SQL text as an identifier, so only the
                    // three known names are accepted; anything else reports failure without
                    // touching the database.
                    if (_colName != "CusCol1" && _colName != "CusCol2" && _colName != "CusCol3")
                    {
                        msg.Text = "修改失败！";
                        return;
                    }
                    string _cmdText = "update  MT_InforChannel  set "
                   + _colName + "=@colValue where MT_ID=" + int.Parse(Request["channelID"]);
                    // The new name passes through WebUtility.replaceStr and is sent as a
                    // parameter, while the channel id is parsed to an integer and concatenated.
                    SqlParameter[] _params = { new SqlParameter("@colValue", WebUtility.replaceStr(cuscol_name.Text)) };
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, _cmdText, _params);
                    msg.Text = "修改成功！";
                }
                catch
                { msg.Text = "修改失败！"; }
            }
        }
    }
}
