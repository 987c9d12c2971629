/*
 * Works out a per-visitor purchase identifier kept in the "VisitorU" cookie. GetVisitorBuyUID
 * reuses the stored value and builds a new one only when the cookie is missing or empty. The value
 * is URL-encoded when stored and URL-decoded by GetVisitorUID on every read, so callers always get
 * the raw text. ClearVisitorUID removes the cookie, so the next GetVisitorBuyUID call builds a
 * fresh identifier.
 */
using System;
using System.Web;
using PRIRONOR.TemplateAction;
using System.Security.Cryptography;
namespace PRIRONOR.Web.Old_App_Code
{
    public class Visitors
    {
        public static string GetVisitorBuyUID()
        {
            string str = GetVisitorUID();
            if (string.IsNullOrEmpty(str))
            {
                byte[] bytes = new byte[4];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(bytes);
                }
                // The modulo gives 0 to 899998, so the suffix always has six digits, from 100000
                // to 999998. For example, a random value of 899999 becomes 100000.
                int number = 100000 + (int)(BitConverter.ToUInt32(bytes, 0) % 899999);
                // The parts are joined without zero padding, so the prefix length varies.
                // Uniqueness rests on the millisecond part plus the random suffix.
                str = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + System.DateTime.Now.TimeOfDay.Hours.ToString() + System.DateTime.Now.TimeOfDay.Minutes.ToString() + System.DateTime.Now.TimeOfDay.Milliseconds.ToString() + Convert.ToString(number);
                Util.SetULoginCookie("VisitorU", HttpContext.Current.Server.UrlEncode(str));
            }
            return str;
        }
        public static string GetVisitorUID()
        {
            return HttpContext.Current.Server.UrlDecode(Util.GetCookie("VisitorU"));
        }
        public static void ClearVisitorUID()
        {
            Util.ClearCookie("VisitorU");
        }
    }
}
