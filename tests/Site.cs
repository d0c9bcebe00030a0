/*
 * A small browser for tests: an HttpClient with a cookie container so a sign-in session carries
 * over, and automatic redirects off so tests see 302s through LastResponse. Every request goes
 * through Send, which blocks on the async calls and keeps the response. PostBack and MultipartPost
 * mimic a Web Forms postback. FormValues scrapes the named controls of the previous page's form,
 * hidden state included, and overlays the test's fields, while Action picks the URL to post to.
 * The regular expressions act as a small HTML scanner rather than a full parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

// The tests share one site and its stored settings: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Valbeto.Evolution.Tests
{
    // HTTP client for tests against the running site (SITE_URL). Keeps cookies, does not follow redirects.
    public class Site
    {
        /// <summary>
        /// An input tag matches alone, and its quoted attribute values may contain "&gt;". A
        /// textarea or select matches through its own closing tag via the \k&lt;k&gt;
        /// backreference. Group k is the kind, a the attributes and c the inner content.
        /// </summary>
        static readonly Regex Tag = new Regex(@"<(?<k>input)\b(?<a>(?:[^>""']|""[^""]*""|'[^']*')*)>|<(?<k>textarea|select)\b(?<a>(?:[^>""']|""[^""]*""|'[^']*')*)>(?<c>.*?)</\k<k>>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        /// <summary>
        /// Group 1 is the name; the value is double-quoted (group 2), single-quoted (3) or unquoted
        /// (4). A bare attribute such as checked matches with no value.
        /// </summary>
        static readonly Regex Attr = new Regex(@"([^\s=/>""']+)(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+)))?");
        /// <summary>
        /// An option ends at the next option, its closing tag or the end, so options with omitted
        /// closing tags still split correctly.
        /// </summary>
        static readonly Regex Option = new Regex(@"<option\b([^>]*)>(.*?)(?=</option>|<option\b|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public Uri BaseUrl { get; private set; }
        public CookieContainer Cookies { get; private set; }
        public HttpClient Client { get; private set; }
        public HttpResponseMessage LastResponse { get; private set; }

        public Site() : this(Environment.GetEnvironmentVariable("SITE_URL")) { }

        public Site(string baseUrl)
        {
            // Falls back to a local default when SITE_URL is unset or empty.
            BaseUrl = new Uri(string.IsNullOrEmpty(baseUrl) ? "http://127.0.0.1:8090/" : baseUrl);
            Cookies = new CookieContainer();
            Client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false });
            Client.Timeout = TimeSpan.FromMinutes(5);
        }

        // Signs in at the control panel's sign-in page; the seeded administrator by default.
        public string SignIn(string user = "admin", string password = "Admin#2026")
        {
            const string login = "ControlPanel/LocalAccess.aspx";
            // Loads the sign-in page first so the post carries that form's hidden values.
            return PostBack(login, Get(login), new Dictionary<string, string> { { "username", user }, { "password", password }, { "submit", "Sign in" } });
        }

        // A client signed in as the administrator, as the control panel's pages ask.
        public static Site Admin()
        {
            var site = new Site();
            site.SignIn();
            return site;
        }

        /// <summary>
        /// Standard Uri resolution: a path starting with "/" would replace any path in the base,
        /// which is why callers pass paths without it.
        /// </summary>
        public Uri Url(string path) { return new Uri(BaseUrl, path); }

        public string Get(string path) { return Send(HttpMethod.Get, Url(path), null); }

        public string Post(string path, IDictionary<string, string> fields)
        {
            return Send(HttpMethod.Post, Url(path), Form(fields));
        }

        public string PostJson(string path, string json)
        {
            return Send(HttpMethod.Post, Url(path), new StringContent(json, Encoding.UTF8, "application/json"));
        }

        // A postback: the form's current values from html, then fields on top, posted to the form's action.
        public string PostBack(string path, string html, IDictionary<string, string> fields, string eventTarget = null)
        {
            // Posts to the form's action, resolved against the page, with the scraped values plus
            // the overrides.
            return Send(HttpMethod.Post, Action(path, html), Form(FormValues(html, fields, eventTarget)));
        }

        public string MultipartPost(string path, string html, IDictionary<string, string> fields, string fileFieldName, string fileName, byte[] content)
        {
            var body = new MultipartFormDataContent();
            // Each form value becomes a text part, and the file part goes last under the upload
            // control's name.
            foreach (var f in FormValues(html, fields, null))
                body.Add(Part(new StringContent(f.Value), f.Key, null));
            body.Add(Part(new ByteArrayContent(content), fileFieldName, fileName));
            return Send(HttpMethod.Post, Action(path, html), body);
        }

        string Send(HttpMethod method, Uri url, HttpContent content)
        {
            var request = new HttpRequestMessage(method, url) { Content = content };
            // Runs synchronously; redirects come back as they are, and LastResponse keeps their
            // status and headers.
            LastResponse = Client.SendAsync(request).GetAwaiter().GetResult();
            return LastResponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
        }

        static HttpContent Form(IEnumerable<KeyValuePair<string, string>> fields)
        {
            // Null values are posted as empty, and UrlEncode turns spaces into "+".
            var body = string.Join("&", fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value ?? "")));
            return new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded");
        }

        static HttpContent Part(HttpContent part, string name, string fileName)
        {
            // Text parts get no content type, and file parts are sent as octet-stream. The names
            // are quoted by hand in Content-Disposition.
            part.Headers.ContentType = fileName == null ? null : new MediaTypeHeaderValue("application/octet-stream");
            part.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + name + "\"" };
            if (fileName != null) part.Headers.ContentDisposition.FileName = "\"" + fileName + "\"";
            return part;
        }

        Uri Action(string path, string html)
        {
            var form = Regex.Match(html, @"<form\b([^>]*)>", RegexOptions.IgnoreCase);
            string action;
            // A missing or empty action posts back to the page itself. A relative action is
            // resolved against the page URL, for example "FieldEdit.aspx?id=x" from a page in the
            // same folder.
            if (form.Success && Attrs(form.Groups[1].Value).TryGetValue("action", out action) && action != "")
                return new Uri(Url(path), action);
            return Url(path);
        }

        static Dictionary<string, string> Attrs(string text)
        {
            var attrs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Attr.Matches(text))
                attrs[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value);
            return attrs;
        }

        // The values a browser would post from the (first) form in html, with fields applied on top.
        public static List<KeyValuePair<string, string>> FormValues(string html, IDictionary<string, string> fields, string eventTarget)
        {
            var values = new List<KeyValuePair<string, string>>();
            // Only the first form is scanned; without a form, the whole HTML is.
            var form = Regex.Match(html, @"<form\b.*?</form>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            foreach (Match m in Tag.Matches(form.Success ? form.Value : html))
            {
                var a = Attrs(m.Groups["a"].Value);
                string name, type;
                // Unnamed and disabled controls are skipped, as a browser would skip them.
                if (!a.TryGetValue("name", out name) || a.ContainsKey("disabled")) continue;
                var kind = m.Groups["k"].Value.ToLowerInvariant();
                if (kind == "textarea")
                    values.Add(Pair(name, Regex.Replace(HttpUtility.HtmlDecode(m.Groups["c"].Value), @"^\r?\n", "")));
                else if (kind == "select")
                {
                    var options = Option.Matches(m.Groups["c"].Value).Cast<Match>()
                        .Select(o => new { A = Attrs(o.Groups[1].Value), Text = HttpUtility.HtmlDecode(o.Groups[2].Value).Trim() }).ToList();
                    var chosen = options.Where(o => o.A.ContainsKey("selected")).ToList();
                    // A single select with nothing selected posts its first option. A multiple
                    // select posts one pair per selected option, or nothing.
                    if (chosen.Count == 0 && !a.ContainsKey("multiple")) chosen = options.Take(1).ToList();
                    foreach (var o in chosen)
                        values.Add(Pair(name, o.A.ContainsKey("value") ? o.A["value"] : o.Text));
                }
                else
                {
                    type = a.ContainsKey("type") ? a["type"].ToLowerInvariant() : "text";
                    // Buttons and file inputs are never scraped, so a clicked button must come
                    // from fields or eventTarget.
                    if (type == "submit" || type == "button" || type == "image" || type == "reset" || type == "file") continue;
                    if ((type == "checkbox" || type == "radio") && !a.ContainsKey("checked")) continue;
                    // A checked box or radio without a value posts "on", and other inputs without
                    // a value post "".
                    values.Add(Pair(name, a.ContainsKey("value") ? a["value"] : (type == "checkbox" || type == "radio" ? "on" : "")));
                }
            }
            // Each override replaces every scraped pair of the same name and is appended at the
            // end. eventTarget wins over a __EVENTTARGET given in fields.
            var extra = new Dictionary<string, string>(fields ?? new Dictionary<string, string>());
            if (eventTarget != null) extra["__EVENTTARGET"] = eventTarget;
            values.RemoveAll(v => extra.ContainsKey(v.Key));
            values.AddRange(extra);
            return values;
        }

        static KeyValuePair<string, string> Pair(string name, string value) { return new KeyValuePair<string, string>(name, value); }
    }
}
