/*
 * HTTP handler that writes the total item quantity held in the cart cookie as plain text. getnum
 * decrypts the cart cookie, splits it on '&' into entries and each entry on ',' into fields, and
 * adds up the fifth field of every entry. For example, entries "a,b,c,d,2&e,f,g,h,3" give 5. With
 * no cart cookie it returns 0.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;

namespace PRIRONOR.Web.httphandler
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ordernum : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {

            context.Response.ContentType = "text/plain";

            context.Response.Write(getnum().ToString());


        }


        public int getnum()
        {
            int num = 0;


            if (!string.IsNullOrEmpty(Util.GetCookie("cart")))//购物车中有商品
            {

                string[] pronums = Util.GetEncryptCookie("cart").Split('&');

                foreach (string iproproduct in pronums)
                {
                    // Each entry must have at least five comma-separated fields. The value is
                    // converted with GetStringToInt32.
                    num += Util.GetStringToInt32(iproproduct.Split(',')[4]);
                }
            }

            return num;
        }


        /// <summary>
        /// Returning false makes ASP.NET use a fresh handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
