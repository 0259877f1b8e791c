/*
 * Acts as a minimal browser for the WebForms site: site_client keeps cookies across requests,
 * rebuilds each form post from the page's own fields, and parses every response with AngleSharp.
 * Tests call open first, then chain post or click_postback, each replacing page and url with the
 * response. site_test snapshots the three data files, writes a known fixture before each test and
 * restores the saved bytes afterwards. Parallel runs are disabled because every test shares the
 * same site and data files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriveVan.Tests
{
    // 像瀏覽器一樣操作網站：保留 session cookie，送回頁面自己的隱藏欄位。
    public class site_client
    {
        /// <summary>
        /// BRIVEVAN_URL, when set, replaces the local default address.
        /// </summary>
        static readonly string base_url = Environment.GetEnvironmentVariable("BRIVEVAN_URL") ?? "http://127.0.0.1:8080/";
        /// <summary>
        /// The cookie container carries the session cookie between this client's requests.
        /// </summary>
        readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(base_url) };
        public IDocument page;
        /// <summary>
        /// The final request URI after redirects; it resolves the next form action and gives
        /// page_name.
        /// </summary>
        public Uri url;

        public site_client open(string path)
        {
            return load(http.GetAsync(path).Result);
        }

        // 按下按鈕（button 為其 name）或執行 __doPostBack(target, argument)；fields 中值為 null 者不送出。
        public site_client post(string button = null, string target = "", string argument = "", Dictionary<string, string> fields = null)
        {
            var form = new Dictionary<string, string>();
            // Collects what a browser would submit from the current page, including hidden fields.
            foreach (var element in page.QuerySelectorAll("form input, form select, form textarea"))
            {
                string name = element.GetAttribute("name");
                string type = element.GetAttribute("type") ?? "";
                if (name == null || element.HasAttribute("disabled") || type == "submit") continue;
                // Unchecked checkboxes are left out, as browsers leave them out.
                if (type == "checkbox" && !element.HasAttribute("checked")) continue;
                if (element.LocalName == "select")
                    form[name] = (element.QuerySelector("option[selected]") ?? element.QuerySelector("option"))?.GetAttribute("value") ?? "";
                else if (element.LocalName == "textarea")
                    form[name] = element.TextContent;
                else
                    form[name] = element.GetAttribute("value") ?? "";
            }
            // Sending the pressed button's name and value tells the server which button fired.
            if (button != null) form[button] = page.QuerySelector($"[name='{button}']").GetAttribute("value");
            // Event target and argument are always sent, empty for a plain button press.
            form["__EVENTTARGET"] = target;
            form["__EVENTARGUMENT"] = argument;
            foreach (var field in fields ?? new Dictionary<string, string>())
            {
                // Overrides are applied last so they win over scraped values; a null value removes
                // the field entirely.
                if (field.Value == null) form.Remove(field.Key); else form[field.Key] = field.Value;
            }
            string action = page.QuerySelector("form").GetAttribute("action");
            // The action is resolved against the current url, so relative actions work after
            // redirects.
            return load(http.PostAsync(new Uri(url, action), new FormUrlEncodedContent(form)).Result);
        }

        // 執行元素 onclick 或 href 中的 __doPostBack('target','argument')
        public site_client click_postback(IElement element)
        {
            // HtmlDecode restores encoded quotes first; then __doPostBack('a','b') splits on
            // quotes into "__doPostBack(", "a", ",", "b", ")", so parts[1] is the target and
            // parts[3] the argument.
            string script = WebUtility.HtmlDecode(element.GetAttribute("onclick") ?? element.GetAttribute("href"));
            var parts = script.Split('\'');
            return post(target: parts[1], argument: parts[3]);
        }

        site_client load(HttpResponseMessage response)
        {
            // Any status other than OK on the final response fails the test at once.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            url = response.RequestMessage.RequestUri;
            // The body is always decoded as UTF-8, whatever the response headers say.
            page = new HtmlParser().ParseDocument(Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result));
            return this;
        }

        /// <summary>
        /// Lower-cased so checks such as "default.aspx" match however the site cases the path.
        /// </summary>
        public string page_name => Path.GetFileName(url.AbsolutePath).ToLowerInvariant();
        public string value(string id) => page.GetElementById(id).GetAttribute("value");
        /// <summary>
        /// Returns null when the element is absent, which tests use to check something is not
        /// rendered.
        /// </summary>
        public string text(string id) => page.GetElementById(id)?.TextContent.Trim();

        /// <summary>
        /// Skips the header row and returns each row's trimmed cell texts.
        /// </summary>
        public List<string[]> table(string id) => page.GetElementById(id).QuerySelectorAll("tr").Skip(1)
            .Select(row => row.QuerySelectorAll("td").Select(cell => cell.TextContent.Trim()).ToArray()).ToList();
    }

    // 每個測試自行寫入所需的資料，結束時還原三個資料檔。
    public abstract class site_test : IDisposable
    {
        /// <summary>
        /// Walks five levels up from the test output directory to the src folder holding the data
        /// files.
        /// </summary>
        protected static readonly string site = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src"));
        static readonly string[] data_files = { "customers.txt", "records.txt", "colors.txt" };
        readonly Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();
        protected readonly site_client browser = new site_client();

        protected site_test()
        {
            // Snapshots before writing the fixture, so Dispose restores the files as they were
            // before the test.
            foreach (string file in data_files) saved[file] = File.ReadAllBytes(Path.Combine(site, file));
            write("customers.txt", "c1|王小明|男|0912345678|工程師|甲組", "c2|李美華|女|0922333444|教師|乙組", "c3|陳大同|男|0933555666|醫師|甲組");
            write("records.txt", "2026/01/05|c1|頭痛|300", "2026/03/10|c1|發燒|500", "2026/02/01|c3|咳嗽|200", "2026/02/02|c2|腰痛|100");
        }

        /// <summary>
        /// Each line gets a trailing newline; with no lines the file is written empty.
        /// </summary>
        protected static void write(string file, params string[] lines) =>
            File.WriteAllText(Path.Combine(site, file), string.Concat(lines.Select(line => line + "\n")));

        protected static string[] read(string file) => File.ReadAllLines(Path.Combine(site, file));

        public void Dispose()
        {
            // xUnit disposes each test's class instance after the test, so this restore runs even
            // when assertions fail.
            foreach (var file in saved) File.WriteAllBytes(Path.Combine(site, file.Key), file.Value);
        }
    }
}
