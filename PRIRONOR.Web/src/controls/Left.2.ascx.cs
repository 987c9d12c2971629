/*
 * User control that fills its leftStr label on every load, postbacks included, with the HTML
 * string returned by TemplateDo.GetAnalysisContent(2, 3); the values 2 and 3 are passed as they
 * stand.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.Web.Old_App_Code;
namespace PRIRONOR.Web.controls
{
    public class Left : System.Web.UI.UserControl
    {
        protected Label leftStr;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.leftStr.Text = BindData();
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <returns>返回分析内容</returns>
        public string BindData()//在页面上打印新闻分析
        {

            return PRIRONOR.TemplateAction.TemplateDo.GetAnalysisContent(2, 3);
        }
    }
}
