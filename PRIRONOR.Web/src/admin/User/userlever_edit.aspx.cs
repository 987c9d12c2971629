/*
 * Adds a user grade to MT_grade. On first load it attaches blur handling to the inputs and
 * preselects the default radio according to whether a default grade already exists. On submit it
 * counts existing default grades and grades with the same name before checking validators. It then
 * refuses a second default, refuses a duplicate name, or inserts the new grade with parameters and
 * clears the boxes.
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
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.User
{ 
    public class userlever : PageBase
    {
        protected HtmlForm form1;
        protected TextBox ad_name;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox ad_content;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox ad_url;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RadioButton ad_isuse;
        protected RadioButton isuse_no;
        protected Label msg;
        protected Button AdAddBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(ad_name);
                // ad_content and ad_url are given the pattern [^0-9], which matches any character
                // that is not a digit.
                PRIRONOR.TemplateAction.Util.TextBoxOnblurClear(ad_content, "[^0-9]");
                PRIRONOR.TemplateAction.Util.TextBoxOnblurClear(ad_url, "[^0-9]");
                int gradeinfodefault = (int)DBUtility.SqlHelper.ExecuteScalar("select count(id) from MT_grade where gradedefault=1");
                // With no default grade yet, the yes option ad_isuse is preselected; otherwise
                // isuse_no is, since only one default is accepted on submit.
                if (gradeinfodefault < 1)
                {
                    ad_isuse.Checked = true;
                    isuse_no.Checked = false;   
                }
               else
                { ad_isuse.Checked =false;
                isuse_no.Checked = true;
                
                
                }
            }
        }
        protected void AdAddBtn_Click(object sender, EventArgs e)
        {

            
                try
                {

                    
                    // Both counts run before Page.IsValid is checked, so they hit the database
                    // even when a required field is empty.
                    int gradeinfodefault = (int)DBUtility.SqlHelper.ExecuteScalar("select count(id) from MT_grade where gradedefault=1");
                    SqlParameter namePara = new SqlParameter("@gradeName", SqlDbType.NVarChar, 50);
                    namePara.Value = WebUtility.replaceStr(ad_name.Text);
                    // The name passes through the same replaceStr call as the insert, so the
                    // duplicate check compares against the form that would be stored.
                    int NameOne=   (int)DBUtility.SqlHelper.ExecuteScalar(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select count(id) from MT_grade where gradeName=@gradeName", namePara);

                    if (Page.IsValid)
                    {
                        // A second default is refused and the radios are switched to no, so
                        // resubmitting adds the grade as a non-default one.
                        if (gradeinfodefault >= 1 && ad_isuse.Checked)
                        {
                            msg.Text = "抱歉！默认等级已经存在！";
                            ad_isuse.Checked = false;
                            isuse_no.Checked = true;

                        }
                        else
                        {
                            if (NameOne > 0)
                            {
                                msg.Text = "抱歉！等级名称已经存在！";
                                // Returning here skips the insert and leaves the typed values in
                                // place for correction.
                                return;
                            
                            }
                            else
                            {
                            string _sqls = "insert into MT_grade(gradeName,gradetage,gradeintegral,gradedefault)values(@gradeName,@gradetage,@gradeintegral,@gradedefault)";
                            SqlParameter[] paras = { new SqlParameter("@gradeName",SqlDbType.NVarChar,50)
                                                        ,new SqlParameter("@gradetage", SqlDbType.Float)
                                                            ,new SqlParameter("@gradeintegral",SqlDbType.Int)
                                                                ,new SqlParameter("@gradedefault",SqlDbType.TinyInt)
                                                             
                                                   };
                            paras[0].Value = WebUtility.replaceStr(ad_name.Text);
                            // The converted integer is divided by 100.0, so if ad_content converts
                            // to 85, the Float column receives 0.85.
                            paras[1].Value = PRIRONOR.TemplateAction.Util.GetStringToInt32(ad_content.Text) / 100.0;
                            // The text goes into an Int parameter, so a value that cannot convert
                            // makes the command fail and ends in the catch message.
                            paras[2].Value = WebUtility.replaceTextareaStr(ad_url.Text);
                            // The checked state of ad_isuse becomes 1 or 0 for gradedefault.
                            paras[3].Value = (ad_isuse.Checked) ? 1 : 0;


                            int flag = DBUtility.SqlHelper.ExecuteNonQuery(CommandType.Text, _sqls, paras);
                            if (flag > -1)
                            {
                                msg.Text = "添加等级成功！";
                                // Only the text boxes are cleared; the radio choice stays as
                                // submitted.
                                ad_name.Text = "";
                                ad_content.Text = "";
                                ad_url.Text = "";
                            
                            }
                            else
                            {
                                msg.Text = "抱歉！添加等级失败！";
                            
                            }
                            }
                        }
                    }

                }
                catch
                { 
                
                    msg.Text = "抱歉！出现异常，添加等级失败！";
                }

        }
    }
}
