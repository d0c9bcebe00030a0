/*
 * Mixes HTTP tests of the settings pages with in-process tests that build control panel controls
 * and modules directly and then render or query them. The HTTP tests post a form, reload the page
 * and read each field back with Value. Value scrapes the form the same way a postback would, so a
 * round trip checks what the page stores and shows again. The terms test edits SiteSettings.xml on
 * disk between requests and restores some elements afterwards. The in-process tests require
 * Context.Current to be present in the test process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Valbeto.DynamicConfiguration.Components;
using Valbeto.Evolution.ControlPanel;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Evolution.Web.Modules;
using Xunit;

namespace Valbeto.Evolution.Tests
{
    public class SettingsTests
    {
        const string Body = "ctl00$body$";

        /// <summary>
        /// Returns the first value the form would post for that control, or null when none. A
        /// checkbox yields "on" only when checked, and a select yields its selected or first
        /// option.
        /// </summary>
        static string Value(string html, string name)
        {
            return Site.FormValues(html, null, null).Where(v => v.Key == Body + name).Select(v => v.Value).FirstOrDefault();
        }

        static string Render(Control control)
        {
            // Renders the control tree to a string without any page request, so the output is
            // exactly what the controls write.
            var writer = new StringWriter();
            control.RenderControl(new HtmlTextWriter(writer));
            return writer.ToString();
        }

        [Fact]
        public void SiteSetupSavesTheFormAndKeepsTheNameAcrossSaves()
        {
            var site = Site.Admin();
            const string path = "ControlPanel/Settings/SettingsSetup.aspx";
            string html = site.Get(path);
            Assert.Contains("<option", html);
            Assert.NotNull(Value(html, "DateFormat"));

            html = site.PostBack(path, html, new Dictionary<string, string>
            {
                { Body + "SiteName", "A & B <c>" },
                { Body + "SiteDescription", "About us" },
                { Body + "Timezone", "Europe/Paris" },
                { Body + "DateFormat", "yyyy-MM-dd" },
                { Body + "TimeFormat", "HH:mm" },
                { Body + "CustomProxyHeader", "X-Test-Proxy" },
                { Body + "ReadForwardedHeader", "on" },
                { Body + "SaveButton", "Save" }
            });
            Assert.Contains("Your settings have been saved.", html);

            html = site.Get(path);
            Assert.Equal("A & B <c>", Value(html, "SiteName"));
            Assert.Equal("About us", Value(html, "SiteDescription"));
            Assert.Equal("Europe/Paris", Value(html, "Timezone"));
            Assert.Equal("yyyy-MM-dd", Value(html, "DateFormat"));
            Assert.Equal("HH:mm", Value(html, "TimeFormat"));
            Assert.Equal("X-Test-Proxy", Value(html, "CustomProxyHeader"));
            Assert.Equal("on", Value(html, "ReadForwardedHeader"));
            // Time zone options carry their UTC offset in the displayed text.
            Assert.Contains("value=\"Europe/Paris\">(GMT+01:00)", html);
            Assert.Contains("value=\"America/New_York\">(GMT-05:00)", html);

            // A save with no overrides re-posts the form's current values, so the name must
            // survive it. The REST info endpoint must report the same name.
            site.PostBack(path, html, new Dictionary<string, string> { { Body + "SaveButton", "Save" } });
            Assert.Equal("A & B <c>", Value(site.Get(path), "SiteName"));
            Assert.Equal("A & B <c>", (string)Newtonsoft.Json.Linq.JObject.Parse(site.Get("Rest/info.ashx"))["Info"]["SiteName"]);
        }

        /// <summary>
        /// Resolved once at type initialisation from SITE_ROOT.
        /// </summary>
        static readonly string SiteSettingsPath = Path.Combine(Environment.GetEnvironmentVariable("SITE_ROOT") ?? "", "App_Data", "SiteSettings.xml");

        // Sets elements of the stored site settings, which a save of the setup page has written.
        static void SetSiteSettings(params string[] namesAndValues)
        {
            // Element returns null for a missing element, so every name passed must already exist
            // in the file. A save of the setup page writes them.
            var document = System.Xml.Linq.XDocument.Load(SiteSettingsPath);
            for (int i = 0; i < namesAndValues.Length; i += 2)
                document.Root.Element(namesAndValues[i]).Value = namesAndValues[i + 1];
            document.Save(SiteSettingsPath);
        }

        [Fact]
        public void TermsDateIsTranslatedOnceAndItsOriginalKeptAcrossSaves()
        {
            var site = Site.Admin();
            const string path = "ControlPanel/Settings/SettingsSetup.aspx";
            var save = new Dictionary<string, string> { { Body + "SaveButton", "Save" } };
            // One save first, so the elements that SetSiteSettings writes are present.
            site.PostBack(path, site.Get(path), save);
            // An offset of 24 moves the shown terms date one day past the stored original, as the
            // next assertion expects.
            SetSiteSettings("DatabaseTimeOffset", "24", "TermsOfServiceUrl", "http://example.org/terms", "TermsOfServiceLastUpdatedDate", "2026-01-01T00:00:00", "TermsOfServiceLastUpdatedDateOriginal", "2026-01-01");
            try
            {
                // the button shows the translated original; a click on it and the saves after it
                // store that date, translated once
                string html = site.Get(path);
                Assert.Contains(">2026-01-02</a>", html);
                // A click on the date button with no other field changes.
                html = site.PostBack(path, html, new Dictionary<string, string>(), Body + "TermsOfServiceLastUpdatedDateButton");
                // Three saves in a row must each store the same date, so the offset is applied
                // only once and not again on every save.
                for (int i = 0; i < 3; i++)
                {
                    site.PostBack(path, html, save);
                    Assert.Contains("<TermsOfServiceLastUpdatedDate>2026-01-02T00:00:00<", File.ReadAllText(SiteSettingsPath));
                    html = site.Get(path);
                    Assert.DoesNotContain("last updated on the date below", html);
                }
            }
            finally
            {
                // Puts back the offset and clears the terms URL even if an assertion failed.
                SetSiteSettings("DatabaseTimeOffset", "0", "TermsOfServiceUrl", "");
                site.Get(path);
            }
        }

        [Fact]
        public void AdvancedConfigurationSavesAndRefusesANonNumericFeedLimit()
        {
            var site = Site.Admin();
            const string path = "ControlPanel/Settings/AdvancedConfiguration.aspx";
            string html = site.Get(path);
            // The page states the licence limit on RSS.
            Assert.Contains("Your licence does not include RSS.", html);

            html = site.PostBack(path, html, new Dictionary<string, string>
            {
                { Body + "SecureRss", "True" },
                { Body + "MaxNumOfRssFeeds", "25" },
                { Body + "GoogleAnalytics", "<script>ga()</script>" },
                { Body + "HttpHeaders", "X-One: 1" },
                { Body + "EnableRobotsMetaTags", "False" }
            }, Body + "SaveButton");
            Assert.Contains("Your settings have been saved.", html);

            html = site.Get(path);
            Assert.Equal("True", Value(html, "SecureRss"));
            Assert.Equal("25", Value(html, "MaxNumOfRssFeeds"));
            Assert.Equal("<script>ga()</script>", Value(html, "GoogleAnalytics"));
            Assert.Equal("X-One: 1", Value(html, "HttpHeaders"));
            Assert.Equal("False", Value(html, "EnableRobotsMetaTags"));

            // Both a word and a blank must be refused with the range message, and the stored 25
            // must stay.
            foreach (var limit in new[] { "many", " " })
            {
                string answer = site.PostBack(path, html, new Dictionary<string, string> { { Body + "MaxNumOfRssFeeds", limit } }, Body + "SaveButton");
                Assert.Contains("Enter a number from 0 to 1000.", answer);
                Assert.DoesNotContain("Your settings have been saved.", answer);
                Assert.Equal("25", Value(site.Get(path), "MaxNumOfRssFeeds"));
            }
        }

        [Fact]
        public void UserFilesSwitchIsSaved()
        {
            var site = Site.Admin();
            const string path = "ControlPanel/Settings/UserFiles.aspx";
            // False and then True, so the switch is both turned off and back on, and it ends in
            // the on state.
            foreach (var value in new[] { "False", "True" })
            {
                string html = site.PostBack(path, site.Get(path), new Dictionary<string, string> { { Body + "EnableUserFiles", value } }, Body + "SaveButton");
                Assert.Contains("Your settings have been saved.", html);
                Assert.Equal(value, Value(site.Get(path), "EnableUserFiles"));
            }
        }

        [Fact]
        public void ServiceModuleChoosesThePostNotificationThemeFromCoreConfig()
        {
            // The property object is fetched once and read after each Load, so Load must change
            // its value in place.
            var property = DynamicConfiguration.Components.DynamicConfiguration.Instance[ConfigIds.CoreConfigurationId].Property("PostNotificationTheme");
            // With configuration value 6Base at "0", loading the module must pick the plain theme;
            // at "1", the Deluxe one.
            Configuration.Settings.SaveConfigurationValue("6Base", "0", false);
            Assert.NotNull(Context.Current);
            new WebServiceModule().Load(Context.Current);
            Assert.Equal("Post_New.vm", property.Value);

            Configuration.Settings.SaveConfigurationValue("6Base", "1", false);
            new WebServiceModule().Load(Context.Current);
            Assert.Equal("Post_New-Deluxe.vm", property.Value);
        }

        [Fact]
        public void StatusMessageShowsSuccessErrorAndTheLicenceNotice()
        {
            // The message sits inside a placeholder in a page so that binding and rendering work
            // through a real control tree.
            var page = new BaseSettingsPage();
            var holder = new PlaceHolder();
            var message = new StatusMessage();
            holder.Controls.Add(message);
            page.Controls.Add(holder);

            page.BindStatusMessage(message, "success_saveSettings");
            message.MessageType = StatusMessageType.Success;
            // Rendering the holder yields only the bound resource text for a success message.
            Assert.Equal("Your settings have been saved.", Render(holder));

            message.MessageType = StatusMessageType.Error;
            // The error type adds the error prefix, and the licence flag appends the licence
            // notice.
            message.IsLicenseMessage = true;
            string text = Render(message);
            Assert.StartsWith("An error occurred: Your settings have been saved.", text);
            Assert.Contains("needs a Professional licence for localhost", text);

            // Binding an exception shows its message HTML-encoded after the error prefix.
            page.BindStatusMessage(message, new InvalidOperationException("disk <full>"));
            Assert.Equal("An error occurred: disk &lt;full&gt;", Render(holder));
        }

        [Fact]
        public void ControlsRenderAsTheirCodeSays()
        {
            // The label text comes from the resource and gets a colon appended; with empty Text,
            // only the colon remains.
            var label = new FormLabel { ResourceName = "save", ControlToLabel = "box" };
            Assert.Equal("<label for=\"box\">Save:</label>", Render(label));
            label.Text = "";
            Assert.Equal("<label for=\"box\">:</label>", Render(label));

            var yesNo = new YesNoRadioButtonList();
            yesNo.Items.Add(new ListItem("No", "False"));
            yesNo.Items.Add(new ListItem("Yes", "True"));
            // Value is null while no item is selected, and setting null clears the selection
            // again.
            Assert.Null(yesNo.Value);
            yesNo.Value = true;
            Assert.True(yesNo.Value);
            yesNo.Value = null;
            Assert.Null(yesNo.Value);

            // With en-US, the first format is M/d/yyyy, and the long form comes after the ISO
            // form. An unknown format can't be selected and reads back as null.
            var dates = new DateFormatDropDownList { Language = "en-US" };
            var values = dates.Items.Cast<ListItem>().Select(i => i.Value).ToList();
            Assert.Equal("M/d/yyyy", values[0]);
            Assert.Contains("dddd, MMMM d, yyyy", values);
            Assert.True(values.IndexOf("dddd, MMMM d, yyyy") > values.IndexOf("yyyy-MM-dd"));
            dates.SelectedFormat = "yyyy-MM-dd";
            Assert.Equal("yyyy-MM-dd", dates.SelectedFormat);
            dates.SelectedFormat = "no such format";
            Assert.Null(dates.SelectedFormat);
        }
    }
}
