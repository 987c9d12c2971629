/*
 * Admin page that writes database backup files into the site's App_Data folder and lists and
 * deletes them. Button2_Click builds a .bak path from the typed name and refuses paths that
 * resolve outside App_Data or that already exist. It then asks SqlHelper.BackUpDataBase to write
 * the file, and Bind refreshes GridView1 from the folder after each attempt. Row deletion turns
 * the grid's data key into a file path, either directly under App_Data or under the folder named
 * by the dirPath query value. The file is deleted only when IsInsideFolder confirms the path stays
 * under App_Data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.DBUtility;
using System.IO;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.Database
{
    public partial class BackUpDB : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(txtBackFileName);
                Bind();
            }
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {
                // A blank name does nothing. Otherwise the typed name only gains the .bak suffix,
                // so the containment test below is what stops a name such as "..\x" from leaving
                // App_Data.
                if (!string.IsNullOrEmpty(txtBackFileName.Text.Trim()))
                {
                    string FileName = txtBackFileName.Text.Trim() + ".bak";//这是在数据库备份文件夹中将生成的备份文件名
                    // The path is two levels up from this page, which maps to the site's App_Data
                    // folder.
                    string constr = Server.MapPath("../../App_Data"); //生成的文件物理磁盘路径
                    string FullPath = constr + "\\" + FileName; //包括文件名的备份文件的物理磁盘路径
                    if (!IsInsideFolder(constr, FullPath))
                    {
                        Bind();
                        alert.showAndGo("对不起，创建备份设备失败，请重试！", "BackUpDB.aspx");
                    }
                    //如果服务器上已经有了该备份文件，则提示换用另一个文件名
                    else if (File.Exists(FullPath))
                    {
                        alert.show("该备份文件已经存在，请换用另一个备份文件名！");
                    }
                    else
                    {
                        try
                        {
                            // Success is signalled by the string "1". On success the name box is
                            // cleared and the grid rebound; any other result shows the alert and
                            // reloads the page.
                            if (SqlHelper.BackUpDataBase(FileName, FullPath) == "1")
                            {
                                txtBackFileName.Text = "";
                                Bind();
                            }
                            else
                            {
                                Bind();
                                alert.showAndGo("对不起，创建备份设备失败，请重试！", "BackUpDB.aspx");
                            }
                        }
                        catch
                        {
                            Bind();
                            alert.showAndGo("对不起，创建备份设备失败，请重试！", "BackUpDB.aspx");
                        }
                    }
                }
            }
            catch
            {
                Bind();
                alert.showAndGo("对不起，创建备份设备失败，请重试！", "BackUpDB.aspx");
            }
        }

        protected void Bind()
        {
            try
            {
                // Any failure leaves the grid as it was, and no message is shown.
                this.GridView1.DataSource = TemplateCategory.GetCategorysAndFile(Server.MapPath("../../App_Data"));
                this.GridView1.DataBind();
            }
            catch
            {
            }
        }
        protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // In every data row, clicking the first cell calls the client-side
                // AttempToGetValue function.
                e.Row.Cells[0].Attributes.Add("onclick", "AttempToGetValue();");
            }
        }
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Only the text after the last '>' in the key is kept; for example "a>b>c.bak" gives
            // "c.bak". A key with no '>' is kept whole, because LastIndexOf returns -1 and the
            // substring then starts at 0.
            string _url = (string)GridView1.DataKeys[e.RowIndex].Value;
            _url =_url.Substring(_url.LastIndexOf('>') + 1);

            // With no dirPath the file is looked up directly under App_Data.
            if (string.IsNullOrEmpty(Request.QueryString["dirPath"])) //如果没在目录中
            {
                string FilePath = Server.MapPath("~/App_Data/" + _url);
                if (IsInsideFolder(Server.MapPath("~/App_Data"), FilePath) && TemplateCategory.Delete(FilePath))
                {
                    alert.showAndGo("恭喜你，删除成功！", "BackUpDB.aspx");
                    this.Bind();
                }
            }
            else
            {
                // The target is the dirPath folder, as resolved by
                // TemplateCategory.TraversingCategorys, joined with the file name cut from the
                // row's key.
                string MapPaths = TemplateCategory.TraversingCategorys(Request.QueryString["dirPath"]);
                string MapPath = TemplateCategory.TraversingCategorys(cutString(GridView1.DataKeys[e.RowIndex].Value.ToString()));
                MapPath = MapPaths + "\\" + cutString(GridView1.DataKeys[e.RowIndex].Value.ToString());
                // && short-circuits, so Delete is called only for paths inside App_Data. A failed
                // check or a failed delete shows no message.
                if (IsInsideFolder(Server.MapPath("~/App_Data"), MapPath) && TemplateCategory.Delete(MapPath))
                {
                    alert.showAndGo("恭喜你，删除成功！", "BackUpDB.aspx");
                    this.Bind();
                }
            }

        }
        /// <summary>
        /// Makes the same cut as in RowDeleting and keeps only the text after the last '&gt;'.
        /// </summary>
        public string cutString(string value)
        {
            return value.Substring(value.LastIndexOf('>') + 1);
        }

        /// <summary>
        /// GetFullPath resolves ".." segments before the comparison. Appending the separator to the
        /// root stops a sibling folder such as App_Data2 from matching App_Data, and it also means
        /// the root itself is never counted as inside. Case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

    }
}
