/*
 * Adds an advertisement row to MT_Ad from the admin form. On first load, the name and URL boxes
 * get client-side onblur handling. AdAddBtn_Click checks the validators, takes the thumbnail path
 * from an upload or the typed value, parses width and height with a default of 100, and runs a
 * parameterized insert on the local-transaction connection string. Results and errors appear only
 * in the msg label, and the form stays on this page.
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

using PRIRONOR.DBUtility;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.Ad
{
    /// <summary>
    /// 添加广告
    /// </summary>
    public partial class Ad_Add : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(ad_name);
                WebUtility.WebControlOnblur(ad_url);
            }
        }

        protected void AdAddBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.Page.IsValid)
                {
                    string _uploadPath;
                    // The picture checks run only when the picture box is checked; otherwise
                    // picPath is inserted as typed.
                    if (isPic.Checked)
                    {
                        // An uploaded file wins over a typed path; the stored path returned by
                        // UploadPicFile replaces picPath's text.
                        if (!string.IsNullOrEmpty(FileUpload1.FileName.ToString()))
                        {
                            _uploadPath = UploadFile.UploadPicFile(FileUpload1, "AdPic", "ad", Convert.ToInt32(UploadFile.AdMaxSize));
                            // Any returned text containing "error" counts as a failed upload and
                            // ends the handler before the insert.
                            if (_uploadPath.IndexOf("error") == -1)
                            {
                                picPath.Text = _uploadPath;
                            }
                            else
                            {
                                alert.show("上传失败！" + _uploadPath);
                                return;
                            }
                        }
                        else
                        {
                            // Without an upload, a typed path is required while the picture box is
                            // checked.
                            if (string.IsNullOrEmpty(picPath.Text.ToString()))
                            {
                                alert.show("你设置该信息为：包含缩略图片，但你当前尚未选择所要上传的图片或直接在 [缩略图片路径]中输入指定图片路径，请检查！");
                                return;
                            }
                        }
                    }

                    string Sql_str = "insert into MT_Ad(ad_Name,ad_Text,ad_IsPic,ad_PicPath,ad_Width,ad_Height,ad_Url,ad_Des,ad_IsUse)"
                    + "values(@ad_Name,@ad_Text,@ad_IsPic,@ad_PicPath,@ad_Width,@ad_Height,@ad_Url,@ad_Des,@ad_IsUse)";

                    // Sizes cap the text values, so longer input is truncated to the declared
                    // length before it is sent.
                    SqlParameter[] arParamNews =
                    {
                        new SqlParameter("@ad_Name",SqlDbType.NVarChar,20),
                        new SqlParameter("@ad_Text",SqlDbType.NText,300),
                        new SqlParameter("@ad_IsPic",SqlDbType.TinyInt),
                        new SqlParameter("@ad_PicPath",SqlDbType.NVarChar,100),
                        new SqlParameter("@ad_Width",SqlDbType.Int),
                        new SqlParameter("@ad_Height",SqlDbType.Int),
                        new SqlParameter("@ad_Url",SqlDbType.NVarChar,150),
                        new SqlParameter("@ad_Des",SqlDbType.NText,200),
                        new SqlParameter("@ad_IsUse",SqlDbType.TinyInt)
                    };

                    arParamNews[0].Value = WebUtility.replaceStr(ad_name.Text.ToString());
                    arParamNews[1].Value = WebUtility.replaceStr(ad_content.Text.ToString());
                    arParamNews[2].Value = isPic.Checked ? 1 : 0;
                    arParamNews[3].Value = WebUtility.replaceTextareaStr(picPath.Text.ToString());

                    // int.Parse throws on empty, non-numeric or out-of-range text, and each catch
                    // then resets the value to 100; e.g. "" or "12px" gives 100, while "250" gives
                    // 250.
                    int _width = 100;
                    int _height = 100;
                    try
                    {
                        _width = int.Parse(ad_width.Text.ToString());
                    }
                    catch
                    { _width = 100; }
                    try
                    {
                        _height = int.Parse(ad_height.Text.ToString());
                    }
                    catch
                    { _height = 100; }

                    arParamNews[4].Value = _width;
                    arParamNews[5].Value = _height;

                    arParamNews[6].Value = WebUtility.replaceTextareaStr(ad_url.Text.ToString());
                    arParamNews[7].Value = WebUtility.replaceStr(ad_des.Text.ToString());
                    arParamNews[8].Value = ad_isuse.Checked ? 1 : 0;

                    int result = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, Sql_str, arParamNews);

                    // Any non-negative affected count, zero included, counts as success.
                    if (result > -1)
                    {
                        // Stays on this page and empties the boxes so another ad can be entered;
                        // the picture and in-use checkboxes keep their state.
                        msg.Text = "添加广告成功！";

                        ad_name.Text = "";
                        ad_content.Text = "";
                        picPath.Text = "";
                        ad_url.Text = "";
                        ad_width.Text = "";
                        ad_height.Text = "";
                        ad_des.Text = "";
                    }
                    else
                    {
                        msg.Text = "抱歉！添加广告失败！";
                    }
                }
            }
            catch
            {
                // Exceptions from the upload, parsing or the insert all end with the same generic
                // failure text.
                msg.Text = "抱歉！出现异常，添加广告失败！";
            }
        }

    }
}
