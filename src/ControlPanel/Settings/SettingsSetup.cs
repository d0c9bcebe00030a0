/*
 * A control panel page for general site settings: name, description, terms of service and privacy
 * URLs, the terms' last-updated date, default language, time zone, date and time formats, and
 * forwarded-header handling. Binding fills the language and time zone lists once and selects the
 * stored values. Saving encodes the texts and works out the terms date from whether the custom
 * date panel is shown. It then stores the settings and two configuration values, reporting success
 * or the error. A view-state flag records whether the terms date panel is shown.
 */
using System;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;

namespace Valbeto.Evolution.ControlPanel.Settings
{
    public class SettingsSetup : BaseSettingsPage
    {
	    #region aspx controls
        protected TextBox SiteName;
        protected TextBox SiteDescription;
        protected Label SiteUrl;
        protected TextBox TermsOfServiceUrl;
        protected PlaceHolder TermsOfServiceLastUpdatedDate;
        protected LinkButton TermsOfServiceLastUpdatedDateButton;
        protected TextBox PrivacyPolicyUrl;
        protected DropDownList DefaultLanguage;
        protected DropDownList Timezone;
        protected DateFormatDropDownList DateFormat;
        protected TimeFormatDropDownList TimeFormat;
        protected CheckBox ReadForwardedHeader;
        protected TextBox CustomProxyHeader;
        protected StatusMessage Status;
        protected ResourceButton SaveButton;
	    #endregion

        /// <summary>
        /// Not set by this page.
        /// </summary>
        protected bool IsEmptyPostBack;

        override protected void OnInit(EventArgs e)
        {
            SaveButton.Click += new EventHandler(SaveButton_Click);
            TermsOfServiceLastUpdatedDateButton.Click += new EventHandler(TermsOfServiceLastUpdatedDateButton_Click);
            DataBinding += delegate { Bind(); };

            BreadCrumbs = new string[][]
                              {
                                  new string[] {ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome},
                                  new string[] {ResourceManager.GetString("usergroup_settings"), SiteUrls.Instance().ControlPanelAppFeatures},
                                  new string[] {ResourceManager.GetString("software_general_site"), BreadCrumbs.RemoveLast()}
                              };

            // Unset means hidden.
            this.TermsOfServiceLastUpdatedDate.Visible = (ViewState["ShowTOSLastUpdatedDate"] as bool?) ?? false;
        }

        void TermsOfServiceLastUpdatedDateButton_Click(object sender, EventArgs e)
        {
            // The assignment evaluates to the boxed true, so the flag and the panel change
            // together.
            this.TermsOfServiceLastUpdatedDate.Visible = (bool)(ViewState["ShowTOSLastUpdatedDate"] = true);
        }

        protected void Bind()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;

            // Name and description are stored encoded and shown decoded, so a save keeps them.
            SiteName.Text = Server.HtmlDecode(settings.SiteName);
            SiteDescription.Text = Server.HtmlDecode(settings.Description);
            // Shown in a label, so the URL is not edited on this page.
            SiteUrl.Text = settings.SiteUrl;

            TimeZoneSetup.DatabaseTimeOffSet = settings.DatabaseTimeOffset;

            // The stored original is text. It is parsed and then passed through TimeZoneSetup
            // after the offset above has been set, so the order of these two lines matters.
            DateTime originalTOSLastUpdatedDate = TimeZoneSetup.GetTranslatedSafeTime(DateTime.Parse(settings.TermsOfServiceLastUpdatedDateOriginal));
            // The panel is shown only when a terms URL exists and the current date differs from
            // the translated original.
            ViewState["ShowTOSLastUpdatedDate"] = ((settings.TermsOfServiceUrl != null && settings.TermsOfServiceUrl.Length > 0) && settings.TermsOfServiceLastUpdatedDate != originalTOSLastUpdatedDate);
            TermsOfServiceLastUpdatedDate.Visible = (bool)ViewState["ShowTOSLastUpdatedDate"];

            TermsOfServiceUrl.Text = settings.TermsOfServiceUrl;
            TermsOfServiceLastUpdatedDateButton.Text = string.Format(ResourceManager.GetString("ControlPanel_TermsOfServiceLastUpdatedDate_ChangeButton"), originalTOSLastUpdatedDate.ToString(TimeZoneSetup.FormatDateTime, System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat));
            // Stored in the round-trip "o" format so SaveSettings can parse it back exactly.
            TermsOfServiceLastUpdatedDateButton.CommandArgument = originalTOSLastUpdatedDate.ToString("o");

            PrivacyPolicyUrl.Text = settings.PrivacyPolicyUrl;

