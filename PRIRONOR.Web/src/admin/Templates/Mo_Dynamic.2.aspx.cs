/*
 * Form for adding a dynamic page. On the first load, BindDataKind fills the kindid drop-down with
 * the top-level MT_Proclass rows (Parent_ID=0) ordered by Class_Order, after a placeholder item
 * with the value "0", and prefills TemplateContent with the content of one MT_DynamicPage row.
 * addBtn_Click needs a page name and template content, sends them with the description, selected
 * kind, key and name fields to TemplateDo.AddDynamicPage, then redirects through alert.showAndGo.
 */
using System;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Templates
{
    public class Mo_Dynamic : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox DynamicPageName;
        protected System.Web.UI.WebControls.TextBox txtDyname;
        protected System.Web.UI.WebControls.TextBox txtkey;
        protected System.Web.UI.WebControls.DropDownList kindid;
        protected System.Web.UI.WebControls.TextBox DynamicPageText;
        protected System.Web.UI.WebControls.TextBox TemplateContent;
        protected System.Web.UI.WebControls.Button addBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindDataKind();
            }
        }

        /// <summary>
        /// 添加动态固定页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void addBtn_Click(object sender, EventArgs e)
        {
            // Both the page name and the template content are required; if either is empty, the
            // click does nothing and shows no message.
            if (!string.IsNullOrEmpty(DynamicPageName.Text) && !string.IsNullOrEmpty(TemplateContent.Text))
            {

                    try
                    {
                        // If the placeholder is still selected, "0" is passed as the kind.
                        int _dynamicPageID = TemplateDo.AddDynamicPage(DynamicPageName.Text,DynamicPageText.Text, TemplateContent.Text, kindid.SelectedValue,txtkey.Text,txtDyname.Text);                        
                        // Any id above -1 counts as success and goes to the management page; a
                        // failure reloads this same URL.
                        if (_dynamicPageID > -1)
                        {
                            PRIRONOR.Common.alert.showAndGo("恭喜你！添加频道页面成功！", "Mo_Dynamic_Manage.aspx");
                        }
                        else
                        {
                            PRIRONOR.Common.alert.showAndGo("添加自定义页面失败！", Request.RawUrl);
                        }
                    }
                    catch
                    {
                    }
                
            }
        }


        /// <summary>
        /// 绑定数据集
        /// </summary>
        public void BindDataKind()
        {
            try
            {
                string sql = "select Class_ID,Class_Name,Class_Depth from MT_Proclass where Parent_ID=0";
                    sql += " order by Class_Order";
                using (SqlDataReader reader = SqlHelper.ExecuteReader(sql))
                {
                    kindid.Items.Clear();
                    kindid.Items.Add(new System.Web.UI.WebControls.ListItem("请选择", "0"));
                    while (reader.Read())
                    {
                        // The item text is cut by Util.GetSomeString with a limit of 8, and the
                        // item value is Class_ID.
                        kindid.Items.Add(new System.Web.UI.WebControls.ListItem(Util.GetSomeString(reader[1].ToString(), 8), reader[0].ToString()));
                    }
                } 
                sql = "select top 1 DynamicPage_Content from MT_DynamicPage ";
                // If MT_DynamicPage has no rows, ExecuteScalar returns null and ToString throws.
                // The catch then leaves TemplateContent empty, while the drop-down, already filled
                // above, is kept.
                TemplateContent.Text = SqlHelper.ExecuteScalar(sql).ToString();
            }
            catch
            {
            }
        }
    }
}
