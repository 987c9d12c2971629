/*
 * Writes small inline script blocks into the current response that show a message box and then go
 * back, reload or redirect. Every public method builds its script through Js, which passes text
 * through HttpUtility.JavaScriptStringEncode so quotes and backslashes cannot end the
 * single-quoted literal. Write then wraps the script in a script tag.
 */
using System.Web;

namespace PRIRONOR.Common
{
    /// <summary>
    /// 向当前页面输出提示框和跳转脚本
    /// </summary>
    public class alert
    {
        /// <summary>提示后返回上一页</summary>
        public static void show(string msg)
        {
            Write("alert('" + Js(msg) + "');history.back();");
        }

        /// <summary>只提示</summary>
        public static void showOnly(string msg)
        {
            Write("alert('" + Js(msg) + "');");
        }

        /// <summary>提示后转到 url</summary>
        public static void showAndGo(string msg, string url)
        {
            Write("alert('" + Js(msg) + "');location.href='" + Js(url) + "';");
        }

        /// <summary>提示后重新载入当前页</summary>
        public static void reload(string msg)
        {
            Write("alert('" + Js(msg) + "');location.href=location.href;");
        }

        /// <summary>转到 url</summary>
        public static void GoHref(string url)
        {
            Write("location.href='" + Js(url) + "';");
        }

        private static string Js(string text)
        {
            return HttpUtility.JavaScriptStringEncode(text);
        }

        private static void Write(string script)
        {
            // Needs HttpContext.Current. The tag is written at whatever point the response has
            // reached when this is called.
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">" + script + "</script>");
        }
    }
}
