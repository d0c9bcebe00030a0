/*
 * Exercises the example controls page, and the control panel's start page for scripts, through the
 * Site client: GETs, form post-backs and ASP.NET client callbacks, with assertions on fragments of
 * the returned HTML. The look-up test reads groups through the box's callback. The
 * moderation-level test also calls ModerationLevel and ModerationLevelDropDownList directly. The
 * comment test checks the sign-in redirect, the record appended to App_Data/PageComments.xml and a
 * 403 refusal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Xunit;

namespace Valbeto.Evolution.Tests
{
    public class LibraryControlsTests
    {
        const string Page = "examples/controls.aspx";

        // The lines of the look-up box's client callback for the text (ASP.NET's callback: the
        // page's form posted with __CALLBACKID and __CALLBACKPARAM).
        static string[] LookUp(Site site, string html, string text)
        {
            string body = site.PostBack(Page, html, new Dictionary<string, string> { { "__CALLBACKID", "Groups" }, { "__CALLBACKPARAM", text } });
            // Everything up to and including the first '|' is dropped; with no '|', IndexOf gives
            // -1 and the whole body is kept.
            string result = body.Substring(body.IndexOf('|') + 1);
            // An empty result gives no lines, since splitting "" would give one empty string;
            // otherwise each line is one group.
            return result == "" ? new string[0] : result.Split('\n');
        }

        [Fact]
        public void LdapGroupLookUpBoxShowsItsGroupsAndLooksUpTheDirectory()
        {
            var site = new Site();
            string html = site.Get(Page);
            // The box starts with two groups: their keys, joined by commas, fill the hidden
            // raw-value field.
            Assert.Contains("name=\"Groups$ctl00_rawValue\" value=\"cn=staff-editors,cn=staff-moderators\"", html);
            Assert.Contains("<span class=\"selected\">Editors (cn=staff-editors)</span><span class=\"selected\">Moderators (cn=staff-moderators)</span>", html);
            Assert.Contains("src=\"/utility/ldapgrouplookuptextbox.js\"", html);
            Assert.Contains("CSControl.NoMatchText = 'No group matches these values.'; CSControl.MinimumCharacters = 2; CSControl.MaximumResults = 2;", html);

            // three groups are named Sales: at most MaximumLookUpCount (2) come back
            Assert.Equal(new[]
            {
                "\"cn=sales-east\",\"Sales East (cn=sales-east)\",\"Sales East (cn=sales-east)\"",
                "\"cn=sales-west\",\"Sales West (cn=sales-west)\",\"Sales West (cn=sales-west)\""
            }, LookUp(site, html, "sales"));
            // found by key, ignoring case
            Assert.Equal(new[] { "\"cn=staff-editors\"", "\"cn=staff-moderators\"" }, LookUp(site, html, "STAFF").Select(l => l.Split(',')[0]));
            Assert.Empty(LookUp(site, html, "nothing-like-this"));

            // the groups picked and posted are kept
            html = site.PostBack(Page, html, new Dictionary<string, string> { { "Groups$ctl00_rawValue", "cn=sales-east" } });
            Assert.Contains("name=\"Groups$ctl00_rawValue\" value=\"cn=sales-east\"", html);
            // Nothing after the raw-value field mentions staff, so neither earlier group is still
            // rendered.
            Assert.DoesNotContain("staff", html.Substring(html.IndexOf("Groups$ctl00_rawValue")));
        }

        [Fact]
        public void ModerationLevelListSelectsTheTypedLevelAndNothingForAnUnknownOne()
        {
            var site = new Site();
            string html = site.Get(Page + "?level=Moderated");
            Assert.Contains("<option selected=\"selected\" value=\"Moderated\">", html);
            Assert.Contains("Selected: Moderated</p>", html);
            // The posted Moderation value wins over the level in the query string.
            Assert.Contains("Selected: Unmoderated</p>", site.PostBack(Page + "?level=Moderated", html, new Dictionary<string, string> { { "Moderation", "Unmoderated" } }));

            Assert.True(ModerationLevel.IsValid("Unmoderated"));
            Assert.False(ModerationLevel.IsValid("Closed"));
            Assert.Equal("Unmoderated", ModerationLevel.Parse("Unmoderated").ToString());
            // A name that is not a moderation level is refused by IsValid and makes Parse throw
            // FormatException.
            Assert.Throws<FormatException>(() => ModerationLevel.Parse("Closed"));

            var list = new ModerationLevelDropDownList();
            list.Items.Add(new ListItem("Unmoderated"));
            // Setting a level the list does not hold selects no item and does not throw.
            list.SelectedValue = ModerationLevel.Moderated;
            Assert.DoesNotContain(list.Items.Cast<ListItem>(), i => i.Selected);
        }

        [Fact]
        public void RepeatersTextControlsLabelsAndNavigationRenderOnTheExamplePage()
        {
            string html = new Site().Get(Page + "?cps_t1=mail&cps_t2=tools");
            Assert.Contains("<ul id=\"fruits\"><li>Apple</li><li>Pear</li></ul>", html);
            Assert.Contains("<p id=\"itemsbound\">ItemsDataBound raised for Fruits. </p>", html);
            // Carriage returns are removed so the multi-line match does not depend on the line
            // endings the page is written with.
            Assert.Contains("<p id=\"itemsbound\">ItemsDataBound raised for Fruits. </p>\nNo records.\n<p id=\"nonetemplate\">No fruit today.</p>", html.Replace("\r", ""));
            Assert.DoesNotContain("<ul id=\"no", html);

            Assert.Contains("<p id=\"tagged\">Hello tagged</p>", html);
            Assert.Contains("<p id=\"resourcecontrol\">Text of a resource control</p>", html);
            Assert.Contains("<p id=\"resource\"><span id=\"Resource\">Text of a resource label</span></p>", html);
            Assert.Contains("<p id=\"label\"><span id=\"Label\">Text of a label</span></p>", html);
            Assert.Contains("<p id=\"literal\">Text of a literal</p>", html);
            Assert.Contains("<p id=\"error\">control must be ", html);

            Assert.Contains("<p id=\"labels\"><span>None</span>\n<label for=\"Moderation\">Moderation level:</label></p>", html.Replace("\r", ""));
            // the current tab in the request items wins over the query string
            Assert.Contains("Tab: settings; tab 2: tools", html);
        }

        [Fact]
        public void RoleAvatarsShowTheSiteAvatarAndEachRoleAvatar()
        {
            string html = new Site().Get(Page);
            string linked = Regex.Match(html, "<p id=\"roles\">(.*?)</p>", RegexOptions.Singleline).Groups[1].Value;
            string plain = Regex.Match(html, "<p id=\"plainroles\">(.*?)</p>", RegexOptions.Singleline).Groups[1].Value;

            // The linked avatars sit in 60px boxes, each wrapping a link.
            Assert.StartsWith("<div class='avatar' style='display:inline-block; width: 60px; height: 60px;'><a title=", linked);
            // The role image is drawn at 50 by 50, and its link opens in a new window.
            Assert.Contains("target='_blank'><img src='/utility/images/roles/moderators.jpg' border='0' style='width: 50px; height: 50px;", linked);
            Assert.Contains("<a title='Moderators' href='/cp/#membership'", linked);
            // The list ends with an empty 50 by 50 placeholder.
            Assert.EndsWith("<div style='display:inline-block; width: 50px; height: 50px; vertical-align: middle;'></div>", linked);
            Assert.DoesNotContain("Members", linked);

            Assert.DoesNotContain("<a ", plain);
            // Without links, the image carries 48 by 48 as attributes instead of in a style.
            Assert.Contains("<img src='/utility/images/roles/moderators.jpg' width='48' height='48' alt='Moderators'", plain);
        }

        [Fact]
        public void PagesGetEveryScriptTheyLoad()
        {
            var site = Site.Admin();
            foreach (var page in new[] { "cp/", Page })
            {
                // The src values are HTML-decoded because an '&' in a URL is written as &amp; in
                // the attribute.
                var sources = Regex.Matches(site.Get(page), "<script src=\"([^\"]+)\"").Cast<Match>().Select(m => HttpUtility.HtmlDecode(m.Groups[1].Value)).ToList();
                Assert.Contains("/javascript/jquery-ui/jquery-ui.min.js", sources);
                foreach (var source in sources)
                {
                    // The leading slash is trimmed to match the relative form of the other paths
                    // passed to Get.
                    site.Get(source.TrimStart('/'));
                    Assert.True(site.LastResponse.IsSuccessStatusCode, source);
                }
            }
        }

        static string Comment(Site site, string page, string body)
        {
            // Posts the comment form on a freshly read copy of the page, with the given text as
            // the editor's body.
            return site.PostBack(page, site.Get(page), new Dictionary<string, string> { { "CommentForm$BodyEditor$Editor", body }, { "CommentForm$SubmitButton$Button", "Submit" } });
        }

        [Fact]
        public void CommentFormSavesTheSignedInUsersCommentWhereThePageAllowsIt()
        {
            var site = new Site();
            Comment(site, Page, "Signed out");
            // While signed out, the post is redirected to the local access page instead of saving.
            Assert.Equal("/ControlPanel/LocalAccess.aspx", site.LastResponse.Headers.Location.OriginalString);

            site.SignIn();
            // The markup and '&' check that the body is encoded when shown; the Guid makes it
            // unique, so the last stored record is this one.
            string body = "<b>Nice</b> & useful " + Guid.NewGuid();
            Assert.Contains("<p id=\"comment\">" + HttpUtility.HtmlEncode(body) + "</p>", Comment(site, Page + "?page=2", body));
            var stored = XDocument.Load(Path.Combine(Environment.GetEnvironmentVariable("SITE_ROOT"), "App_Data", "PageComments.xml")).Root.Elements().Last();
            // The page number from the query string is stored as PageId, together with the
            // signed-in user's name and the raw body.
            Assert.Equal(new[] { "2", "admin", body }, new[] { "PageId", "Username", "Body" }.Select(n => (string)stored.Element(n)));

            // Page 3 refuses comments: the answer is only the message text, with status 403.
            Assert.Equal("You do not have permission to do this.", Comment(site, Page + "?page=3", "Locked"));
            Assert.Equal(403, (int)site.LastResponse.StatusCode);
        }
    }
}
