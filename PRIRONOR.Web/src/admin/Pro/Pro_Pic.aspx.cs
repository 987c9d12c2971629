/*
 * Edits the picture settings of one MT_Pro row, found by the numeric id request value. On the
 * first load, BindData fills the isPic checkbox and the picPath text box from pro_ispic and
 * pro_picpath. On save, modiBtn_Click optionally uploads a picture, writes both columns with
 * parameters, and on success reloads the form through BindData.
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
        public void BindData(string id)
        {
            try
            {
                // int.Parse throws when id is missing or not a number; the empty catch then leaves
                // the form blank with no message.
                SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1  pro_ispic,pro_picpath  from MT_Pro where pro_id=" + int.Parse(id) + "");
                while (reader.Read())
                {
                    picPath.Text = reader["pro_picpath"].ToString();
                    // Only the exact text "1" checks the box; a null column reads as an empty
                    // string and leaves it unchecked.
                    isPic.Checked = reader["pro_ispic"].ToString() == "1" ? true : false;
                }
                reader.Close();
            }
            catch
            {
            }
        }
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            bool flag = true;
            if (isPic.Checked)
            {
                // A newly uploaded file takes priority over a typed path; with no file, an empty
                // picPath blocks the save when the picture flag is checked.
                if (!string.IsNullOrEmpty(FileUpload1.FileName))
                {
                    string picExpr = UploadFile.UploadPicFile(FileUpload1, "ArtUploadPic", "propic", Convert.ToInt32(UploadFile.PrintMaxSize));
                    // A returned string that contains "error" marks the upload as failed, and that
                    // text is shown to the user.
                    if (picExpr.IndexOf("error") == -1)
                    {
                        picPath.Text = picExpr;
                    }
                    else
                    {
                        flag = false;
                        msg.Text = "上传失败！" + picExpr;
                    }

                }
                else
                {
                    if (string.IsNullOrEmpty(picPath.Text))
                    {
                        flag = false;
                        msg.Text = "你设置该耗材为：包含缩略图片，但你当前尚未选择所要上传的图片或直接在 [缩略图片路径]中输入指定图片路径，请检查！";
                    }
                }
            }
            if (flag)
            {
                try
                {
                    SqlParameter[] param = new SqlParameter[] {
                        new SqlParameter("@pro_ispic", SqlDbType.TinyInt),
						new SqlParameter("@pro_picpath", SqlDbType.NVarChar,100)};
                    param[0].Value = isPic.Checked ? "1" : "0";
                    param[1].Value = picPath.Text;
                    // A bad id makes int.Parse throw here, and the catch below reports a failed
                    // save.
                    int result = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Pro set pro_ispic=@pro_ispic,pro_picpath=@pro_picpath  where pro_id=" + int.Parse(Request["id"]) + "", param);
                    // Success requires at least one updated row; an id with no matching row shows
                    // the failure message.
                    if (result > 0)
                    {
                        msg.Text = "温馨提示：修改成功！";
                        // Reloading from the database confirms what was saved.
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
        }
    }
}
