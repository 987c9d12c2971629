/*
 * HTTP handler that returns script text based on the site state in Application["webOpen"]. A value
 * of 0 yields a redirect to webCloseNote.ashx under the install directory, 1 yields nothing, and 2
 * yields a full-width table holding the closure description. Any other value also yields an empty
 * string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
namespace PRIRONOR.Web
{
    /// <summary>
    /// 显示网站是否关闭
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class webOpenClose : IHttpHandler {

        public void ProcessRequest (HttpContext context) {
            context.Response.ContentType = "text/html";
            context.Response.Write(GetStr());
        }

        public string GetStr()
        {
            string strback="";
            // All three Application entries must be set beforehand; a missing entry makes ToString
            // or int.Parse throw.
            int webOpen = int.Parse(System.Web.HttpContext.Current.Application["webOpen"].ToString());
            string webCloseDes = System.Web.HttpContext.Current.Application["webCloseDes"].ToString();
            string webInstallDir = System.Web.HttpContext.Current.Application["webInstallDir"].ToString();
            switch (webOpen)
            { 
                case 0:
                    // Builds a document.write call whose script sets window.location to the
                    // install directory plus webCloseNote.ashx.
                    strback = "document.write('<script>window.location.href=\""+webInstallDir+"webCloseNote.ashx\";</script>')" ;
                    break;
                case 1:
                    strback = ""; 
                    break; 
                case 2:
                    strback ="document.write('<table border=1 bgcolor=#F8F8F8 bordercolor=#DDDDDD align=center cellpadding=0 cellspacing=0 width=" 
                        + "\"100%\" valign=top><tr><td valign=top>" + ReplaceStr(webCloseDes) + "</td></tr></table>')";
                    break;
                    }
            return strback;
 	}
         /// <summary>
         /// 替换字符串里的部分字符,使之出现在脚本当中不出错.
         /// </summary>
         /// <param name="str"></param>
         /// <returns></returns>
         public string ReplaceStr(string str)
         {
             // Null or empty input is returned unchanged.
             if (!string.IsNullOrEmpty(str))
             {
                 try
                 {
                     // Single quotes become &#39 so the text cannot end the JavaScript string, and
                     // line breaks become <br> because the literal must stay on one line. For
                     // example, "a'b\r\nc" becomes "a&#39b<br><br>c".
                     str = str.Replace("%20", "").Replace("'", "&#39").Replace("\n", "<br>").Replace("\r", "<br>");
                 }
                 catch { }             }
             return str;
         }
        public bool IsReusable {
            get {
                // Not reusable, so each request gets a new instance.
                return false;
            }
        }

    }
}
