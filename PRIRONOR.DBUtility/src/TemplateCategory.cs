/*
 * Lists, deletes and locates files and folders for the site. TraversingCategorys turns a site path
 * into a physical path, and that result can be passed to GetCategorysAndFile or Delete. The
 * listing comes back as a DataTable with folder rows ahead of file rows, and deletion reports its
 * outcome as a bool instead of throwing.
 */
using System;
using System.Data;
using System.IO;
using System.Web;

namespace PRIRONOR.DBUtility
{
    /// <summary>
    /// 目录操作：列出目录中的子目录和文件、删除、虚拟路径转物理路径
    /// </summary>
    public class TemplateCategory
    {
        /// <summary>
        /// 列出目录(物理路径)中的子目录和文件，子目录在前。
        /// 列：Name(名称)、Type(“文件夹”或“文件”)、Size(字节，文件夹为 0)、UpdateTime(最后修改时间)
        /// </summary>
        public static DataTable GetCategorysAndFile(string path)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Type", typeof(string));
            dt.Columns.Add("Size", typeof(long));
            dt.Columns.Add("UpdateTime", typeof(DateTime));
            DirectoryInfo dir = new DirectoryInfo(path);
            // A missing directory yields the table with its four columns and no rows, so callers
            // can bind the result without a null check.
            if (dir.Exists)
            {
                foreach (DirectoryInfo d in dir.GetDirectories())
                {
                    // Folders get the long literal 0L, which matches the long type of the Size
                    // column.
                    dt.Rows.Add(d.Name, "文件夹", 0L, d.LastWriteTime);
                }
                foreach (FileInfo f in dir.GetFiles())
                {
                    dt.Rows.Add(f.Name, "文件", f.Length, f.LastWriteTime);
                }
            }
            return dt;
        }

        /// <summary>
        /// 删除文件或目录(含其中全部内容)，成功返回 true，不存在或失败返回 false
        /// </summary>
        public static bool Delete(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                    return true;
                }
                if (Directory.Exists(path))
                {
                    // Passing true makes the delete recursive; without it a non-empty folder would
                    // throw and the method would return false.
                    Directory.Delete(path, true);
                    return true;
                }
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// 站点中的目录(如 "~/App_Data/bak" 或 "/App_Data/bak")转为物理路径
        /// </summary>
        public static string TraversingCategorys(string path)
        {
            // Backslashes become forward slashes first, so "~\App_Data\bak" maps the same as
            // "~/App_Data/bak". This needs a live HttpContext.
            return HttpContext.Current.Server.MapPath(path.Replace('\\', '/'));
        }
    }
}
