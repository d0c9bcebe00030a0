/*
 * Drives the control panel's profile field pages over HTTP through a signed-in administrator
 * client and checks the returned HTML with regular expressions. Where storage matters, it also
 * checks the raw text of the profile store file on disk. Each test signs in with its own client.
 * New fields get a Guid-based name so runs against the same store don't collide. The group tests
 * rewrite the field list of a seeded group. The constants hold page paths, the saved-message text
 * and the ids of seeded fields and groups that the assertions look for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Valbeto.Evolution.Tests
{
    // The profile field pages over HTTP, against the seeded profile store (App_Data/UserProfile.xml).
    public class ProfileFieldsTests
    {
        /// <summary>
        /// Paths relative to the site root; Site.Url resolves them against the client's base URL.
        /// </summary>
        const string FieldsPage = "ControlPanel/Membership/Fields.aspx";
        const string EditPage = "ControlPanel/Membership/FieldEdit.aspx";
        const string GroupPage = "ControlPanel/Membership/UserProfileData.aspx";
        const string Saved = "Your changes have been saved.";
        /// <summary>
        /// Ids of seeded profile fields that the assertions below look for in page HTML and in the
        /// store.
        /// </summary>
        const string Location = "a1000000-0000-0000-0000-000000000001", Experience = "a1000000-0000-0000-0000-000000000003", Shirt = "a1000000-0000-0000-0000-000000000004";
        const string AboutMe = "b1000000-0000-0000-0000-000000000001", Work = "b1000000-0000-0000-0000-000000000002";

        static string Store()
        {
            // Reads the store straight from disk so a test can check what was persisted, not only
            // what a page shows. With SITE_ROOT unset, the path is relative to the current
            // directory.
            return File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("SITE_ROOT") ?? "", "App_Data", "UserProfile.xml"));
        }

        // The ids listed in an ordered list of the group page.
        static string[] ListedIds(string html, string list)
        {
            // Lazy and Singleline, so it takes the first ul with that server id up to its own
            // closing tag across lines. With no match, Value is empty and the result is an empty
            // array.
            var ul = Regex.Match(html, "<ul id=\"ctl00_body_" + list + "\".*?</ul>", RegexOptions.Singleline).Value;
            // One entry per data-ids attribute in document order, so callers can compare the
            // listed order as well as membership.
            return Regex.Matches(ul, "data-ids=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        static string SaveField(Site site, string html, string name, string internalName)
        {
            // Overrides only the two name boxes on top of the form's current values and fires the
            // save button as the event target. Returns the response HTML.
            return site.PostBack(EditPage, html, new Dictionary<string, string> { { "ctl00$body$Name", name }, { "ctl00$body$InternalName", internalName } }, "ctl00$body$SaveButton");
        }

        [Fact]
        public void FieldsListShowsSiteFieldsButBadgesWithEvaluatedNamesTypesAndLinks()
        {
            var html = Site.Admin().Get(FieldsPage);
            Assert.Contains("<td>Date of birth</td><td>Date</td>", html);
            Assert.Contains("<td>Drop-down list</td><td><a href=\"FieldEdit.aspx?id=" + Shirt + "\">Edit</a>", html);
            // No unevaluated resource token may reach the page, so names and types must be shown
            // already resolved.
            Assert.DoesNotContain("${resource:", html);
            Assert.DoesNotContain("Top contributor", html);
            Assert.DoesNotContain("Favourite wiki page", html);
            Assert.Contains("<a href=\"FieldEdit.aspx\">", html);
        }

        [Fact]
        public void NewDropdownFieldKeepsItsChoicesInOrder()
        {
            var site = Site.Admin();
            // The Guid suffix keeps the field distinct across runs. Substring(5) drops "Pets ", so
            // the internal name is "pets" followed by the same 32 hex digits.
            string name = "Pets " + Guid.NewGuid().ToString("N");
            var html = site.Get(EditPage);
            // Each Add postback starts from the previous response, so the choices added earlier
            // travel along in the page state. Field type 3 is the drop-down type named in the
            // list.
            foreach (var choice in new[] { "Cat", "Dog" })
                html = site.PostBack(EditPage, html, new Dictionary<string, string>
                {
                    { "ctl00$body$FieldType", "3" },
                    { "ctl00$body$FieldChoices1$NewName", choice },
                    { "ctl00$body$FieldChoices1$NewValue", choice.ToLowerInvariant() },
                    { "ctl00$body$FieldChoices1$AddButton", "Add" }
                });
            html = SaveField(site, html, name, "pets" + name.Substring(5));
            Assert.Contains(Saved, html);

            // Finds the new field's edit link from its row in the fields list. An empty capture
            // means the row is missing.
            var link = Regex.Match(site.Get(FieldsPage), "<td>" + name + "</td><td>Drop-down list</td><td><a href=\"(FieldEdit.aspx\\?id=[^\"]+)\"").Groups[1].Value;
            Assert.NotEqual("", link);
            html = site.Get("ControlPanel/Membership/" + link);
            Assert.Contains("<h2>" + name + "</h2>", html);
            // Choice rows render inputs whose attribute ends in _name or _value. Their order in
            // the HTML is the stored order, checked here for both columns.
            Assert.Equal(new[] { "Cat", "Dog" }, Regex.Matches(html, "_name\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Equal(new[] { "cat", "dog" }, Regex.Matches(html, "_value\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));

            // the client sends the dragged order to the callback and keeps it in the hidden input
            Assert.Contains("WebForm_DoCallback('ctl00$body$FieldChoices1',arg,function() {},ctx,null,false)", html);
            // Reversing the rendered client ids gives the Dog-then-Cat order. Posting them
            // semicolon-joined in the hidden input and saving must store that order.
            var order = Regex.Matches(html, "data-clientid=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).Reverse();
            site.PostBack("ControlPanel/Membership/" + link, html, new Dictionary<string, string> { { "ctl00$body$FieldChoices1$FiledChoicesInputHidden", string.Join(";", order) } }, "ctl00$body$SaveButton");
            html = site.Get("ControlPanel/Membership/" + link);
            Assert.Equal(new[] { "Dog", "Cat" }, Regex.Matches(html, "_name\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void FieldWithEmptyNameIsRefusedAndNothingStored()
        {
            var site = Site.Admin();
            // A unique internal name, so its absence from the store proves the refused save wrote
            // nothing.
            string internalName = "empty" + Guid.NewGuid().ToString("N");
            var html = SaveField(site, site.Get(EditPage), "", internalName);
            Assert.Contains(">A name is required.</span>", html);
            Assert.DoesNotContain(Saved, html);
            Assert.DoesNotContain(internalName, Store());
        }

        [Fact]
        public void InternalNameOfAnotherFieldIsRefusedUnlessUnchanged()
        {
            var site = Site.Admin();
            // A new field whose internal name "location" is already taken must be refused with the
            // duplicate message, and its display name must not reach the store.
            var html = SaveField(site, site.Get(EditPage), "Another location", "location");
            Assert.Contains(">Another field has this internal name.</span>", html);
            Assert.DoesNotContain("Another location", Store());

            // Re-saving an existing field with the internal name "experience" is expected to be
            // accepted.
            var edit = EditPage + "?id=" + Experience;
            html = SaveField(site, site.Get(edit), "Years of experience", "experience");
            Assert.Contains(Saved, html);
        }

        [Fact]
        public void FieldGroupsListShowsEvaluatedNamesAndLinks()
        {
            var html = Site.Admin().Get("ControlPanel/Membership/FieldGroups.aspx");
            // Each group links to the group page with its id in the md query value.
            Assert.Contains("<a href=\"/ControlPanel/Membership/UserProfileData.aspx?md=" + Work + "\">Work</a>", html);
            Assert.Contains("<a href=\"/ControlPanel/Membership/UserProfileData.aspx?md=" + AboutMe + "\">About me</a>", html);
            Assert.DoesNotContain("${resource:", html);
        }

        [Fact]
        public void GroupSaveHoldsExactlyThePostedFields()
        {
            var site = Site.Admin();
            var page = GroupPage + "?md=" + Work;
            var html = site.Get(page);
            Assert.Contains(Shirt, ListedIds(html, "currentFields"));
            Assert.Contains("class=\"group-list\"", html);
            Assert.Contains("name=\"ctl00$body$saveButton\"", html);

            // currentFields is posted as a JSON array of ids and becomes the group's whole field
            // list. Shirt was listed before but is left out here.
            html = site.PostBack(page, html, new Dictionary<string, string>
            {
                { "ctl00$body$currentFields", "[\"" + Location + "\",\"" + Experience + "\"]" },
                { "ctl00$body$saveButton", "Save" }
            });
            Assert.Contains(Saved, html);

            html = site.Get(page);
            // Exactly the two posted ids, in posted order, with Shirt moved back to the available
            // list.
            Assert.Equal(new[] { Location, Experience }, ListedIds(html, "currentFields"));
            Assert.Contains(Shirt, ListedIds(html, "availableFields"));
            Assert.DoesNotContain(Location, ListedIds(html, "availableFields"));

            // Fields already in the group are stored in the order posted.
            html = site.PostBack(page, html, new Dictionary<string, string>
            {
                { "ctl00$body$currentFields", "[\"" + Experience + "\",\"" + Location + "\"]" },
                { "ctl00$body$saveButton", "Save" }
            });
            Assert.Equal(new[] { Experience, Location }, ListedIds(site.Get(page), "currentFields"));
            // Singleline match: the group's id must be followed later in the store text by
            // Experience and then Location, so the stored order is checked, not only the rendered
            // one.
            Assert.Matches("(?s)" + Work + ".*" + Experience + ".*" + Location, Store());
        }

        [Fact]
        public void ModalGroupPageShowsTheGroupNameAndNoSaveButton()
        {
            // In modal mode, the heading must be followed by the group name, and no save button is
            // rendered.
            var html = Site.Admin().Get(GroupPage + "?modal=true&md=" + AboutMe);
            Assert.Matches(@"<h1>Profile field group</h1>\s*About me", html);
            Assert.DoesNotContain("ctl00$body$saveButton", html);
            Assert.Equal(new[] { Location, "a1000000-0000-0000-0000-000000000002" }, ListedIds(html, "currentFields"));
        }

        [Fact]
        public void GroupPageFallsBackToTheFirstStoredGroup()
        {
            var site = Site.Admin();
            // Both a missing md and an unknown random id must render normally and show the same
            // field list as the About me group.
            foreach (var page in new[] { GroupPage, GroupPage + "?md=" + Guid.NewGuid() })
            {
                var html = site.Get(page);
                Assert.Equal(200, (int)site.LastResponse.StatusCode);
                Assert.Equal(ListedIds(site.Get(GroupPage + "?md=" + AboutMe), "currentFields"), ListedIds(html, "currentFields"));
            }
        }
    }
}
