/*
 * Admin page that edits a dynamic page template identified by the request's dyID value. On first
 * load, TemplateDo.GetDynamicPage fetches all columns of that record, and its name, content and
 * text fill three text boxes. The button handler sends the three boxes back through
 * TemplateDo.UpdateDynamicPage. Name, content and dyID are required, while the text may be empty.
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

namespace PRIRONOR.Web.admin.Templates
{
    public class Mo_Dynamic_Modi : PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox DynamicPageName;
        protected TextBox DynamicPageText;
        protected TextBox TemplateContent;
        protected Button addBtn;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["dyID"]))
                {
                    // This calls the string overload declared below, not the page's own
                    // parameterless DataBind.
                    DataBind(Request["dyID"]);
                }
            }
        }


        //根据ID查询数据
        public void DataBind(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                DataSet ds = new DataSet();
                try
                {
                    ds = TemplateDo.GetDynamicPage("*", _id);
                    // When no row matches, the boxes stay empty and no message appears. Any
                    // exception during the read shows the read-failure text instead.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        DynamicPageName.Text = dr["DynamicPage_Name"].ToString();
                        TemplateContent.Text = dr["DynamicPage_Content"].ToString();
                        DynamicPageText.Text = dr["DynamicPage_Text"].ToString();
                    }
                }
                catch
                {
                    msg.Text = "<font color='red'>读取失败！</font>";
                }
            }
        }


        //修改模板
        protected void ModiBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // If a required value is missing, nothing is sent and no message is set.
                if (!string.IsNullOrEmpty(DynamicPageName.Text) && !string.IsNullOrEmpty(TemplateContent.Text) && !string.IsNullOrEmpty(Request["dyID"])) 
                {
                    int i=TemplateDo.UpdateDynamicPage(Request["dyID"], DynamicPageName.Text, DynamicPageText.Text, TemplateContent.Text);
                    // Any value of 0 or more counts as success, including 0.
                    if (i > -1)
                    {
                        msg.Text = "<font color='red'>修改成功！</font>";
                    }
                    else
                    {
                        msg.Text = "<font color='red'>修改失败！</font>";
                    }
                }
            }
            catch
            {
                msg.Text = "<font color='red'>修改失败！</font>";
            }

        }
    }
}
