/*
 * Lets an admin view and change the thumbnail settings of one MT_Pro row, chosen by the id request
 * value. On the first load, BindData reads pro_ispic and pro_picpath into the isPic checkbox and
 * the picPath text box. On save, modiBtn_Click can upload a new picture first, then writes both
 * fields back with a parameterized update and calls BindData again, so the form shows what was
 * stored. Every status message goes to the msg label.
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
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_Pic : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(picPath);
                BindData(Request["id"]);
            }
        }   
        
        public void BindData(string  id)
        {
            try
            {
                // With top 1 the loop below runs at most once; if no row matches, the controls
                // keep whatever values they already had.
                string sql = "select top 1  pro_ispic,pro_picpath  from MT_Pro where pro_id=" + Util.GetStringToInt32(id);     
                using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, null))
                {
                    while (reader.Read())
                    {
                        picPath.Text = reader[1].ToString();
                        // pro_ispic is compared as text with "1", so any other value, including a
                        // database null (which reads as an empty string), clears the checkbox.
                        isPic.Checked = reader[0].ToString() == "1" ? true : false;
                    }
                }
            }
            catch { }
        }
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            //开始
            bool success = true;
            //如果设置该耗材「拥有」缩略图片的属性
            if (isPic.Checked == true)
            {
                // When the picture flag is on, a chosen file wins and its stored path replaces
                // picPath; with no file, a path typed into picPath is kept as it is, and only an
                // empty picPath blocks the save.
                if (!String.IsNullOrEmpty(FileUpload1.FileName.ToString()))
                {
                    string path = UploadFile.UploadPicFile(FileUpload1, "ArtUploadPic", "propic", Convert.ToInt32(UploadFile.PrintMaxSize)); 
                   // UploadPicFile reports failure by returning text that contains "error"; that
                   // text is shown after the failure prefix and the row is not updated.
                   if (path.IndexOf("error")==-1)
                    {
                        picPath.Text = path;
                    }
                    else
                    {
                        success = false;
                        msg.Text = "上传失败！" + path;
                    }
                }
                else
                {
                    if (String.IsNullOrEmpty(picPath.Text.ToString()))
                    {
                        success = false;
                        msg.Text = "你设置该耗材为：包含缩略图片，但你当前尚未选择所要上传的图片或直接在 [缩略图片路径]中输入指定图片路径，请检查！";
                    }
                }
            }

            // When the flag is off no file check is made, and the current picPath text is still
            // written back unchanged.
            if (success)
            {
                try
                {
                    //构造参数列表
                    SqlParameter[] parameters = new SqlParameter[] { 
                                                new SqlParameter("@pro_ispic", SqlDbType.TinyInt),
                                                new SqlParameter("@pro_picpath", SqlDbType.NVarChar,100)
                    };

                    // The flag goes into the TinyInt parameter as the string "1" or "0".
                    parameters[0].Value = isPic.Checked ? "1" : "0";
                    parameters[1].Value = picPath.Text;
                    int flag = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,"update MT_Pro set pro_ispic=@pro_ispic,pro_picpath=@pro_picpath  where pro_id=" + Util.GetStringToInt32(Request["id"]), parameters);

                    // The check is greater than -1, so an update that touched zero rows, for
                    // example an id with no matching row, still shows the success message.
                    if (flag > -1)
                    {
                        msg.Text = "温馨提示：修改成功！";
                        // Rebinding re-reads the row, so the form shows the stored values and not
                        // just what was typed.
                        BindData(Request["id"]);
                    }
                    else
                    {
                        msg.Text = "温馨提示：抱歉！修改失败！";
                    }
                }
                catch
                {
                    msg.Text = "温馨提示：抱歉！修改失败！";
                }
            }
          //结束
             
           }
    }
}
