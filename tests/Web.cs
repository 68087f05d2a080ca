using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    // A browser for the programs that ./run.sh start serves: keeps its cookies
    // (the session) and follows redirects.
    public class Web
    {
        /// <summary>
        /// SMS_URL points the tests at another server.
        /// </summary>
        public static readonly string Root = Environment.GetEnvironmentVariable("SMS_URL") ?? "http://127.0.0.1:8080";
        readonly HttpClient client;
        public string Url;
        public string Page;          // the last page, whose form the WebForms helpers post
        public byte[] Body;          // the last page's bytes, as sent
        string location;
        public int Status;
        public bool Strict = true;   // a failing status throws

        public Web()
        {
            // The cookie container keeps the session between requests. Window() shares this
            // client, and with it the cookies.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            // This is longer than HttpClient's default of 100 seconds.
            client.Timeout = TimeSpan.FromMinutes(3);
        }

        // Another window of the same browser (the same session), for the pages a page opens.
        public Web Window()
        {
            return new Web(client);
        }

        /// <summary>
        /// Page and location stay null until this window reads a page.
        /// </summary>
        Web(HttpClient client)
        {
            this.client = client;
        }

        // A browser signed in to the school-management program as the seeded administrator.
        public static Web Admin()
        {
            var web = new Web();
            web.Post("/Login/UserLogin", "username", "admin", "password", "Admin@123");
            return web;
        }

        public static string Unique(string prefix)
        {
            // This keeps the low eight digits of the ticks: 638512345612345678 gives
            // "Find12345678". Ticks are 100 ns, so the suffix repeats every 10 seconds.
            return prefix + DateTime.Now.Ticks % 100000000;
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(Root + path).Result);
        }

        public byte[] Download(string path, params string[] fields)
        {
            // With no fields this is a GET; otherwise the fields are posted as a form.
            var response = fields.Length == 0 ? client.GetAsync(Root + path).Result : client.PostAsync(Root + path, Form(fields)).Result;
            Assert.Contains(response.Content.Headers.ContentType.MediaType, new[] { "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "application/octet-stream" });
            return response.Content.ReadAsByteArrayAsync().Result;
        }

        static FormUrlEncodedContent Form(string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Fields are name/value pairs. An odd count throws IndexOutOfRangeException.
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return new FormUrlEncodedContent(form);
        }

        public string Post(string path, params string[] fields)
        {
            return Read(client.PostAsync(Root + path, Form(fields)).Result);
        }

        // A multipart form, with one file when fileField is given.
        public string PostFiles(string path, string[] fields, string fileField, string fileName, byte[] content, string type = null)
        {
            var form = new MultipartFormDataContent();
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new StringContent(fields[i + 1]), fields[i]);
            if (fileField != null)
            {
                var file = new ByteArrayContent(content);
                // Without a type, the file part is sent with no Content-Type of its own.
                if (type != null)
                    file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(type);
                form.Add(file, fileField, fileName);
            }
            return Read(client.PostAsync(Root + path, form).Result);
        }

        // Takes another browser's last page as this one's, to post its form back from this one's session.
        public void Open(Web other)
        {
            Page = other.Page;
            // Submit posts to location, so the other window's page address is taken as well.
            location = other.location;
        }

        // MVC: the anti-forgery field of the last page, which a post that changes data carries.
        public string Token()
        {
            // This returns an empty string when the page has no token field. The attributes must
            // appear in the order name, type, value.
            return Regex.Match(Page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        // WebForms: posts the last page's form back as a browser does (its hidden fields, the values
        // its inputs hold, the fields given), pressed with the button given.
        public string Submit(string button, params string[] fields)
        {
            var form = FormOf(Page);
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            if (button != null)
                form[button] = Regex.Match(Page, "name=\"" + Regex.Escape(button) + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            // A postback goes to the same path and query as the page it came from.
            return Post(location, Flatten(form));
        }

        // WebForms: a link's postback (a LinkButton, a DataGrid command or page link), found by its
        // text, in the table row that holds rowText when given.
        public string PostBack(string linkText, string rowText = null, params string[] fields)
        {
            string scope = Page;
            if (rowText != null)
                scope = Regex.Matches(Page, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>()
                    .First(r => r.Value.Contains(rowText)).Value;
            // WebForms writes the quotes in the href as &#39;, so neither target nor argument may
            // contain "&".
            var m = Regex.Match(scope, @"__doPostBack\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\)""[^>]*>" + Regex.Escape(linkText) + "<");
            Assert.True(m.Success, "no postback link " + linkText);
            var list = new List<string>(fields) { "__EVENTTARGET", m.Groups[1].Value, "__EVENTARGUMENT", m.Groups[2].Value };
            // A link postback carries no button field.
            return Submit(null, list.ToArray());
        }

        // WebForms: the names of the text boxes of the grid row in edit mode.
        public string[] EditBoxes()
        {
            // A "$" in a name marks a control inside a naming container such as a grid row. The
            // attributes must appear in the order type, value, name.
            return Regex.Matches(Page, "<input type=\"text\" value=\"[^\"]*\" name=\"([^\"]*\\$[^\"]*)\"").Cast<Match>()
                .Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
        }

        static Dictionary<string, string> FormOf(string page)
        {
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(page, "<input ([^>]*)>"))
            {
                string a = input.Groups[1].Value;
                string type = Attr(a, "type"), name = Attr(a, "name");
                // Buttons and files are left out, as a browser sends a button only when pressed.
                if (name == null || type == "submit" || type == "button" || type == "file" || type == "image") continue;
                // Unchecked radios and checkboxes are not sent.
                if ((type == "radio" || type == "checkbox") && !a.Contains("checked")) continue;
                // A checkbox without a value sends "on", as browsers do. A later input of the same
                // name overwrites an earlier one.
                form[System.Net.WebUtility.HtmlDecode(name)] = System.Net.WebUtility.HtmlDecode(Attr(a, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match select in Regex.Matches(page, "<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(select.Groups[2].Value, "<option ([^>]*)>");
                string value = null;
                foreach (Match o in options)
                    if (value == null || o.Groups[1].Value.Contains("selected")) value = Attr(o.Groups[1].Value, "value");
                if (value != null) form[System.Net.WebUtility.HtmlDecode(select.Groups[1].Value)] = System.Net.WebUtility.HtmlDecode(value);
            }
            // One newline right after <textarea> is dropped, as HTML parsing does.
            foreach (Match area in Regex.Matches(page, "<textarea [^>]*name=\"([^\"]*)\"[^>]*>\r?\n?(.*?)</textarea>", RegexOptions.Singleline))
                form[System.Net.WebUtility.HtmlDecode(area.Groups[1].Value)] = System.Net.WebUtility.HtmlDecode(area.Groups[2].Value);
            return form;
        }

        static string Attr(string attributes, string name)
        {
            var m = Regex.Match(attributes, "\\b" + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        static string[] Flatten(Dictionary<string, string> form)
        {
            var list = new List<string>();
            foreach (var kv in form) { list.Add(kv.Key); list.Add(kv.Value); }
            return list.ToArray();
        }

        string Read(HttpResponseMessage response)
        {
            // Url and location are those of the final request after redirects. location keeps the
            // query for Submit.
            Url = response.RequestMessage.RequestUri.AbsolutePath;
            location = response.RequestMessage.RequestUri.PathAndQuery;
            Status = (int)response.StatusCode;
            Body = response.Content.ReadAsByteArrayAsync().Result;
            string body = response.Content.ReadAsStringAsync().Result;
            // When this throws, Page keeps the previous page. With Strict off, an error page
            // becomes Page.
            if (Strict && !response.IsSuccessStatusCode)
                throw new Exception((int)response.StatusCode + " " + Url + "\n" + body);
            Page = body;
            return body;
        }
    }
}
