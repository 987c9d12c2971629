using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace PRIRONOR.Tests
{
    // Drives the running site (bash start.sh) as a browser would: cookies, redirects and the
    // hidden fields (view state) that a WebForms page posts back.
    public class Browser
    {
        public const string Site = "http://127.0.0.1:8080/";
        public readonly CookieContainer Cookies = new CookieContainer();
        public string Url;
        public string ContentType;

        public string Get(string path)
        {
            return Read(Request(path, "GET"));
        }

        public byte[] GetBytes(string path)
        {
            HttpWebRequest request = Request(path, "GET");
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (MemoryStream bytes = new MemoryStream())
            {
                Url = response.ResponseUri.ToString();
                ContentType = response.ContentType;
                response.GetResponseStream().CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        // Posts the form of the page last read at path, with its hidden fields and the given fields.
        public string PostBack(string path, string page, IDictionary<string, string> fields)
        {
            StringBuilder body = new StringBuilder();
            Dictionary<string, string> all = HiddenFields(page);
            foreach (KeyValuePair<string, string> field in fields)
                all[field.Key] = field.Value;
            foreach (KeyValuePair<string, string> field in all)
                body.Append(body.Length == 0 ? "" : "&").Append(System.Uri.EscapeDataString(field.Key)).Append('=').Append(System.Uri.EscapeDataString(field.Value));
            HttpWebRequest request = Request(path, "POST");
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] data = Encoding.UTF8.GetBytes(body.ToString());
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            return Read(request);
        }

        public string Cookie(string name)
        {
            Cookie cookie = Cookies.GetCookies(new System.Uri(Site))[name];
            return cookie == null ? null : cookie.Value;
        }

        private static Dictionary<string, string> HiddenFields(string page)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
                fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            return fields;
        }

        private HttpWebRequest Request(string path, string method)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site + path);
            request.Method = method;
            request.CookieContainer = Cookies;
            request.AllowAutoRedirect = true;
            return request;
        }

        private string Read(HttpWebRequest request)
        {
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                Url = response.ResponseUri.ToString();
                ContentType = response.ContentType;
                return reader.ReadToEnd();
            }
        }
    }
}
