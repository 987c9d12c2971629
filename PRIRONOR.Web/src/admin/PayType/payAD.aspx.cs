/*
 * Lets an admin edit the payment text stored in column paycontent of the MT_Config row with id 1.
 * The first request loads it into the editor textarea, and the button writes the edited text back
 * through a parameterized update and reports the result in msg.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;


namespace PRIRONOR.Web.admin.PayType
{
    public class paydes : PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected HtmlTextArea FCKeditor1;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Loading only on the first request keeps a posted-back edit from being replaced by
            // the stored text before Button1_Click reads it.
            if (!IsPostBack)
            {

                BindData();
            }



        }

        public void BindData()
        {
            try
            {



                FCKeditor1.Value = (string)SqlHelper.ExecuteScalar("select paycontent from MT_Config where id=1");




            }
            catch
            { }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {

            // Empty text skips the update, so the stored content is never cleared here and no
            // message appears.
            if (!string.IsNullOrEmpty(FCKeditor1.Value))
            {

                SqlParameter pares = new SqlParameter("@con", SqlDbType.Text);
                pares.Value = FCKeditor1.Value;
                int f = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Config set paycontent=@con where id=1", pares);


                if (f > -1)
                {


                    msg.Text = "修改成功！";



                }
                else
                {
                    msg.Text = "修改失败！";

                }
            }
        }
    }
 
}
