/*
 * Exercises the site files browser, the settings command pages and the mail account form through
 * an administrator client. xUnit builds a new instance per test, so each test signs in once.
 * Uploads are multipart postbacks built from the page's own form. Commands are reached by
 * following links from the files page, posting the command page's OK button and following the 302
 * back. Unique names keep files, folders and accounts apart across runs, and some checks read
 * files on disk under SITE_ROOT.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Valbeto.Evolution.Tests
{
    // Site files, settings commands and mail accounts, over HTTP.
    public class SettingsFilesTests
    {
        const string Files = "ControlPanel/Settings/FilesPage.aspx";
        /// <summary>
        /// The command name is appended to this type-name prefix, so the query names a command
        /// type.
        /// </summary>
        const string Command = "ControlPanel/Settings/SettingsCommandPage.aspx?command=Valbeto.Evolution.ControlPanel.Settings.";
        const string Account = "ControlPanel/Settings/MGAccountsForm.aspx";
        readonly Site site = Site.Admin();

        /// <summary>
        /// Prefix plus the first 8 hex digits of a Guid; for example "t3-" gives an 11-character
        /// name.
        /// </summary>
        static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Reads alternating name and value arguments, so it expects an even count. A repeated name
        /// keeps its last value.
        /// </summary>
        static Dictionary<string, string> Fields(params string[] pairs)
        {
            var fields = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) fields[pairs[i]] = pairs[i + 1];
            return fields;
        }

        string Upload(string path, string html, string fileName, string text)
        {
            // Setting __EVENTTARGET to the upload button makes the post act as that button's
            // click. The text is sent as UTF-8 bytes under the upload control's name.
            return site.MultipartPost(path, html, Fields("__EVENTTARGET", "ctl00$body$btnUpload"), "ctl00$body$SiteFileUpload", fileName, Encoding.UTF8.GetBytes(text));
        }

        // Runs a command through its page's OK button; returns the files page it goes back to.
        string RunCommand(string url, params string[] fields)
        {
            // The page's current form values come from a fresh GET. The given fields and the OK
            // button are laid on top of them.
            var all = Fields(fields);
            all["ctl00$body$OK_Button"] = "OK";
            site.PostBack(url, site.Get(url), all);
            // A command that ran redirects. Its Location header is fetched as given; Site.Url
            // resolves a relative one against the base URL.
            Assert.Equal(302, (int)site.LastResponse.StatusCode);
            return site.Get(site.LastResponse.Headers.Location.OriginalString);
        }

        [Fact]
        public void UploadListsTheFileAndRefusesTheSameNameAndADisallowedType()
        {
            string name = Unique("t3-") + ".txt";
            string html = Upload(Files, site.Get(Files), name, "hello");
            Assert.Contains(">" + name + "</a>", html);
            Assert.Contains("href=\"/SiteFiles/" + name + "\"", html);

            // A second upload under the same name must be refused, and the first upload's content
            // must stay unchanged on disk.
            html = Upload(Files, html, name, "again");
            Assert.Contains("already exists. Delete the file first to replace it", html);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("SITE_ROOT"), "SiteFiles", name)));

            html = Upload(Files, html, Unique("t3-") + ".exe", "MZ");
            // The extension in the message comes back HTML-encoded inside quotes.
            Assert.Contains("Files of type &quot;exe&quot; are not allowed.", html);
        }

        [Fact]
        public void AnyOtherUploadErrorIsLoggedAndShown()
        {
            string folder = Unique("t3-gone-");
            string physical = Path.Combine(Environment.GetEnvironmentVariable("SITE_ROOT"), "SiteFiles", folder);
            Directory.CreateDirectory(physical);
            // The page is loaded while the folder exists; the folder is then removed, so the
            // upload targets a path that is gone.
            string path = Files + "?path=/" + folder;
            string html = site.Get(path);
            Directory.Delete(physical);

            html = Upload(path, html, "a.txt", "x");
            // The underlying IO error text is shown on the page, and the log records the failing
            // path containing the folder name.
            Assert.Contains("Could not find a part of the path", html);
            Assert.Contains(folder, File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("SITE_ROOT"), "App_Data", "errors.log")));
        }

        static string Href(string html, string pattern)
        {
            // The pattern must follow the href's closing quote directly. Only root-relative links
            // are captured.
            var match = Regex.Match(html, "href=\"(/[^\"]*)\"" + pattern);
            Assert.True(match.Success, pattern);
            // HtmlDecode turns entities such as &amp; back into characters. Dropping the leading
            // slash lets Site.Url resolve the link against the base URL.
            return System.Web.HttpUtility.HtmlDecode(match.Groups[1].Value).Substring(1);
        }

        // Through the page's links: New folder at the root, then in that folder; the child's Delete.
        [Fact]
        public void CommandsCreateAFolderUnderTheBrowsedOneAndDeleteIt()
        {
            string parent = Unique("t3-"), child = Unique("sub-");
            string html = RunCommand(Href(site.Get(Files), " title=\"New folder\""), "FolderName", parent);
            // Follows the new parent folder's own link so the next New folder link is scoped to
            // it.
            html = site.Get(Href(html, ">" + parent + "</a></td>"));

            string create = Href(html, " title=\"New folder\"");
            Assert.Contains("<h1>New folder</h1>", site.Get(create));
            html = RunCommand(create, "FolderName", child);
            Assert.Contains(">" + child + "</a></td>", html);
            // The breadcrumb links back to the parent with its path URL-encoded (%2f for the
            // slash).
            Assert.Contains(">Site files</a> / <a href=\"/ControlPanel/Settings/FilesPage.aspx?path=%2f" + parent + "\">" + parent + "</a></p>", html);
            Assert.Contains(">Up one folder</a>", html);

            // The child is the only entry in the new parent, so the first Delete link is the
            // child's. It runs with no extra fields.
            html = RunCommand(Href(html, ">Delete</a>"));
            // After RunCommand, LastResponse is the GET of the redirect target, so its request URI
            // shows the delete returned to the parent folder.
            Assert.Contains("FilesPage.aspx?path=%2f" + parent, site.LastResponse.RequestMessage.RequestUri.ToString());
            Assert.DoesNotContain(child, html);
        }

        [Fact]
        public void AnUnknownCommandLeavesThePageUnconfigured()
        {
            string html = site.Get(Command + "NoSuchCommand");
            Assert.Equal(200, (int)site.LastResponse.StatusCode);
            // An unknown command still renders with status 200, but nothing sits between the
            // heading and the submit button.
            Assert.Matches("<h1>Settings</h1>\\s*<p><input type=\"submit\"", html);

            site.PostBack(Command + "NoSuchCommand", html, Fields("ctl00$body$OK_Button", "OK"));
            // Posting OK answers 200 rather than the 302 a real command gives.
            Assert.Equal(200, (int)site.LastResponse.StatusCode);
        }

        [Fact]
        public void AMailAccountIsAddedThenEdited()
        {
            string user = Unique("t3-");
            string html = site.Get(Account);
            site.PostBack(Account, html, Fields("ctl00$body$AccountUrl", "pop.example.org", "ctl00$body$AccountUserName", user,
                "ctl00$body$AccountPassword", "s3cret-" + user, "ctl00$body$AccountTypeList", "2", "ctl00$body$AccountEnabled", "on"), "ctl00$body$SaveButton");
            // A successful save redirects to the mail section of the control panel.
            Assert.Equal("/cp/#mail", site.LastResponse.Headers.Location.OriginalString);

            // The account appears as "user on server". The capture is the form path after "../",
            // usable with Site.Get.
            var link = Regex.Match(site.Get("cp/"), "href=\"../(ControlPanel/Settings/MGAccountsForm.aspx\\?AccountID=\\d+)\">" + user + " on pop.example.org</a>");
            Assert.True(link.Success);
            html = site.Get(link.Groups[1].Value);
            Assert.Contains("value=\"pop.example.org\"", html);
            Assert.Contains("<option selected=\"selected\" value=\"2\">Pop3</option>", html);
            Assert.Contains("name=\"ctl00$body$AccountEnabled\" checked=\"checked\"", html);
            // The stored password is never echoed into the edit page.
            Assert.DoesNotContain("s3cret", html);

            // This post sends no password of its own, only the empty box the page rendered; the
            // assertion below expects the stored password to be unchanged.
            site.PostBack(link.Groups[1].Value, html, Fields("ctl00$body$AccountUrl", "imap.example.org", "ctl00$body$AccountTypeList", "3", "ctl00$body$UseApopAuthentication", "on"), "ctl00$body$SaveButton");
            html = site.Get(link.Groups[1].Value);
            Assert.Contains("value=\"imap.example.org\"", html);
            Assert.Contains("<option selected=\"selected\" value=\"3\">ImapSSL</option>", html);
            Assert.Contains("name=\"ctl00$body$UseApopAuthentication\" checked=\"checked\"", html);
            Assert.Contains("<Password>s3cret-" + user + "</Password>", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("SITE_ROOT"), "App_Data", "MailAccounts.xml")));
        }

        [Fact]
        public void ANewAccountWithAnEmptyServerIsRefused()
        {
            string user = Unique("t3-");
            // Only a user name is posted, so the server box stays empty and the save must be
            // refused without a redirect.
            string html = site.PostBack(Account, site.Get(Account), Fields("ctl00$body$AccountUserName", user), "ctl00$body$SaveButton");
            Assert.Equal(200, (int)site.LastResponse.StatusCode);
            Assert.Contains(">Enter the server.</span>", html);
            Assert.DoesNotContain(user, site.Get("cp/"));
        }
    }
}
