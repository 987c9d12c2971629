/*
 * Shows the login log in pages of 15 rows and lets an administrator delete one entry or clear the
 * whole table. On first load the page number is read from the page query value, then the grid is
 * bound, and if an ID query value is present that row is deleted and the grid bound again.
 * ShowPageText holds the navigation links built by Pager for the page markup.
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
using PRIRONOR.DBUtility;//Please add references
namespace PRIRONOR.Web.admin.Loginlog
{
    public partial class LoginLog : PageBase
    {
        public int pageIndexNow = 1;//当前页数
        public string ShowPageText = "";//用于显示导航按钮DEMO:上一页 下一页
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 分页相关代码
            if (!this.Page.IsPostBack)
            {
                if (Request.QueryString["page"] != null)//获取地址栏参数,控制页数
                {
                    try
                    {
                        // A value that cannot be converted, for example page=abc, falls back to
                        // page 1.
                        pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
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
                BindData();
                if (Request.QueryString["ID"] != "" && Request.QueryString["ID"] != null)
                {
                    // The deletion runs after the first bind, so DelAction rebinds to show the
                    // list without the removed row.
                    DelAction(int.Parse(Request.QueryString["ID"]));
                }
            }
            #endregion

        }


        public void DelAction(int _id)
        {
            //调用删除方法
            PRIRONOR.BLL.MT_loginLog _mt = new PRIRONOR.BLL.MT_loginLog();
            _mt.Delete(_id);
            BindData();
        }
        public void BindData()//绑定数据
        {
            //调用分页类  分页类 返回  dataset  参数   表名，要查询字段，分类字段，一页显示条数，当前页数，类型 ，与表名相同
            Pager pager = new Pager();

            // Reads the MT_loginlog page at pageIndexNow, 15 rows per page, ordered by the ID
            // field.
            jobList.DataSource = pager.PageSelect(DBUtility.SqlHelper.ConnectionStringLocalTransaction, "MT_loginlog", "*", "ID", 15, pageIndexNow, 1, "");
            jobList.DataBind();
            // Links point back to loginLog.aspx with a page value.
            ShowPageText = pager.PageText("loginLog.aspx");//获得显示导航按钮格式
        }

        protected void clearnBtn_Click(object sender, EventArgs e)
        {
            // truncate removes every row of the log at once; rebinding then shows an empty list.
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "truncate table  MT_loginlog");
            BindData();
        }
    }
}
