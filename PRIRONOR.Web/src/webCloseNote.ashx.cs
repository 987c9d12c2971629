/*
 * An HTTP handler that answers each request with a small HTML notice page. It builds the title
 * from Application["webName"] and the body from Application["webCloseDes"], which goes through
 * ReplaceStr first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace PRIRONOR.Web {
    /// <summary>
    /// webCloseNote 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class webCloseNote : IHttpHandler {

        public void ProcessRequest(HttpContext context) {
            context.Response.ContentType = "text/html";
            context.Response.Write(GetStr());
        }
        public string GetStr() {
            string str;
            str = "<html><head><title>" + HttpContext.Current.Application["webName"].ToString() + "网站信息提示!</title><body><table border=1 bgcolor=#E7E7E7 bordercolor=#DDDDDD style=border-collapse:collapse  align=center cellpadding=0 cellspacing=0 width=\"100%\" valign=top><tr><td valign=top>" + ReplaceStr(HttpContext.Current.Application["webCloseDes"].ToString()) + "</td></tr></table></body></html>";;
            return str;
        }

        public string ReplaceStr(string str) {
            if (!String.IsNullOrEmpty(str)) {
                try {
                    // Each "\n" and each "\r" becomes "<br>" separately, so "a\r\nb" becomes
                    // "a<br><br>b"; "%20" is dropped and apostrophes become "&#39".
                    str = str.Replace("%20", "").Replace("'", "&#39").Replace("\n", "<br>").Replace("\r", "<br>");
                }
                catch {
                }
            }
            return str;
        }

        public bool IsReusable {
            get {
                // Returning false means ASP.NET does not reuse one handler instance for later
                // requests.
                return false;
            }
        }
    }

}
