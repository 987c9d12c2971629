/*
 * Acts as an HTTP client for the site at Site with one cookie jar, so the session cookie set at
 * sign-in goes with every later request of the same instance. Each response records its final Url
 * and ContentType, and the next request sends that Url as Referer. A post scrapes the fields of
 * the last page read with FormFields, overrides them with the caller's fields, and sends them
 * url-encoded or as multipart data. PostEvent is the post that sets only __EVENTTARGET and
 * __EVENTARGUMENT.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace PRIRONOR.Tests
{
    // Drives the running site (bash start.sh) as a browser would: cookies, redirects, the referring
    // page, and the fields of the form (view state, text, checked boxes, selections) that a WebForms
    // page posts back.
    public class Browser
    {
        public const string Site = "http://127.0.0.1:8080/";
        public readonly CookieContainer Cookies = new CookieContainer();
        /// <summary>
        /// The absolute address of the last response after redirects. It is null until the first
        /// response, and no Referer is sent while it is null.
        /// </summary>
        public string Url;
        public string ContentType;

        public string Get(string path)
        {
            return Read(Request(path, "GET"));
        }

        public byte[] GetBytes(string path)
        {
            // Used for binary responses such as the captcha image. Unlike Read, it lets an HTTP
            // error status throw.
            HttpWebRequest request = Request(path, "GET");
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (MemoryStream bytes = new MemoryStream())
            {
                Url = response.ResponseUri.AbsoluteUri;
                ContentType = response.ContentType;
                response.GetResponseStream().CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        // A file or folder of the site (PRIRONOR.Web/src); the tests run in tests/PRIRONOR.Tests/bin/Debug/net48.
        public static string SiteFile(string path)
        {
            // Five .. steps climb from bin/Debug/net48 of the test project to the repository root.
            return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../../PRIRONOR.Web/src/" + path);
        }

        // A browser signed in as the seeded administrator.
        public static Browser Admin()
        {
            Browser browser = new Browser();
            browser.SignIn("admin", "admin888");
            return browser;
        }

        // Signs in to the administration with the captcha's code from its cookie (or a wrong code).
        public string SignIn(string name, string password, bool rightCode = true)
        {
            // The sign-in page is read first so its form fields are posted, and the captcha image
            // is fetched next because that request sets the CheckCode cookie.
            string page = Get("admin/Index.aspx");
            GetBytes("admin/tools/CheckCode.aspx");
            string code = rightCode ? Cookie("CheckCode") : "00000";
            // The login button is an image input, which FormFields skips, so its click is posted
            // as the .x and .y coordinates.
            return PostBack("admin/Index.aspx", page, new Dictionary<string, string> {
                { "userloginname", name }, { "userloginpwd", password }, { "txtCheckCode", code.ToLower() },
                { "login.x", "10" }, { "login.y", "10" } });
        }

        // Posts the form of the page last read at path, with its fields as shown and the given fields.
        public string PostBack(string path, string page, IDictionary<string, string> fields)
        {
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in Fields(page, fields))
                body.Append(body.Length == 0 ? "" : "&").Append(System.Uri.EscapeDataString(field.Key)).Append('=').Append(System.Uri.EscapeDataString(field.Value));
            return Send(path, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body.ToString()));
        }

        // The same as multipart/form-data, with a file (name and bytes) chosen in the file field.
        public string PostFile(string path, string page, IDictionary<string, string> fields, string fileField, string fileName, byte[] content, string contentType)
        {
            // The clock ticks make the boundary differ between calls.
            string boundary = "----PRIRONORTests" + System.DateTime.Now.Ticks;
            MemoryStream body = new MemoryStream();
            foreach (KeyValuePair<string, string> field in Fields(page, fields))
                Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field.Key + "\"\r\n\r\n" + field.Value + "\r\n");
            Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: " + contentType + "\r\n\r\n");
            body.Write(content, 0, content.Length);
            // The closing boundary ends with -- after the file bytes.
            Write(body, "\r\n--" + boundary + "--\r\n");
            return Send(path, "multipart/form-data; boundary=" + boundary, body.ToArray());
        }

        private static void Write(Stream stream, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        private static Dictionary<string, string> Fields(string page, IDictionary<string, string> fields)
        {
            Dictionary<string, string> all = FormFields(page);
            // Caller fields override scraped ones, and a caller field not present on the page is
            // added.
            foreach (KeyValuePair<string, string> field in fields)
                all[field.Key] = field.Value;
            return all;
        }

        private string Send(string path, string contentType, byte[] data)
        {
            HttpWebRequest request = Request(path, "POST");
            request.ContentType = contentType;
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            return Read(request);
        }

        public string Cookie(string name)
        {
            // Looks the cookie up for the site root and returns null when it is not set.
            Cookie cookie = Cookies.GetCookies(new System.Uri(Site))[name];
            return cookie == null ? null : cookie.Value;
        }

        // Click on a server control that posts back through __doPostBack (LinkButton, GridView command).
        public string PostEvent(string path, string page, string target, string argument = "")
        {
            return PostBack(path, page, new Dictionary<string, string> { { "__EVENTTARGET", target }, { "__EVENTARGUMENT", argument } });
        }

        private static Dictionary<string, string> FormFields(string page)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Attributes are read only in double quotes. Submit, image, button and file inputs are
            // skipped because a browser sends only the clicked button, which the caller supplies.
            foreach (Match m in Regex.Matches(page, "<input[^>]*>"))
            {
                string type = Attribute(m.Value, "type") ?? "text", name = Attribute(m.Value, "name");
                if (name == null || type == "submit" || type == "image" || type == "button" || type == "file") continue;
                // An unchecked box or radio is not posted; it counts as checked when its tag has a
                // checked= attribute.
                if ((type == "radio" || type == "checkbox") && !m.Value.Contains("checked=")) continue;
                // Values are HTML-decoded, so &amp; becomes &. A checked box without a value posts
                // "on".
                fields[name] = WebUtility.HtmlDecode(Attribute(m.Value, "value") ?? (type == "checkbox" || type == "radio" ? "on" : ""));
            }
            // A textarea's text is taken after one optional leading newline, up to the closing
            // tag. Text holding a raw < does not match, so that textarea is not scraped.
            foreach (Match m in Regex.Matches(page, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(?:\r?\n)?([^<]*)</textarea>"))
                fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            foreach (Match m in Regex.Matches(page, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // The selected option is found only when it is written exactly as
                // selected="selected" before value. Otherwise the first option with a value is
                // posted, as a browser does for a single select.
                Match option = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success) option = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (option.Success) fields[m.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
            }
            return fields;
        }

        private static string Attribute(string tag, string name)
        {
            // The leading \s keeps a name such as name from matching inside a longer attribute
            // name that ends with it.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        private HttpWebRequest Request(string path, string method)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site + path);
            request.Method = method;
            request.CookieContainer = Cookies;
            // Redirects are followed, so Url and the returned text belong to the final page.
            request.AllowAutoRedirect = true;
            if (Url != null) request.Referer = Url;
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
                // Later requests send this final address as Referer.
                Url = response.ResponseUri.AbsoluteUri;
                ContentType = response.ContentType;
                return reader.ReadToEnd();
            }
        }
    }
}
