/*
 * Lists image files from the upload folder whose names start with the _pathFront request value,
 * pages them, and lets the user delete one file or a checked set. Page_Load first performs any
 * deletion named in the request, then reads the folder and clamps the requested index range. It
 * then has showpic build the gallery HTML into showContent, with a summary line in showPageText.
 * Both delete paths pass each name through ResolveInDir, which throws for any path outside the
 * folder. The delete methods catch that exception and write an error line to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

namespace PRIRONOR.Web.admin.Article
{
    public class Article_Pic : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Inclusive start and end indices into the file list for the current page; Page_Load
        /// overwrites both from the query string.
        /// </summary>
        private int ano1 = 0;
        private int bno1 = 15;
        /// <summary>
        /// Step size for paging. A page spans perpagenum + 1 files, so with 15 the range 0..15
        /// shows 16 images.
        /// </summary>
        private int perpagenum = 15;
        /// <summary>
        /// Number of image cells per table row.
        /// </summary>
        private int perrownum = 4;
        /// <summary>
        /// Relative virtual path, mapped to disk with Server.MapPath and also used as-is in the
        /// generated img and link URLs.
        /// </summary>
        private string dirpath = "../../ArtUploadPic/";
        public string showContent = "";
        public string showPageText = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            string del;
            int len;
            // delname arrives as a comma list with a leading comma, built by the getva script,
            // e.g. ',a.jpg,b.jpg', so the first character is dropped before splitting.
            if (Request.Params["delname"] != null)
            {
                del = Request.Params["delname"].ToString();
                len = del.Length;
                del = del.Substring(1, len - 1);
                DeleteFileIds(del);
            }
            if (Request.QueryString["id"] != null)
            {
                DeleteFileId(Request.QueryString["id"].ToString());
            }
            // Deletions run before the listing, so removed files are no longer counted or shown.
            DirectoryInfo myDir = new DirectoryInfo(Server.MapPath(dirpath));
            FileInfo[] fi = myDir.GetFiles(Request["_pathFront"] + "*");
            int i = myDir.GetFiles(Request["_pathFront"] + "*").Length;
            if (Request.QueryString["ano"] != null)
            {
                ano1 = System.Convert.ToInt32(Request.QueryString["ano"].ToString());
            }
            else
            {
                ano1 = 0;
            }

            if (Request.QueryString["bno"] != null)
            {
                bno1 = System.Convert.ToInt32(Request.QueryString["bno"].ToString());
            }
            else
            {
                bno1 = perpagenum;
            }
            // Out-of-range indices fall back to the first and last file. E.g. with 10 files and no
            // bno, bno starts at 15 and is clamped to 9, showing indices 0..9.
            if ((ano1 < 0 || ano1 > i - 1))
            {
                ano1 = 0;
            }
            if ((bno1 > i - 1 || bno1 < 0))
            {
                bno1 = i - 1;
            }
            // togoTo is the end index for the first-page link and lastNum the last valid index.
            // With fewer than 15 files, the first page ends at the last file.
            int togoTo = perpagenum;
            int lastNum = i - 1;
            if (i < perpagenum)
            {
                togoTo = i - 1;
            }
            showContent = showpic(ano1, bno1, fi, togoTo, lastNum);
            // perpagenum + 1 is the actual page size. The page count is integer division plus one,
            // e.g. 40 files gives 40/15+1 = 3.
            showPageText = showPageText + "一共有" + i + "张图片信息,每页显示" + (perpagenum + 1) + "张,一共" + (i / perpagenum + 1) + "页，当前是第" + (ano1 + 1) + "张至第" + (bno1 + 1) + "张";
        }
        #region 删除文件
        private void DeleteFileId(string path)
        {
            #region DeleteFile
            try
            {
                File.Delete(ResolveInDir(path));
            }
            catch (Exception ex)
            {
                Response.Write("<font color=red><b>删除文件失败！</b>删除" + HttpUtility.HtmlEncode(path) + "文件时出错!</font>" + HttpUtility.HtmlEncode(ex.Message) + "<br>解决方法：请你检查文件名的书写是否合法！　");
            }
            #endregion
        }
        private void DeleteFileIds(string path)
        {
            string[] delfile = path.Split(',');
            for (int i = 0; i < delfile.Length; i++)
            {
                try
                {
                    File.Delete(ResolveInDir(delfile[i]));
                }
                catch (Exception ex)
                {
                    Response.Write("<font color=red><b>删除文件失败！</b>删除" + HttpUtility.HtmlEncode(delfile[i]) + "文件时出错!</font>" + HttpUtility.HtmlEncode(ex.Message) + "<br>解决方法：请你检查文件名的书写是否合法！　");
                }
            }

        }
        private string ResolveInDir(string path)
        {
            // Normalises the folder to a full path with exactly one trailing separator. A sibling
            // folder whose name only begins with the same text therefore fails the prefix test,
            // and the comparison ignores case.
            string baseDir = Path.GetFullPath(Server.MapPath(dirpath)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // A relative argument resolves against the process current directory, so the full
            // paths emitted by showpic are the ones that pass.
            string full = Path.GetFullPath(path);
            if (!full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException();
            }
            return full;
        }
        /// <summary>
        /// h and k are the inclusive index range to draw, shouno the end index for the first-page
        /// link and weiyeno the last index in fi. Each cell's delete link and checkbox carry the
        /// file's full path, which is the form ResolveInDir accepts.
        /// </summary>
        private string showpic(int h, int k, System.IO.FileInfo[] fi, int shouno, int weiyeno)
        {
            int se = 1;
            StringBuilder a = new StringBuilder();
            a.Append("<script>function deltrue(p){var dt=confirm('你确定要删除吗?');if(dt){getva(p);}else{return false;}} function getva(p){var a = document.getElementsByName('delname');var fname = document.getElementsByName('filenamevalue');var n = a.length;var str='';for (var i=0; i<n; i++) {if(a[i].checked){ str+=','+a[i].value;}}if(str!=''){location.href='?delname='+str+'&_pathFront='+p;}else{alert('请选择要删除的图片！');} }function sss(){var ii=confirm('你确定要删除吗?');if(ii){return true;}else{return false;}}</script><table border=0 cellpadding=0 cellspacing=0 align=center><tr>");

            for (int i = h; i <= k; i++)
            {
                a.Append("<td><table border=0 cellpadding=0 cellspacing=0 style='border:solid 1px #C9EBF9'><tr><td align=center ><a href=" + dirpath + "/" + fi[i].Name + " target=_blanck><img src=" + dirpath + "/" + fi[i].Name + " width=60 height=60 border=0> </a><a href=?&ano=" + (k - perpagenum - 1) + "&bno=" + (k - 1) + "&id=" + fi[i].FullName + "&_pathFront=" + HttpUtility.UrlEncode(Request["_pathFront"]) + " onclick='return sss();'>删除</a></td></tr><tr><td align=center><input type=checkbox name=delname value=" + fi[i].FullName + ">" + fi[i].Name.ToString() + "</td></tr><tr><td colspan=2 height=10> </td></tr></table><td width=15  ></td>");
                // se counts cells from 1, so a row break follows every fourth image.
                if (se % perrownum == 0)
                {
                    a.Append("</tr><tr>");
                }
                se++;
            }
            a.Append("</tr></table>");
            a.Append("<table width='100%'><tr><td height='25' bgcolor='#DFEEFD' align='left'>");
            a.Append("&nbsp;&nbsp;&nbsp;<input type=button class='buttonBg' name=getva onclick=\"deltrue('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Request["_pathFront"])) + "')\" value=删除所选项>");
            a.Append("&nbsp;&nbsp;<a href=?ano=0&bno=" + shouno + "&_pathFront=" + HttpUtility.UrlEncode(Request["_pathFront"]) + ">首页</a>&nbsp;");
            // Previous and next move the range by perpagenum + 1. Previous appears only if a full
            // step back stays at or above index 0, and next only while k is before the last index.
            if ((h - perpagenum - 1 >= 0))
            {
                a.Append("<a href=?ano=" + (h - perpagenum - 1) + "&bno=" + (k - perpagenum - 1) + "&_pathFront=" + HttpUtility.UrlEncode(Request["_pathFront"]) + ">上一页</a>&nbsp;");
            }
            if ((k < weiyeno))
            {
                a.Append("<a href=?ano=" + (h + perpagenum + 1) + "&bno=" + (k + perpagenum + 1) + "&_pathFront=" + HttpUtility.UrlEncode(Request["_pathFront"]) + ">下一页</a>&nbsp;");
            }
            // The last-page link ends at weiyeno and starts perpagenum before it, e.g. 40 files
            // gives 24..39. It appears only when there are more than perpagenum + 1 files.
            if ((weiyeno - perpagenum) > 0)
            {
                a.Append("<a href=?ano=" + (weiyeno - perpagenum) + "&bno=" + weiyeno + "&_pathFront=" + HttpUtility.UrlEncode(Request["_pathFront"]) + ">尾页</a>");
            }
            a.Append("</td></tr></table>");
            return a.ToString();
        }
        #endregion
    }  
}
