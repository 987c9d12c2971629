/*
 * Edits an existing dynamic page record identified by the dyID request value. On first load, the
 * kind drop-down is filled from top-level MT_Proclass rows. The stored record is then read through
 * TemplateDo.GetDynamicPage and copied into the text boxes and the selection. The drop-down must
 * be filled first so the stored kind can be selected. On click, the name, content and dyID must
 * all be non-empty before TemplateDo.UpdateDynamicPage is called with every field, and the outcome
 * is written as red HTML into the msg label.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;



namespace PRIRONOR.Web.admin.Templates
{
    public class Mo_Dynamic_Modi : PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox DynamicPageName;
        protected TextBox txtDyname;
        protected TextBox txtkey;
        protected DropDownList kindid;
        protected TextBox DynamicPageText;
        protected TextBox TemplateContent;
        protected Button addBtn;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                BindDataKind();
                // Without dyID the form stays empty, and the save handler will not update
                // anything.
                if (!string.IsNullOrEmpty(Request["dyID"]))
                {
                    DataBind(Request["dyID"]);
                }
            }
        }
        /// <summary>
        /// 模型ID
        /// </summary>
        /// <param name="_id"></param>
        public void DataBind(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                DataSet ds = new DataSet();

                // Any read failure is swallowed, leaving the fields as they were.
                try
                {

                    ds = PRIRONOR.TemplateAction.TemplateDo.GetDynamicPage("*", _id);

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];


                        DynamicPageName.Text = dr["DynamicPage_Name"].ToString();

                        TemplateContent.Text = dr["DynamicPage_Content"].ToString();
                        DynamicPageText.Text = dr["DynamicPage_Text"].ToString();

                        // Setting SelectedValue to a value that is not in the list throws. A
                        // stored kind missing from the top-level classes therefore leaves the
                        // placeholder selected.
                        if (kindid.Items.FindByValue(dr["Dykindid"].ToString()) != null)
                        {
                            kindid.SelectedValue = dr["Dykindid"].ToString();
                        }
                        txtDyname.Text = dr["Dyname_Name"].ToString();
                        txtkey.Text = dr["Dynamekey"].ToString();
                    }
                }
                catch { }

            }
        }


        protected void ModiBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(DynamicPageName.Text) && !string.IsNullOrEmpty(TemplateContent.Text) && !string.IsNullOrEmpty(Request["dyID"]))
                {
                    int id = PRIRONOR.TemplateAction.TemplateDo.UpdateDynamicPage(Request["dyID"], DynamicPageName.Text, DynamicPageText.Text, TemplateContent.Text, kindid.SelectedValue, txtkey.Text, txtDyname.Text);

                    // Any result above -1 counts as success, so a return of 0 still shows the
                    // success message.
                    if (id > -1)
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
        /// <summary>
        /// 绑定动态模型栏目类型
        /// </summary>
        public void BindDataKind()
        { 
            try
            {
                //栏目

                string strSql = "select Class_ID,Class_Name,Class_Depth from MT_Proclass where Parent_ID=0";
                strSql += " order by Class_Order";
                using (SqlDataReader dr = PRIRONOR.DBUtility.SqlHelper.ExecuteReader(strSql))
                {
                    kindid.Items.Clear();
                    // The placeholder has value 0, which is what the update receives as the kind
                    // when no class is chosen.
                    kindid.Items.Add(new ListItem("请选择", "0"));
                    while (dr.Read())
                    {
                        // Each item shows the class name prefixed by ┝ and passed through
                        // GetSomeString with 8, and keeps Class_ID as its value.
                        kindid.Items.Add(new ListItem(PRIRONOR.TemplateAction.Util.GetSomeString("┝" + dr[1].ToString(), 8), dr[0].ToString()));
                    }
                }


            }
            catch { }
        }
       
    }

}