            // The lists are filled only when empty, so rebinding adds no duplicates. The first
            // language item has an empty value, which stands for the site default.
            if (DefaultLanguage.Items.Count == 0)
            {
                DefaultLanguage.Items.Add(new ListItem(ResourceManager.GetString("defaultLanguage_site"), string.Empty));
                foreach (var language in ResourceManager.Languages.Values)
                {
                    DefaultLanguage.Items.Add(new ListItem(language.DisplayName, language.CultureName));
                }
            }
            if (Timezone.Items.Count == 0)
            {
                TimeZoneInfo[] myTimeZones = new TimeZoneInfo[TimeZoneInfo.GetSystemTimeZones().Count];
                TimeZoneInfo.GetSystemTimeZones().CopyTo(myTimeZones, 0);
                // Sorted by base offset in minutes, so -300 comes before 0, which comes before
                // 330.
                Array.Sort<TimeZoneInfo>(myTimeZones, delegate(TimeZoneInfo x, TimeZoneInfo y) { return x.BaseUtcOffset.TotalMinutes.CompareTo(y.BaseUtcOffset.TotalMinutes); });
                for (int i = 0; i < TimeZoneInfo.GetSystemTimeZones().Count; i++)
                {
                    string name = "";
                    // A zero offset shows "(GMT) ". Otherwise the sign is added by hand, because
                    // Duration drops it, and the size is shown as a time of day in the culture's
                    // short format. With an HH:mm culture, -5 h gives "(GMT-05:00) ".
                    if (myTimeZones[i].BaseUtcOffset.TotalMinutes == 0)
                        name = String.Format("(GMT) ");
                    else
                        name = String.Format("(GMT{0}{1}) ", myTimeZones[i].BaseUtcOffset.TotalMinutes < 0 ? "-" : "+", DateTime.Today.Add(myTimeZones[i].BaseUtcOffset.Duration()).ToShortTimeString());
                    name += myTimeZones[i].DisplayName;
                    Timezone.Items.Add(new ListItem(name, myTimeZones[i].Id));
                }
            }

            Utility.SetSelectedValue(DefaultLanguage, settings.DefaultCulture);

            // FindByValue gives null for an unknown id, and IndexOf(null) then gives -1.
            Timezone.SelectedIndex = Timezone.Items.IndexOf(Timezone.Items.FindByValue(settings.DefaultTimezoneId));
            // When the stored id is missing, fall back to the server's local zone, if it is listed.
            if (Timezone.SelectedIndex == -1)
                Utility.SetSelectedValue(Timezone, TimeZoneInfo.Local.Id);

            DateFormat.SelectedFormat = settings.DefaultShortDateFormat;
            TimeFormat.SelectedFormat = settings.DefaultTimeFormat;

            ReadForwardedHeader.Checked = Utility.IsForwardHttpReferer();
            // Read from configuration rather than from the site settings; it is saved the same way
            // below.
            CustomProxyHeader.Text = Valbeto.Evolution.Configuration.Settings.TryGetConfigurationValue("forwardHttpRefererHeaderName");
        }

        void SaveButton_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
                SaveSettings(settings);

                try
                {
                    Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;
                    // Stored after the settings, so a failure to store the settings skips both
                    // values. The check box is stored as "True" or "False".
                    Valbeto.Evolution.Configuration.Settings.SaveConfigurationValue("forwardHttpRefererHeaderName", CustomProxyHeader.Text.Trim(), false);
                    Valbeto.Evolution.Configuration.Settings.SaveConfigurationValue("forwardHttpReferer", ReadForwardedHeader.Checked.ToString(), false);
                    Status.MessageType = StatusMessageType.Success;
                    BindStatusMessage(Status, "success_saveSettings");
                }
                catch (Exception exception)
                {
                    BindStatusMessage(Status, exception);
                }
            }
        }

        protected virtual void SaveSettings(SiteSettings settings)
        {
            // Encoded on save and decoded on bind, so "A & B" is stored as "A &amp; B".
            settings.SiteName = Server.HtmlEncode(SiteName.Text.Trim());
            settings.Description = Server.HtmlEncode(SiteDescription.Text.Trim());
            settings.TermsOfServiceUrl = TermsOfServiceUrl.Text.Trim();
            // When the panel is visible, the new date is the button's, which is already translated;
            // otherwise it is recomputed from the stored original.
            settings.TermsOfServiceLastUpdatedDate = (bool)ViewState["ShowTOSLastUpdatedDate"] == true ? DateTime.Parse(TermsOfServiceLastUpdatedDateButton.CommandArgument) : TimeZoneSetup.GetTranslatedSafeTime(DateTime.Parse(settings.TermsOfServiceLastUpdatedDateOriginal));
            // The original is kept while a custom date is shown; otherwise it is reset to the date
            // just computed, less the offset that translated it.
            settings.TermsOfServiceLastUpdatedDateOriginal = (bool)ViewState["ShowTOSLastUpdatedDate"] == true ? settings.TermsOfServiceLastUpdatedDateOriginal : settings.TermsOfServiceLastUpdatedDate.AddHours(-TimeZoneSetup.DatabaseTimeOffSet).ToString();

            settings.PrivacyPolicyUrl = PrivacyPolicyUrl.Text.Trim();
            // The empty first item stores an empty culture.
            settings.DefaultCulture = DefaultLanguage.SelectedValue == String.Empty ? String.Empty : DefaultLanguage.SelectedValue;
            settings.DefaultShortDateFormat = DateFormat.SelectedFormat;
            settings.DefaultTimeFormat = TimeFormat.SelectedFormat;

            // Choosing the server's own zone marks the setting as server time; any other choice
            // marks it as custom.
            settings.TimeZoneType = Timezone.SelectedValue != TimeZoneInfo.Local.Id ? TimeZoneSource.CustomTimeZone : TimeZoneSource.ServerTimeZone;

            // With no selection, the server's local zone id is kept.
            settings.DefaultTimezoneId = TimeZoneInfo.Local.Id;

            if (Timezone.SelectedIndex > -1)
                settings.DefaultTimezoneId = Timezone.SelectedValue;
        }
    }
}
