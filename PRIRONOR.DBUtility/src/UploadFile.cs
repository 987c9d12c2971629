/*
 * Saves an image posted through a FileUpload control under a site folder, with size limits read
 * from appSettings. The three static fields are read from configuration once, when the class is
 * first used, and are exposed as strings for callers to convert and pass as maxSize. UploadPicFile
 * catches its own exceptions. It returns either the saved relative path or a message starting with
 * "error:", so callers tell the two apart by that prefix.
 */
using System;
using System.Linq;
using System.Configuration;
using System.IO;
using System.Web.UI.WebControls;
using System.Web;

namespace PRIRONOR.DBUtility
{
    public class UploadFile
    {
        #region 配置web.config中的上传图片大小和类型
        private static  string _ArticleMaxSize = ConfigurationManager.AppSettings["ArticleMaxSize"];
        public static string ArticleMaxSize
        {
            get { return UploadFile._ArticleMaxSize; }
        }
        private static  string _AdMaxSize = ConfigurationManager.AppSettings["AdMaxSize"];
        public static string AdMaxSize
        {
            get { return UploadFile._AdMaxSize; }
        }
        private static string _PrintMaxSize = ConfigurationManager.AppSettings["PrintMaxSize"];
        public static string PrintMaxSize
        {
            get { return UploadFile._PrintMaxSize; }
        }
        #endregion
        /// <summary>
        /// 开启图片服务功能 
        /// </summary>
        /// <param name="fileUpload">需要上传的控件</param>
        /// <param name="pathDir">存放的相对路径(不带左右斜线)</param>
        /// <param name="firstMark">文件命名前面的标识</param>
        /// <param name="maxSize">限制文件上传为maxSize KB</param>
        /// <returns>成功返回上传文件的相对路径，失败则返回出错信息</returns>
        public static string UploadPicFile(FileUpload fileUpload, string pathDir, string firstMark, int maxSize)
        {
            string pic = "";
            string strPic = "";
            try
            {
                string upImageType = ConfigurationManager.AppSettings["UpImageType"];
                string fileExtension = Path.GetExtension(fileUpload.PostedFile.FileName);   //得到上传文件的扩展名
                // Both the content type sent by the browser and the type mapped from the file
                // extension must appear in the UpImageType setting. Contains is a substring test
                // on that setting text, and a file without an extension is refused.
                bool checkValue = upImageType.Contains(fileUpload.PostedFile.ContentType.ToString())
                    && !String.IsNullOrEmpty(fileExtension)
                    && upImageType.Contains(MimeMapping.GetMimeMapping("file" + fileExtension));
                // Takes the part after the last slash of the content type, so "image/png" gives
                // "png". It is used only in the rejection message.
                string fileName = fileUpload.PostedFile.ContentType.ToString().Substring(fileUpload.PostedFile.ContentType.ToString().LastIndexOf("/") + 1); 
                if (checkValue)
                {
                    // Integer division rounds down. With maxSize 100, a file of 102,400 bytes (100
                    // KB) passes, while 103,424 bytes (101 KB) is refused.
                    if (fileUpload.PostedFile.ContentLength / 1024 > maxSize)
                    {
                        strPic = "error:对不起！你所上传的文件大小大于了" + maxSize + "KB";
                    }
                    else
                    {
                       
                        //可以上传
                        Random r = new Random();
                        // The name joins firstMark, the unpadded year, month and day, "_", a
                        // random non-negative number and the original extension.
                        pic = firstMark + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + "_" + r.Next().ToString()+fileExtension;   //得到文件名
                        string savePath = HttpContext.Current.Server.MapPath("~/" + pathDir);  //得到要保存的路径
                        // The target folder has to exist; any failure while saving lands in the
                        // catch and comes back as an error message.
                        fileUpload.SaveAs(savePath + "\\" + pic); //保存图片        
                        // The returned path is relative to the site root and has no leading slash.
                        strPic = pathDir + "/" + pic;
                    }
                   
                }
                else
                {
                    strPic = "error:对不起！暂不支持你所上传的文件类型：" + fileName;
                }
            }
            catch (Exception e)
            { 
                strPic = "error:对不起！文件上传失败：" + e.Message;
            }
            return strPic;
        }
    }
}
