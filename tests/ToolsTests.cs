/*
 * Integration tests that drive a running site over HTTP through the Site helper and change its
 * behaviour by editing files under App_Data between requests. Validate posts a JSON body to the
 * validator web service and returns the object its answer wraps. SetConfiguration rewrites
 * Configuration.xml so that a test can add a key and then remove it in a finally block, leaving
 * later tests on the defaults. The last test resolves a page context from the service locator,
 * sets a fake HttpContext.Current and clears it again afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Valbeto.Evolution.Urls.Routing;
using Valbeto.Evolution.Web.ControlPanel.Urls;
using Xunit;

namespace Valbeto.Evolution.Tests
{
    // Local sign-in, the validation service, the tools pages and the REST info resource.
    public class ToolsTests
    {
        /// <summary>
        /// Root folder of the site on disk; every test that reads or writes App_Data needs it, and
        /// Path.Combine throws if the variable is unset and this is null.
        /// </summary>
        static readonly string SiteRoot = Environment.GetEnvironmentVariable("SITE_ROOT");

        /// <summary>
        /// Each property of args becomes a JSON parameter named after it; an ASMX script service
        /// wraps its return value in a "d" member, so the caller gets the result object with
        /// IsValid and Message.
        /// </summary>
        static JObject Validate(string method, object args)
        {
            return (JObject)JObject.Parse(new Site().PostJson("Utility/Core_Validator.asmx/" + method, JObject.FromObject(args).ToString()))["d"];
        }

        // Sets (null: removes) a configuration value; the file is replaced whole.
        static void SetConfiguration(string key, string value)
        {
            // Starts from an empty root element when the file does not exist yet, so the first
            // setting creates the file.
            string path = Path.Combine(SiteRoot, "App_Data", "Configuration.xml");
            var document = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("ArrayOfConfigurationValue"));
            // Existing entries for the key are removed first, so repeated calls never leave
            // duplicate keys, and a null value leaves none at all.
            document.Root.Elements("ConfigurationValue").Where(e => (string)e.Element("Key") == key).Remove();
            if (value != null)
                document.Root.Add(new XElement("ConfigurationValue", new XElement("Key", key), new XElement("Value", value)));
            // The document goes to a temporary file first and is then swapped in whole;
            // File.Replace needs an existing target, hence Move on first use, and null asks for no
            // backup copy.
            document.Save(path + ".tmp");
            if (File.Exists(path)) File.Replace(path + ".tmp", path, null); else File.Move(path + ".tmp", path);
        }

        static string Cookies(Site site)
        {
            IEnumerable<string> values;
            // All Set-Cookie headers are joined so one Contains check looks at every cookie; with
            // no such header the result is an empty string.
            return site.LastResponse.Headers.TryGetValues("Set-Cookie", out values) ? string.Join(";", values) : "";
        }

        [Fact]
        public void ControlPanelAsksForSignInAndAdmitsOnlyAnAdministratorOrModerator()
        {
            var site = new Site();
            // An anonymous request to the control panel is redirected to the local sign-in page,
            // carrying the return address.
            site.Get("cp/");
            Assert.Contains("/ControlPanel/LocalAccess.aspx?ReturnUrl=", site.LastResponse.Headers.Location.ToString());

            Assert.Contains("Invalid user", site.SignIn("admin", "wrong"));

            // A valid account that lacks the required role signs in without error but gets no AUTH
            // cookie, and a control panel page still redirects it with 302.
            string html = site.SignIn("member", "Member#2026");
            Assert.Equal(200, (int)site.LastResponse.StatusCode);
            Assert.DoesNotContain("Invalid user", html);
            Assert.DoesNotContain("AUTH", Cookies(site));
            site.Get("ControlPanel/Settings/SettingsSetup.aspx");
            Assert.Equal(302, (int)site.LastResponse.StatusCode);

            // With the helper's default credentials the sign-in redirects to /cp/ and sets the
            // AUTH cookie, and the panel then shows its settings block.
            site.SignIn();
            Assert.Equal("/cp/", site.LastResponse.Headers.Location.OriginalString);
            Assert.Contains("AUTH", Cookies(site));
            Assert.Contains("id=\"settings\"", site.Get("cp/"));
        }

        /// <summary>
        /// Packs the service method name, arguments that must validate and arguments that must be
        /// rejected.
        /// </summary>
        static Tuple<string, object, object> C(string method, object free, object taken) { return Tuple.Create(method, free, taken); }

        [Fact]
        public void ValidatorAnswersFreeAndTakenValues()
        {
            // The pairs show the lookup rules: emails and user names match regardless of case,
            // group names clash only under the same parent (0 versus 1), and a wiki page name is
            // free for the page that already holds it (pageId 1) but taken for a new page (pageId
            // 0).
            var cases = new[]
            {
                C("IsMailingListNameAvailable", new { mailingListName = "Tools test list", existingMailingListId = "" }, new { mailingListName = "announcements", existingMailingListId = "" }),
                C("IsEmailAvailable", new { email = "nobody-tools@example.com" }, new { email = "Member@Example.com" }),
                C("IsPasswordValid", new { password = "abcd" }, new { password = "abc" }),
                C("IsUsernameAvailable", new { username = "new.user-tools@x" }, new { username = "MEMBER" }),
                C("IsGroupNameAvailable", new { groupName = "Roses", parentGroupId = 0 }, new { groupName = "roses", parentGroupId = 1 }),
                C("IsWikiPageNameAvailable", new { pageName = "Getting started", wikiId = 1, pageId = 1, parentPageId = 0 }, new { pageName = "Getting started", wikiId = 1, pageId = 0, parentPageId = 0 }),
            };
            foreach (var c in cases)
            {
                // The method name is the assertion message, so a failure says which case broke.
                Assert.True((bool)Validate(c.Item1, c.Item2)["IsValid"], c.Item1);
                Assert.False((bool)Validate(c.Item1, c.Item3)["IsValid"], c.Item1);
            }
            Assert.Equal("This user name is already taken.", (string)Validate("IsUsernameAvailable", new { username = "member" })["Message"]);
            Assert.Equal("This user name is reserved.", (string)Validate("IsUsernameAvailable", new { username = "Admin" })["Message"]);
            Assert.Equal("User names may hold only letters, digits, spaces and _ - . @", (string)Validate("IsUsernameAvailable", new { username = "a<b" })["Message"]);
            // The message repeats the name exactly as typed, not as it is stored.
            Assert.Equal("The name gardening NEWS is already taken.", (string)Validate("IsMailingListNameAvailable", new { mailingListName = "gardening NEWS", existingMailingListId = "" })["Message"]);
            // an edited list keeps its own name
            Assert.True((bool)Validate("IsMailingListNameAvailable", new { mailingListName = "Announcements", existingMailingListId = "1" })["IsValid"]);
        }

        [Fact]
        public void PasswordSummaryListsEachFailedRule()
        {
            // Raises the rules so both can fail at once; the finally block removes both keys
            // again.
            SetConfiguration("core.minpasswordlength", "6");
            SetConfiguration("core.minpasswordscore", "3");
            try
            {
                // "ab1" has 3 characters against the minimum of 6, and the summary names the kinds
                // rule too.
                string summary = (string)Validate("IsPasswordValid", new { password = "ab1" })["Message"];
                Assert.Contains("at least 6 characters", summary);
                Assert.Contains("at least 3 of these kinds", summary);
                Assert.True((bool)Validate("IsPasswordValid", new { password = "aB1!xy" })["IsValid"]);
                // "abcdef1" meets the length of 6 yet fails, so the score rule on its own rejects
                // it.
                Assert.False((bool)Validate("IsPasswordValid", new { password = "abcdef1" })["IsValid"]);
            }
            finally
            {
                SetConfiguration("core.minpasswordlength", null);
                SetConfiguration("core.minpasswordscore", null);
            }
        }

        static byte[] Zip(string entry, string xml)
        {
            var buffer = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable, and the archive must be disposed before
            // ToArray so that its central directory is written.
            using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(zip.CreateEntry(entry).Open()))
                writer.Write(xml);
            return buffer.ToArray();
        }

        [Fact]
        public void ResourceImportReplacesTheTexts()
        {
            var site = Site.Admin();
            string page = "ControlPanel/Settings/pluginresourceimport.aspx";
            // A fresh GUID makes the text unique, so finding it proves that this run's import took
            // effect.
            string text = "Imported " + Guid.NewGuid().ToString("N");
            site.MultipartPost(page, site.Get(page), null, "ctl00$body$FileUpload", "texts.zip",
                Zip("Languages/en-US/CP_NewGroup.xml", "<resources><resource name=\"groupnametaken\">" + text + "</resource></resources>"));
            // "Gardening" is a taken group name, so the validator answers with the groupnametaken
            // text that was just imported.
            Assert.Equal(text, (string)Validate("IsGroupNameAvailable", new { groupName = "Gardening", parentGroupId = 0 })["Message"]);

            // The ValidateImport endpoint rejects a file that is not a zip and names it in its
            // message.
            var answer = JObject.Parse(site.MultipartPost(page + "/ValidateImport?uploadContext=ctx", "", null, "file", "notes.txt", Encoding.UTF8.GetBytes("text")));
            Assert.False((bool)answer["success"]);
            Assert.Equal("The file is not a valid resource import zip, notes.txt", (string)answer["message"]);

            // A valid zip is accepted; the answer echoes the upload context and client file name,
            // and the resource names are written to ResourceImport.xml.
            answer = JObject.Parse(site.MultipartPost(page + "/ValidateImport?uploadContext=ctx", "", null, "file", "texts.zip", Zip("Languages/en-US/Other.xml", "<resources><resource name=\"a\">b</resource></resources>")));
            Assert.True((bool)answer["success"]);
            Assert.Equal("ctx", (string)answer["file"]["uploadContext"]);
            Assert.Equal("texts.zip", (string)answer["file"]["clientFilename"]);
            Assert.Contains("<Name>a</Name>", File.ReadAllText(Path.Combine(SiteRoot, "App_Data", "ResourceImport.xml")));
        }

        [Fact]
        public void UpgradeAttachmentsNeedsAStorageRootAndRunsOnce()
        {
            var site = Site.Admin();
            string page = "ControlPanel/Utility/admin-upgrade-attachments.aspx";
            var update = new Dictionary<string, string> { { "ctl00$body$update", "Update" } };
            try
            {
                // Without file.storageroot the update stops with an error on the page.
                Assert.Contains("No file storage folder is set.", site.PostBack(page, site.Get(page), update));

                SetConfiguration("file.storageroot", Path.Combine(SiteRoot, "SiteFiles"));
                string html = site.PostBack(page, site.Get(page), update);
                Assert.Equal(200, (int)site.LastResponse.StatusCode);
                Assert.DoesNotContain("class=\"error\"", html);

                // Once the flag is set, even a plain GET is redirected to the exception page;
                // UrlEncode turns the spaces of the message into '+'.
                SetConfiguration("UpgradeAttachmentsHappened", "True");
                site.Get(page);
                Assert.Equal("/cp/?controls=exception&message=" + HttpUtility.UrlEncode("The attachments have already been upgraded."), site.LastResponse.Headers.Location.OriginalString);
            }
            finally
            {
                // Both keys are removed whatever happened, so other tests start without a storage
                // root or flag.
                SetConfiguration("file.storageroot", null);
                SetConfiguration("UpgradeAttachmentsHappened", null);
            }
        }

        [Fact]
        public void UpgradeThemeFilesSetsVersionSix()
        {
            var site = Site.Admin();
            string page = "ControlPanel/Utility/admin-upgrade-theme-files-to-6x.aspx";
            // A successful upgrade redirects to the themes list.
            site.PostBack(page, site.Get(page), new Dictionary<string, string> { { "ctl00$body$update", "Update" } });
            Assert.Equal("/cp/contents/themes.aspx", site.LastResponse.Headers.Location.OriginalString);
            var versions = XDocument.Load(Path.Combine(SiteRoot, "App_Data", "Themes.xml")).Descendants("Version").Select(v => (int)v).ToList();
            // Assert.All also passes on an empty list, so the page checks below are what show that
            // any files were listed.
            Assert.All(versions, v => Assert.Equal(6, v));
            string themes = site.Get("cp/contents/themes.aspx");
            Assert.Contains("<li>header.vm, version 6</li>", themes);
            Assert.DoesNotContain("version 5", themes);
        }

        [Fact]
        public void InfoResourceAnswersTheSiteSettings()
        {
            var site = new Site();
            var info = JObject.Parse(site.Get("Rest/info.ashx"))["Info"];
            Assert.Equal(site.BaseUrl.ToString(), (string)info["SiteUrl"]);
            // Without an applicationType query value the field is a JSON null; with one, the value
            // is echoed back.
            Assert.Equal(JTokenType.Null, info["ApplicationType"].Type);
            Assert.NotEmpty((string)info["SiteName"]);
            Assert.Equal("wiki", (string)JObject.Parse(site.Get("Rest/info.ashx?applicationType=wiki"))["Info"]["ApplicationType"]);
        }

        [Fact]
        public void PageContextGivesTheRequestContentOfTheAskedType()
        {
            // the locator loads its modules before a request of the test's own stands in
            var context = Valbeto.Evolution.Context.Current.Resolve<IQueryStringBasedPageContext>();
            // A bare request and a response writing to a StringWriter are enough for Items to
            // work.
            HttpContext.Current = new HttpContext(new HttpRequest("x.aspx", "http://localhost/x.aspx", ""), new HttpResponse(new StringWriter()));
            try
            {
                HttpContext.Current.Items["connect-content"] = "page content";
                Assert.IsType<QueryStringBasedPageContext>(context);
                Assert.Equal("page content", context.GetCurrent<string>());
                // The stored value is a string, so asking for a Uri yields null rather than a cast
                // error.
                Assert.Null(context.GetCurrent<Uri>());
            }
            finally
            {
                // Clearing it keeps the fake context from leaking into code that runs later on
                // this thread.
                HttpContext.Current = null;
            }
        }
    }
}
