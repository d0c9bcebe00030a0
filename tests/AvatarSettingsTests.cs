/*
 * Drives the site's membership control-panel pages over HTTP with the Site client. Each test reads
 * a page, posts its form back with chosen field values or a file, then reads the page again to
 * check what was saved, in the HTML and, for images, on disk. The static helpers pull input
 * values, the preview image and selectable avatar ids out of the HTML with regular expressions,
 * and map site URLs to files under the SITE_ROOT environment variable. The last test builds
 * ActivityStorySitePreferenceSelector directly, without a page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DropDownList = System.Web.UI.WebControls.DropDownList;
using Valbeto.Evolution.Web.ControlPanel.Utility;
using Xunit;

namespace Valbeto.Evolution.Tests
{
    public class AvatarSettingsTests
    {
        const string Avatars = "/ControlPanel/Membership/AvatarSettings.aspx";
        const string DefaultAvatar = "/ControlPanel/Membership/ChangeDefaultUserAvatar.aspx";

        /// <summary>
        /// Builds a solid-colour PNG of the given size in memory, so uploads carry a real image of
        /// known dimensions; Png(300, 200) decodes as 300 by 200.
        /// </summary>
        static byte[] Png(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.SteelBlue);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The leading slash is trimmed because Path.Combine returns a rooted second argument
        /// unchanged: "/SiteFiles/a.png" would otherwise drop SITE_ROOT.
        /// </summary>
        static string Physical(string url)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("SITE_ROOT"), url.TrimStart('/'));
        }

        /// <summary>
        /// Reads the pixel size from disk; disposing the image releases the file, which
        /// Image.FromFile keeps open, so later steps can resize or delete it.
        /// </summary>
        static Size SizeOf(string url)
        {
            using (var image = Image.FromFile(Physical(url)))
                return image.Size;
        }

        static string Input(string html, string id)
        {
            // The id goes into the pattern as it is, so it must contain no regex metacharacters;
            // no match gives an empty string.
            return Regex.Match(html, "<input[^>]*id=\"ctl00_body_" + id + "\"[^>]*>").Value;
        }

        static string Value(string html, string id)
        {
            // A missing tag or value attribute gives an empty string, since a failed match's group
            // is empty.
            return Regex.Match(Input(html, id), "value=\"([^\"]*)\"").Groups[1].Value;
        }

        static string Preview(string html)
        {
            return Regex.Match(html, "<img src=\"([^\"]*)\" id=\"ctl00_body_defaultAvatarImage\"").Groups[1].Value;
        }

        static string[] Selectable(string html)
        {
            // Gives the number after each selectableAvatarFile_ field name:
            // name="selectableAvatarFile_3" yields "3".
            return Regex.Matches(html, "name=\"selectableAvatarFile_(\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        // Uploads a selectable avatar and gives its URL.
        static string UploadSelectable(Site site, string file, byte[] content)
        {
            string html = site.Get(Avatars);
            // The ids present after the upload, minus those present before, leave only the newly
            // added avatar.
            var added = Selectable(site.MultipartPost(Avatars, html, new Dictionary<string, string> { { "ctl00$body$uploadButton", "Upload" } }, "ctl00$body$selectablAvatarFileUpload", file, content)).Except(Selectable(html));
            // SingleOrDefault gives null when the upload was refused and nothing was added; the
            // URL always ends in .png, whatever the uploaded file was called.
            return added.Select(a => "/SiteFiles/Avatars/selectableAvatar_" + a + ".png").SingleOrDefault();
        }

        [Fact]
        public void AvatarSettingsUploadAndSaveSizes()
        {
            var site = Site.Admin();
            // A file with a non-image extension and a .png whose bytes are not an image must both
            // be refused without adding an avatar.
            Assert.Null(UploadSelectable(site, "notes.txt", new byte[] { 1, 2, 3 }));
            Assert.Null(UploadSelectable(site, "photo.png", new byte[] { 1, 2, 3 }));
            // The refused upload still answers with status 200.
            Assert.Equal(200, (int)site.LastResponse.StatusCode);
            string avatar = UploadSelectable(site, "wide.png", Png(300, 200));
            Assert.NotNull(avatar);
            // The 300 by 200 upload is resized so that its width equals the avatar width currently
            // shown in the form.
            Assert.Equal(int.Parse(Value(site.Get(Avatars), "txtAvatarWidth")), SizeOf(avatar).Width);

            string html = site.Get(Avatars);
            Assert.Contains("<img src=\"http://", html);
            // Saving new sizes (avatar 90 by 90, cover photo 400 by 300) must also resize the
            // selectable avatar already on disk, as the check below shows.
            site.PostBack(Avatars, html, new Dictionary<string, string> { { "ctl00$body$txtAvatarWidth", "90" }, { "ctl00$body$txtAvatarHeight", "90" }, { "ctl00$body$CoverPhotoWidth", "400" }, { "ctl00$body$CoverPhotoHeight", "300" } }, "ctl00$body$btnSave");
            html = site.Get(Avatars);
            Assert.Equal("90", Value(html, "txtAvatarHeight"));
            Assert.Equal("400", Value(html, "CoverPhotoWidth"));
            Assert.Equal(new Size(90, 90), SizeOf(avatar));

            // Not square, and a cover photo height under 120: both sizes stay.
            site.PostBack(Avatars, html, new Dictionary<string, string> { { "ctl00$body$txtAvatarWidth", "100" }, { "ctl00$body$txtAvatarHeight", "120" }, { "ctl00$body$CoverPhotoWidth", "200" }, { "ctl00$body$CoverPhotoHeight", "100" } }, "ctl00$body$btnSave");
            html = site.Get(Avatars);
            // The values of the previous save, 90 and 400, are still shown, and the file keeps its
            // 90 by 90 size.
            Assert.Equal("90", Value(html, "txtAvatarWidth"));
            Assert.Equal("400", Value(html, "CoverPhotoWidth"));
            Assert.Equal(new Size(90, 90), SizeOf(avatar));
        }

        [Fact]
        public void DefaultAvatarUploadSelectLinkAndDelete()
        {
            var site = Site.Admin();
            string selectable = UploadSelectable(site, "choice.png", Png(50, 50));
            string html = site.Get(DefaultAvatar);
            var upload = new Dictionary<string, string> { { "ctl00$body$uploadDefaultAvatarButton", "Upload" } };
            // Uploads a 120 by 240 image with an upper-case extension as the default avatar.
            site.MultipartPost(DefaultAvatar, html, upload, "ctl00$body$defaultAvatarFileUpload", "tall.PNG", Png(120, 240));
            html = site.Get(DefaultAvatar);
            string thumbnail = Preview(html);
            // The preview is a thumbnail whose name ends in _60, not the uploaded file itself.
            Assert.Matches("^/SiteFiles/Avatars/defaultAvatar_\\d+_60\\.png$", thumbnail);
            // The thumbnail is 60 high with its aspect kept: 120 by 240 scaled by 60/240 gives 30
            // by 60.
            Assert.Equal(new Size(30, 60), SizeOf(thumbnail));

            foreach (var file in new[] { "notes.txt", "photo.png" })
            {
                site.MultipartPost(DefaultAvatar, html, upload, "ctl00$body$defaultAvatarFileUpload", file, new byte[] { 1, 2, 3 });
                Assert.Equal(200, (int)site.LastResponse.StatusCode);
                // html is refreshed inside the loop, so each post uses the latest form; both
                // refused uploads leave the preview unchanged.
                Assert.Equal(thumbnail, Preview(html = site.Get(DefaultAvatar)));
            }

            site.PostBack(DefaultAvatar, html, new Dictionary<string, string> { { "ctl00$body$SelectableAvatars", selectable }, { "ctl00$body$UpdateSelectedAvatarButton", "x" } });
            html = site.Get(DefaultAvatar);
            Assert.Matches("value=\"" + selectable + "\" checked=\"checked\"", html);

            site.PostBack(DefaultAvatar, html, new Dictionary<string, string> { { "ctl00$body$AvatarUrl", "http://example.org/a.png" }, { "ctl00$body$UpdateLinkedAvatarButton", "x" } });
            Assert.Equal("http://example.org/a.png", Value(html = site.Get(DefaultAvatar), "AvatarUrl"));

            // Deleting the uploaded one shows the selected one, removing that shows the link.
            site.PostBack(DefaultAvatar, html, new Dictionary<string, string> { { "ctl00$body$deleteDefaultAvatar", "x" } });
            Assert.Equal(selectable, Preview(html = site.Get(DefaultAvatar)));
            // The full-size upload, whose name is the thumbnail's without _60, is removed from
            // disk as well.
            Assert.False(File.Exists(Physical(thumbnail.Replace("_60.png", ".png"))));
            site.PostBack(DefaultAvatar, html, new Dictionary<string, string> { { "ctl00$body$RemoveSelectAvatarButton", "x" } });
            Assert.Equal("http://example.org/a.png", Preview(html = site.Get(DefaultAvatar)));
            site.PostBack(DefaultAvatar, html, new Dictionary<string, string> { { "ctl00$body$RemoveLinkAvatarButton", "x" } });
            // With no uploaded, selected or linked avatar left, the preview is the built-in site
            // image.
            Assert.Equal("/utility/images/avatars/site.png", Preview(site.Get(DefaultAvatar)));
        }

        [Fact]
        public void SynchronizationCookieSaves()
        {
            const string page = "/ControlPanel/Membership/UserSynchronizationOptions.aspx";
            var site = Site.Admin();
            // The same field set is reused for each save: name and domain are added later, and the
            // enable flag is flipped last.
            var save = new Dictionary<string, string> { { "ctl00$body$EnableSynchronizationCookie", "True" }, { "ctl00$body$btnSave", "Save" } };
            // The first save only turns the cookie on, with no name or domain posted.
            Assert.Contains("Your settings have been saved.", site.PostBack(page, site.Get(page), save));
            save["ctl00$body$SynchronizationCookieName"] = "SyncAuth";
            save["ctl00$body$SynchronizationCookieDomain"] = ".example.org";
            site.PostBack(page, site.Get(page), save);
            string html = site.Get(page);
            Assert.Equal("SyncAuth", Value(html, "SynchronizationCookieName"));
            Assert.Equal(".example.org", Value(html, "SynchronizationCookieDomain"));
            Assert.DoesNotContain("disabled", Input(html, "SynchronizationCookieName"));

            save["ctl00$body$EnableSynchronizationCookie"] = "False";
            site.PostBack(page, html, save);
            html = site.Get(page);
            // Turning the cookie off disables its inputs, and the False radio button is shown
            // checked.
            Assert.Contains("disabled", Input(html, "SynchronizationCookieDomain"));
            Assert.Contains("value=\"False\" checked", html);
        }

        [Fact]
        public void FriendshipSettingsSave()
        {
            const string page = "/ControlPanel/Membership/FriendshipSettings.aspx";
            var site = Site.Admin();
            site.PostBack(page, site.Get(page), new Dictionary<string, string> { { "ctl00$body$reqRequestMessageList", "1" }, { "ctl00$body$txtDefaultFriendRequestMessage", "<p>Hello, friend</p>" } }, "ctl00$body$btnSave");
            string html = site.Get(page);
            Assert.Contains("<option selected=\"selected\" value=\"1\">Required</option>", html);
            // The message comes back HTML-encoded inside the textarea, so it is kept as text
            // rather than rendered.
            Assert.Contains("&lt;p&gt;Hello, friend&lt;/p&gt;</textarea>", html);
        }

        [Fact]
        public void ActivityStorySettingsListEveryStyle()
        {
            const string page = "/ControlPanel/Membership/ActivityStorySettings.aspx";
            var site = Site.Admin();
            string html = site.Get(page);
            foreach (var style in new[] { "Default", "Compact", "Detailed", "Headline" })
            {
                Assert.Contains("<li>" + style + "</li>", html);
                // Each style appears both as a list item and as an option whose title equals its
                // value.
                Assert.Contains("<option value=\"" + style + "\" title=\"" + style + "\">", html);
            }
            // The posted name repeats PreferenceSelector because the drop-down sits inside a
            // naming container with the same id.
            site.PostBack(page, html, new Dictionary<string, string> { { "ctl00$body$PreferenceSelector$PreferenceSelector", "Headline" } }, "ctl00$body$btnSave");
            Assert.Contains("<option selected=\"selected\" value=\"Headline\"", site.Get(page));
        }

        /// <summary>
        /// Gives the selector a two-item drop-down, Default at index 0 and Compact at 1, so
        /// Preference can be tested without a page; Selected exposes the chosen index.
        /// </summary>
        class Selector : ActivityStorySitePreferenceSelector
        {
            public Selector()
            {
                PreferenceSelector = new DropDownList();
                PreferenceSelector.Items.Add("Default");
                PreferenceSelector.Items.Add("Compact");
            }

            public int Selected { get { return PreferenceSelector.SelectedIndex; } }
        }

        [Fact]
        public void PreferenceSelectsKnownStyleAndIgnoresUnknown()
        {
            var selector = new Selector();
            selector.Preference = "Compact";
            Assert.Equal(1, selector.Selected);
            selector.Preference = "Unknown";
            // An unknown style leaves the earlier selection as it was instead of clearing it.
            Assert.Equal("Compact", selector.Preference);
        }
    }
}
