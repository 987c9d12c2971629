/*
 * Writes a stored dynamic page straight into the response. The page id is the first '&'-separated
 * segment of the raw query string, so a query string such as "12&x=1" selects page 12.
 * TemplateDo.GetDynamicPage fetches that page's DynamicPage_Content. GetStringData.GetResultStr
 * processes the content, and the result is written with Response.Write, followed by a fixed footer
 * div.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
namespace PRIRONOR.Web
{
    public class Dynamic : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)//如果不是PostBack，则显示(该事物)的数据
            {
                this.BindData();
            }
        }
        /// <summary>
        /// 创建数据
        /// </summary>
        public void BindData()
        {
            int DynamicpageID = 0;//定义一变化(动态)页面的变量
            // The whole raw query string is used without a key name, so the id has to be its first
            // segment; if the conversion throws, the catch sets 0.
            string queryString = Request.ServerVariables["QUERY_STRING"];//查询字符串
            try
            {
                DynamicpageID = Util.GetStringToInt32(queryString.Split('&')[0]);//取"&"符号前面的字符串
            }
            catch
            {
                DynamicpageID = 0;
            }
            // Zero means no usable id, and nothing is written.
            if (DynamicpageID != 0) //如果(变化)页面的变量不为空,则实例化(变化)页面数据对象
            {
               DataSet ds = new DataSet();
                try
                {
                    ds = TemplateDo.GetDynamicPage("DynamicPage_Content", DynamicpageID.ToString());//根据动态页面的编号提取出DynamicPage_Content字段
                    // Only the first row is used; an empty result, or any exception while fetching
                    // or processing, writes nothing extra.
                    if (ds.Tables[0].Rows.Count > 0)//如果查询的数据集的行数大于0,则继续
                    {
                        #region
                        DataRow dr = ds.Tables[0].Rows[0];//声明变量
                        GetStringData d = new GetStringData();
                        Response.Write(d.GetResultStr(dr["DynamicPage_Content"].ToString()) +"<div class='ding' ><a href='http://www.vendor.example' target=\"_blank\" >(示例商务)示例科技提供技术支持</a></div>");
                        #endregion
                    }
                }
                catch
                {

                }
              
            }
        }
    }
}
