/*
 * Wraps common file operations for web code: reading a file as text, optionally as lines joined
 * with <br> tags, writing or appending text with optional creation of the parent folder, and
 * deleting, copying or moving a file. The static methods open and dispose their own reader or
 * writer. The instance methods keep the last FileInfo or stream in private fields that each call
 * overwrites. Delete, CopyTo, FileCopyTo and MoveTo return false on exceptions caught in their try
 * blocks.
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

namespace PRIRONOR.DBUtility
{
    /// <summary>
    /// 方法名：fileHelper 
    /// 功能：类中包含对文件的操作方法   
    /// </summary>
    public class fileHelper
    {
        public fileHelper()
        { }

        /// <summary>
        /// fi is reassigned by Delete, CopyTo and MoveTo, so it only refers to the file of the most
        /// recent of those calls.
        /// </summary>
        private FileInfo fi;
        private DirectoryInfo di;
        /// <summary>
        /// fs and sr are set by Read, and the reader is closed at its end.
        /// </summary>
        private FileStream fs;
        private StreamReader sr;
        private StreamWriter sw;


        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="path">文件位置</param>
        /// <param name="mode">按行读取还是全部读?"L"为一行</param>
        /// <returns>文本内容</returns>
        public string Read(string path, string mode)
        {
            StringBuilder builder = new StringBuilder();
            // FileMode.Open throws FileNotFoundException when the path does not exist; Read does
            // not catch it.
            fs = File.Open(path, FileMode.Open, System.IO.FileAccess.Read);
            // Encoding.Default is the system's default code page on .NET Framework, so files saved
            // in another encoding may decode differently.
            sr = new StreamReader(fs, System.Text.Encoding.Default);
            // The check is case-sensitive: only "L" reads line by line; "l", null or anything else
            // reads the whole text.
            if (mode == "L") //按行
            {

                while (!sr.EndOfStream)
                {
                    // ReadLine strips line endings and every line, including the last, gets a
                    // trailing "<br>", so a file "a\r\nb" returns "a<br>b<br>".
                    builder.Append(sr.ReadLine() + "<br>");
                }
            }
            else //读全部内容
            {
                builder.Append(sr.ReadToEnd());
            }
            // Closing the reader also closes fs.
            sr.Close();
            return builder.ToString();
        }

        /// <summary>
        /// 读文件 返回文件全部内容
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <param name="encoding">编码</param>
        /// <returns>文件内容</returns>
        public static string ReadTextFile(string fileName, Encoding encoding)
        {
            string result;
            // The using block disposes the reader even when ReadToEnd throws.
            using (StreamReader reader = new StreamReader(fileName, encoding))
            {
                result = reader.ReadToEnd();
            }
            return result;
        }

        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="fileName">文件全路径</param>
        /// <param name="text">文本内容</param>
        /// <param name="append">是否以追加方式写入</param>
        /// <param name="createDir">是否创建目录</param>
        /// <param name="encoding">编码</param>
        public static void WriteTextFile(string fileName, string text, bool append, bool createDir,Encoding encoding)
        {
            if (createDir)
            {
                // GetDirectoryName returns null or empty for a bare file name or a root path,
                // which the next check skips.
                string dirName = Path.GetDirectoryName(fileName); //获得文件夹名字
                if (!string.IsNullOrEmpty(dirName) && !Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);//没有就创建一个
                }
            }
            // With append false an existing file is overwritten and with true the text goes to its
            // end; a missing file is created either way, but a missing folder throws unless
            // createDir was true.
            using (StreamWriter writer = new StreamWriter(fileName, append, encoding))
            {
                writer.Write(text);
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="filename">文件全路径</param>
        /// <returns>true成功</returns>
        public bool Delete(string filename)
        {
            // The FileInfo is created outside the try, so an invalid path throws to the caller
            // instead of returning false.
            fi = new FileInfo(filename); //参数为文件的全路径

            try
            {
                // A missing file returns false, the same value as a failed delete, so callers
                // cannot tell the two apart.
                if (fi.Exists)
                {
                    fi.Delete();
                    return true;
                }
                else return false;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// 文件的复制
        /// </summary>
        /// <param name="oldpath">文件原始位置</param>
        /// <param name="newpath">文件新位置(包含文件名)</param>
        /// <param name="overwrite">是否覆盖</param>
        /// <returns>true成功</returns>
        public bool CopyTo(string oldpath, string newpath, Boolean overwrite)
        {
            // As in Delete, an invalid oldpath throws here rather than returning false.
            fi = new FileInfo(oldpath);

            try
            {
                // With overwrite false an existing newpath throws IOException, which is caught
                // below and returns false.
                fi.CopyTo(newpath, overwrite);  //复制
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 文件复制,不成功则返回false
        /// </summary>
        /// <param name="oldpath">文件原始位置</param>
        /// <param name="newpath">文件新位置(包含文件名)</param>
        /// <param name="overwrite">是否覆盖</param>
        /// <returns>true成功</returns>
        public bool FileCopyTo(string oldpath, string newpath, Boolean overwrite)
        {
            try
            {
                // Unlike CopyTo, every exception, argument checks included, is caught here and
                // returns false.
                System.IO.File.Copy(oldpath, newpath, overwrite);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文件移动
        /// </summary>
        /// <param name="oldpath">文件原始位置</param>
        /// <param name="newpath">文件新位置(包含文件名)</param>
        /// <returns>true成功</returns>
        public bool MoveTo(string oldpath, string newpath)
        {
            fi = new FileInfo(oldpath);

            try
            {
                // If newpath already exists the move throws and false is returned, since
                // FileInfo.MoveTo(string) does not overwrite.
                fi.MoveTo(newpath);  //移动
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

    }
}
