/*
 * Admin page that lists the image files in the AdPic folder as an HTML grid with delete links,
 * checkboxes and paging. Page_Load first runs any deletions requested in the query (delname as a
 * comma list, id for one file), so the listing that follows already reflects them. It then reads
 * the folder, clamps the inclusive index window ano..bno, and renders it through showpic. Every
 * deletion resolves its path through GetAdPicPath, which throws for paths that fall outside the
 * folder.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO; 

namespace PRIRONOR.Web.admin.Ad
{
    public partial class Ad_Pic : PageBase
    {
        /// <summary>
        /// Index of the first image shown in the current window.
        /// </summary>
        private int ano1 = 0;
        /// <summary>
        /// Index of the last image shown; the window is inclusive at both ends.
        /// </summary>
        private int bno1 = 15;    
        /// <summary>
        /// Because the window is inclusive, the default window 0..15 shows 16 images, which is why
        /// the summary prints perpagenum+1.
        /// </summary>
        private int perpagenum = 15;//一页的信息数
        /// <summary>
        /// After every 4 image cells showpic closes the table row and starts a new one.
        /// </summary>
        private int perrownum = 4;  //每行的信息数
        private string dirpath="../../AdPic/"; 
        public string showContent = "";
        public string showPageText = "";

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if(Request.Params["delname"]!=null)
            {
                string a=Request.Params["delname"].ToString();
                int i = a.Length;
                // The client script getva builds delname as ",a.jpg,b.jpg", so the leading comma
                // is stripped before splitting.
                a = a.Substring(1, i - 1);
                DeleteFileIds(a);
            }
            if (Request.QueryString["id"] != null)
            {
                DeleteFileId(Request.QueryString["id"].ToString());
            }
            DirectoryInfo dir = new DirectoryInfo(Server.MapPath(dirpath));
            FileInfo[] fi = dir.GetFiles();
            int counts = dir.GetFiles().Length;
            if (Request.QueryString["ano"] != null)//上一页显示图片的序号
            {
                ano1 = Convert.ToInt32(Request.QueryString["ano"].ToString());
            }
            else
            {
                ano1 = 0;
            }
            if (Request.QueryString["bno"] != null)//当前页第一个图片序号  
            {
                bno1 = Convert.ToInt32(Request.QueryString["bno"].ToString());
            }
            else
            {
                bno1 = perpagenum;
            }
            // An out-of-range start resets to the first image; an out-of-range end is clamped to
            // the last, e.g. 10 files with default bno 15 gives 9.
            if (ano1 < 0 || ano1 > counts - 1)
            {
                ano1 = 0;
            }
            if (bno1 > counts - 1 || bno1 < 0)
            {
                bno1 = counts - 1;
            }
            int showno = perpagenum;   //显示出来的超始号
            int weiyeno = counts - 1;  //图片的总数－1
            // With fewer files than perpagenum, the first-page link ends at the last index instead
            // of 15.
            if (counts < perpagenum)
            {
                showno = counts - 1;
            }
            showContent = showpic(ano1, bno1, fi, showno, weiyeno);
            // The page count is counts/perpagenum+1, e.g. 31 files gives 3.
            this.showPageText = this.showPageText + ("一共有" + counts + "张图片信息,每页显示" + (perpagenum + 1) + "张,一共" + (counts / perpagenum + 1) + "页，当前是第" + (ano1 + 1 + "张至第" + (bno1 + 1) + "张"));
        }
        #endregion

        /// <summary>
        /// 删除指定的图片
        /// </summary>
        /// <param name="path"></param>
        #region DeleteFileId
        private void DeleteFileId(string path)
        {
            try
            {
                // A path outside the folder makes GetAdPicPath throw, which is reported like any
                // other delete failure.
                File.Delete(GetAdPicPath(path));//删除该文件
            }
            catch (Exception ex)
            {
                Response.Write("<font color=red><b>删除文件失败！</b>删除" + HttpUtility.HtmlEncode(path) + "文件时出错!</font>" + HttpUtility.HtmlEncode(ex.Message) + "<br>解决方法：请你检查文件名的书写是否合法！　");
            }
        }
        #endregion

        #region DeleteFileIds
        private void DeleteFileIds(string path)
        {
            // Each name is deleted on its own, so one failure is reported and the rest are still
            // attempted.
            string[] patharray = path.Split(',');
            for (int i = 0; i < patharray.Length; i++)
            {
                try
                {
                    File.Delete(GetAdPicPath(patharray[i]));//删除该文件
                }
                catch (Exception ex)
                {
                    Response.Write("<font color=red><b>删除文件失败！</b>删除" + HttpUtility.HtmlEncode(patharray[i]) + "文件时出错!</font>" + HttpUtility.HtmlEncode(ex.Message) + "<br>解决方法：请你检查文件名的书写是否合法！　");
                }
            }
        }
        #endregion

        private string GetAdPicPath(string path)
        {
            // The base path ends in exactly one separator, so StartsWith cannot match a sibling
            // folder such as "AdPic2".
            string baseDir = Path.GetFullPath(Server.MapPath(dirpath)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." segments, so a name like "..\x" ends up outside baseDir
            // and is rejected. An absolute path, such as the FullName values sent by the
            // checkboxes, replaces baseDir in Combine and passes only if it lies inside the
            // folder.
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, path));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException();
            }
            return fullPath;
        }

        private string showpic(int ano, int bno, FileInfo[] fi, int shouno, int weiyeno)
        {
            int aa = 1;
            StringBuilder content = new StringBuilder();
            content.Append("<script>function deltrue(){var dt=confirm('你确定要删除吗?');if(dt){getva();}else{return false;}} function getva(){var a = document.getElementsByName('delname');var fname = document.getElementsByName('filenamevalue');var n = a.length;var str='';for (var i=0; i<n; i++) {if(a[i].checked){ str+=','+a[i].value;}}if(str!=''){location.href='?delname='+str;}else{alert('请选择要删除的图片！');} }function sss(){var ii=confirm('你确定要删除吗?');if(ii){return true;}else{return false;}}</script><table border=0 cellpadding=0 cellspacing=0 align=center><tr>");//定义显示内容的表格
            // Renders indexes ano through bno inclusive; the caller's clamping keeps bno within
            // the fi array.
            for (int ax = ano; ax <= bno; ax++)
            {
                content.Append("<td><table border=0 cellpadding=0 cellspacing=0 style='border:solid 1px #C9EBF9'><tr><td align=center ><a href=" + dirpath + "/" + fi[ax].Name + " target=_blanck><img src=" + dirpath + fi[ax].Name + " width=60 height=60 border=0> </a><a href=?&ano=" + (bno - perpagenum - 1) + "&bno=" + (bno - 1) + "&id=" + fi[ax].FullName + " onclick='return sss();'>删除</a></td></tr><tr><td align=center><input type=checkbox name=delname value=" + fi[ax].FullName + ">" + fi[ax].Name.ToString() + "</td></tr><tr><td colspan=2 height=10> </td></tr></table><td width=15  ></td>");
                // aa counts rendered cells from 1, so the row breaks after cells 4, 8, 12 and so
                // on.
                if (aa % perrownum == 0)
                {
                    content.Append("</tr><tr>");
                }
                aa++;
            }
            content.Append("</tr></table>");//结束表格
            content.Append("<table width='100%'><tr><td height='25' bgcolor='#DFEEFD' align='left'>");
            content.Append("&nbsp;&nbsp;&nbsp;<input type=button class='buttonBg' name=getva onclick='deltrue()' value=删除所选项>");
            content.Append("&nbsp;&nbsp;<a href=?ano=0&bno=" + shouno + ">首页</a>&nbsp;");
            // The previous link appears only when a full 16-image window fits before ano; e.g. ano
            // 16, bno 31 links to 0..15.
            if ((ano - perpagenum - 1) >= 0)
            {
                content.Append("<a href=?ano=" + (ano - perpagenum - 1) + "&bno=" + (bno - perpagenum - 1) + ">上一页</a>&nbsp;");
            }
            // The next link appears while the window ends before the last image index.
            if (bno < weiyeno)
            {
                content.Append("<a href=?ano=" + (ano + perpagenum + 1) + "&bno=" + (bno + perpagenum + 1) + ">下一页</a>&nbsp;");
            }
            // The last-page link appears only with more than 16 images, e.g. 40 files links to
            // 24..39.
            if ((weiyeno - perpagenum) > 0)
            {
                content.Append("<a href=?ano=" + (weiyeno - perpagenum) + "&bno=" + weiyeno + ">尾页</a>");
            }
            content.Append("</td></tr></table>");
            return content.ToString(); //返回显示文件的html
        }
    }
}
