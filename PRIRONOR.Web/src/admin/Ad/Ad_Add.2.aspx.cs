/*
 * Serves the admin form that adds an advertisement row to MT_Ad. The first request attaches
 * client-side onblur handling to the name and URL boxes. When the add button is clicked, the page
 * validators must pass, an optional thumbnail is uploaded or a typed path is required, and the
 * form values go into a parameterized insert. Success shows a message and navigates to
 * ad_Manage.aspx, while any exception in the handler puts a failure text in msg.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.DBUtility;
using PRIRONOR.BLL;
using PRIRONOR.Common;
using PRIRONOR.Model;
using System.Data.SqlClient;



namespace PRIRONOR.Web.admin.Ad
{
    public class Ad_Add : PageBase
    {
        /// <summary>
        /// Controls wired by ID to the page markup; picPath both receives the uploaded file's path
        /// and accepts a typed one.
        /// </summary>
        protected HtmlForm form1;
        protected Label msg;
        protected TextBox ad_name;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox ad_content;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected CheckBox isPic;
        protected TextBox picPath;
        protected FileUpload FileUpload1;
        protected TextBox ad_width;
        protected TextBox ad_height;
        protected TextBox ad_url;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox ad_des;
        protected CheckBox ad_isuse;
        protected Button AdAddBtn;

        protected void Page_Load(object sender, EventArgs e)
        {            
            if (!IsPostBack)
            {
                //前台js验证
                WebUtility.WebControlOnblur(ad_name);
                WebUtility.WebControlOnblur(ad_url);
            }       
        }

        #region Method
        protected void AdAddBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The validators must pass first; otherwise the handler does nothing further.
                if (this.Page.IsValid)
                {

                    //上传缩略图
                    if (isPic.Checked)
                    {
                        // An uploaded file takes precedence over any path already typed in
                        // picPath.
                        if (!string.IsNullOrEmpty(FileUpload1.FileName))
                        {
                            string newPicUrl = UploadFile.UploadPicFile(FileUpload1, "AdPic", "ad",Convert.ToInt32(PRIRONOR.DBUtility.UploadFile.AdMaxSize));
                            //判断文件格式和大小
                            if (newPicUrl.IndexOf("error") == -1)
                            {
                                picPath.Text = newPicUrl;
                            }
                            else
                            {
                                alert.show("上传失败！" + newPicUrl);
                                return;
                            }
                        }
                        else
                        {
                            // With the picture box checked, either an upload or a typed path is
                            // required; without either the handler stops.
                            if (string.IsNullOrEmpty(picPath.Text))
                            {
                                alert.show("你设置该信息为：包含缩略图片，但你当前尚未选择所要上传的图片或直接在 [缩略图片路径]中输入指定图片路径，请检查！");
                                return;
                            }
                        }
                    }

                    string strSql = "insert into MT_Ad(ad_Name,ad_Text,ad_IsPic,ad_PicPath,ad_Width,ad_Height,ad_Url,ad_Des,ad_IsUse)"
                        + "values(@ad_Name,@ad_Text,@ad_IsPic,@ad_PicPath,@ad_Width,@ad_Height,@ad_Url,@ad_Des,@ad_IsUse)";
                    // The declared sizes cap the text values, and ADO.NET truncates longer input
                    // to that size before sending; e.g. a 25-character name reaches the table as
                    // its first 20 characters.
                    SqlParameter[] parm ={
                                      new SqlParameter("@ad_Name",SqlDbType.NVarChar,20),
                                      new SqlParameter("@ad_Text",SqlDbType.NText,300),
                                          new SqlParameter("@ad_IsPic",SqlDbType.TinyInt),
                                          new SqlParameter("@ad_PicPath",SqlDbType.NVarChar,100),
                                          new SqlParameter("@ad_Width",SqlDbType.Int),
                                          new SqlParameter("@ad_Height", SqlDbType.Int),
                                           new SqlParameter("@ad_Url", SqlDbType.NVarChar,150),
                                          new SqlParameter("@ad_Des", SqlDbType.NText,200),
                                          new SqlParameter("@ad_IsUse", SqlDbType.TinyInt)
                                           };
                    parm[0].Value = WebUtility.replaceStr(ad_name.Text);
                    parm[1].Value = WebUtility.replaceStr(ad_content.Text);
                    // Checkboxes are stored as tinyint 1 or 0.
                    parm[2].Value = isPic.Checked ? 1 : 0;
                    parm[3].Value = WebUtility.replaceTextareaStr(picPath.Text);
                    // Width and height start at 100 and fall back to 100 whenever the conversion
                    // throws.
                    int width = 100; int hight = 100;
                    try
                    {
                        width = PRIRONOR.TemplateAction.Util.GetStringToInt32(ad_width.Text);
                    }
                    catch
                    {
                        width = 100;
                    }
                    try
                    {
                        hight = PRIRONOR.TemplateAction.Util.GetStringToInt32(ad_height.Text);
                    }
                    catch
                    {
                        hight = 100;
                    }

                    parm[4].Value = width;
                    parm[5].Value = hight;
                    parm[6].Value = WebUtility.replaceTextareaStr(ad_url.Text);
                    parm[7].Value = WebUtility.replaceStr(ad_des.Text);
                    parm[8].Value = ad_isuse.Checked ? 1 : 0;
                    int count = SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parm);
                    // ExecuteNonQuery returns the affected row count; any result above -1, zero
                    // included, is treated as success.
                    if (count > -1)
                    {
                        alert.showAndGo("添加广告成功！", "ad_Manage.aspx");
                        ad_name.Text = string.Empty;
                        ad_content.Text = string.Empty;
                        picPath.Text = string.Empty;
                        ad_url.Text = string.Empty;
                        ad_width.Text = string.Empty;
                        ad_height.Text = string.Empty;
                        ad_des.Text = string.Empty;
                    }
                    else
                    {
                        // A non-success count shows the failure text and reloads the page. This is
                        // separate from the exception path, which writes to the msg label instead.
                        alert.reload("抱歉！添加广告失败！");
                    }
                }
            }
            catch
            {
                // Any exception from the upload, the conversion or the insert ends here with a
                // generic failure text in msg and no alert.
                this.msg.Text = "抱歉！出现异常，添加广告失败！";
            }
        }
        #endregion  成员方法
    }
}
