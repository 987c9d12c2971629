/*
 * Manages the extra pictures of one product, identified by the proid query value, on an admin
 * page. On first load it sends the user back to Pro_Add.aspx when proid is missing. It carries out
 * a delete request passed as IID and P in the query string, then checks whether the product has
 * any pictures. GetPicByColor renders the pictures as an HTML grid whose delete links point back
 * to this page with IID, proid and P. The upload button stores the file through
 * UploadFile.UploadPicFile, keeps the returned path in the slpicpath hidden field and inserts an
 * MT_Propic row.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.Common;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Pro
{
    public partial class Proaddpic : PageBase
    {
        public string upfilemax = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The page cannot work without a product, so the user is redirected before
                // anything else runs.
                if (String.IsNullOrEmpty(Request["proid"]))
                {
                    Response.Redirect("Pro_Add.aspx");
                    Response.End();
                }
                // A delete runs only when both IID and P are present, as in the links from
                // GetPicByColor. The redirect afterwards drops IID and P, so refreshing the page
                // does not repeat the delete.
                if (!String.IsNullOrEmpty(Request["IID"]) && !String.IsNullOrEmpty(Request["P"]))
                {
                    Delslpic(Request["P"], Request["IID"]);
                    Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "Proaddpic.aspx?proid=" + HttpUtility.UrlEncode(Request["proid"]));
                }
                Bind();
            }

        }
        /// <summary>
        /// 获得商品类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetEditProFastLink(string id)
        {
            string ReturnString = "";
            // The id is converted to an integer before it is placed in the query, and the scalar
            // result is turned into a string.
            ReturnString = Convert.ToString(SqlHelper.ExecuteScalar("select pro_type from MT_Pro where pro_id=" + (Util.GetStringToInt32(id))));
            return ReturnString;
        }
        /// <summary>
        /// 绑定商品图片
        /// </summary>
        public void Bind()
        { 
            if (!String.IsNullOrEmpty(Request["proid"]))
            {
                // int.Parse throws on a non-numeric proid. The table is used only to show the
                // empty message; its rows are not bound here.
                DataTable dt = SqlHelper.ExecuteDataTable("select id,propicUrl from MT_Propic where  proid="+int.Parse(Request["proid"]));
                if (dt.Rows.Count <= 0)
                {
                    morepicmsg.Text = "<br><center>暂无任何商品图片！</center>";
                }

                
            }
        }
        public string GetPicByColor(int id)
        {
            StringBuilder stb = new StringBuilder();
            using (SqlDataReader dr = SqlHelper.ExecuteReader("select id,propicUrl from MT_Propic where  proid=" + id))
            {
                // n counts the picture cells, and every fourth cell closes the row. For example,
                // after picture 4, 4 % 4 == 0 starts a new row, so picture 5 opens the second row.
                int n = 1;
                stb.Append("<table border=0 cellpadding=2 cellspacing=2 align=center width='100%' style='border:solid 1px #DDDDDD; padding:5px' ><tr>");
                while (dr.Read())
                {
                    stb.Append("<td style='border:solid 1px #DDDDDD; padding:5px'><table border=0 cellpadding=1 cellspacing=1 align=center width='130'   ><tr>");
                    stb.Append("<td height=120 width=85>图片：<a href=\"/" + dr[1].ToString() + "\" target=\"_blank\"><img src=\"../../" + dr[1].ToString() + "\"  height=80 width=80 border=\"0\" /></a></td>");
                    stb.Append("</td> </tr>");
                    stb.Append("<tr><td colspan=2><a href=\"?IID=" + dr[0].ToString() + "&proid=" + HttpUtility.UrlEncode(Request["proid"]) + "&P=" + dr[1].ToString() + "\"  style=\"color:red\" onclick=\"return confirm('您确定要删除吗？')\">删除</a></td></tr></table>");
                    stb.Append("</td>");
                    if (n % 4 == 0)
                    {
                        stb.Append("</tr><tr>");
                    }
                    n++;
                }
                stb.Append("</tr></table>");
            }
            return stb.ToString();
        }

        /// <summary>
        /// The file that gets removed comes from the stored row found by id; p is only checked for
        /// being non-empty.
        /// </summary>
        private void Delslpic(string p, string id)
        {
            if (!String.IsNullOrEmpty(Request["proid"]) && !String.IsNullOrEmpty(p) && !String.IsNullOrEmpty(id))
            {
                int picId = Util.GetStringToInt32(id);
                // The URL must be read before the row is deleted, because it cannot be looked up
                // once the row is gone.
                string storedUrl = Convert.ToString(SqlHelper.ExecuteScalar("select propicUrl from MT_Propic where id=" + picId));
                SqlHelper.ExecuteNonQuery("delete from MT_Propic where id=" + picId);
                if (!String.IsNullOrEmpty(storedUrl))
                {
                    string newFile = System.Web.HttpContext.Current.Server.MapPath("~/" + storedUrl);
                    if (File.Exists(newFile))
                    {
                        File.Delete(newFile);
                    }
                }
            }
        }
        protected void slupbtn_Click(object sender, EventArgs e)
        {
            
            slpic.Text = "";
            // The upload goes ahead only when proid converts to a positive integer.
            if (!String.IsNullOrEmpty(Request["proid"]) && Util.GetStringToInt32(Request["proid"])>0)
            {
                bool okupload = true;
                string reurl = "";
                // When no file is chosen, the upload is skipped and the path already kept in
                // slpicpath from an earlier postback is inserted instead.
                if (!String.IsNullOrEmpty(slupfile.FileName))
                {
                    reurl = PRIRONOR.DBUtility.UploadFile.UploadPicFile(slupfile, "UpFile/propic", "sl", 500);
                    // The upload helper reports failure by returning text that contains "error";
                    // any other return value is taken as the saved path.
                    if (reurl.IndexOf("error") == -1)
                    {
                        slpicpath.Value = reurl;
                        slupfile.Dispose();
                    }
                    else
                    {
                        okupload = false;
                        slpic.Text = "<br>图片上传失败！" + reurl;
                        return;
                    }

                }
                if (okupload)
                {
                    if (!string.IsNullOrEmpty(slpicpath.Value))
                    {
                        SqlParameter[] paras ={
                                          new SqlParameter("@proid",SqlDbType.Int),
                                          new SqlParameter("@propicUrl",SqlDbType.NVarChar,100)};
                        paras[0].Value = Request["proid"];
                        paras[1].Value = slpicpath.Value;
                       // The return value is treated as an affected-row count, so a result above
                       // zero means the row was inserted.
                       int  id = SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into MT_Propic(proid,propicUrl) values(@proid,@propicUrl)", paras);
                       if (id > 0)
                       {
                           // Reloading the page with only proid clears the hidden path, so the
                           // same picture is not inserted twice.
                           Response.Write("<script>alert('上传成功');location.href='Proaddpic.aspx?proid=" + Request["proid"] + "'</script>");
                       }
                       else {
                           slpic.Text = "请上传正确的图片！";
                       }
                    }
                    else
                    {
                        slpic.Text = "请上传图片！";
                    }
                }
                else {
                    slpic.Text = "请上传正确的图片！";
                }
            }
        }

        protected void btnnext_Click(object sender, EventArgs e)
        {
            // The second branch is reached only when proid is empty, and it redirects to the admin
            // index.
            Bind();
            if (!String.IsNullOrEmpty(Request["proid"]))
            {
                Response.Write("<script>alert('成功！返回商品管理');location.href='Pro_Manage.aspx'</script>");
            }
            else {
                Response.Redirect("../index.aspx");
            }

            
        }
    }
}
