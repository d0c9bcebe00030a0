/*
 * A control panel page for advanced site settings: the secure and search RSS flags, the RSS cache
 * limit, header and body snippets, global HTTP headers and robots meta tags. Binding fills the
 * form from the site settings and shows a licensing note when the RSS feature is not licensed.
 * Saving checks validity, copies the form onto the settings, and reports either success or the
 * thrown error in the status message.
 */
using System;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Evolution.Controls;
using ResourceControl = Valbeto.Evolution.ControlPanel.Controls.ResourceControl;
using ResourceLinkButton = Valbeto.Evolution.ControlPanel.Controls.ResourceLinkButton;

namespace Valbeto.Evolution.ControlPanel.Settings
{
    public class AdvancedConfiguration : BaseSettingsPage
    {
	    #region aspx controls
        protected YesNoRadioButtonList SecureRss;
        protected YesNoRadioButtonList RssSearch;
        protected ResourceControl RssNotAllowedLicensing;
        protected PlaceHolder RssNotAllowedLicensingHolder;
        protected TextBox MaxNumOfRssFeeds;
        protected RangeValidator MaxRssFeedsPerUserRangeValidator;
        protected TextBox HttpHeaders;
        protected CodeStringControl GenericHeader;
        protected CodeStringControl GenericHeaderTop;
        protected CodeStringControl GoogleAnalytics;
        protected CodeStringControl AfterBodyTag;
        protected YesNoRadioButtonList EnableRobotsMetaTags;
        protected StatusMessage Status;
        protected ResourceLinkButton SaveButton;
	    #endregion
        #region meths
        override protected void OnInit(EventArgs e)
        {
            SaveButton.Click += new EventHandler(SaveButton_Click);
            // Bind runs whenever the page is data-bound.
            DataBinding += delegate { Bind(); };

            BreadCrumbs = new string[][]
                              {
                                  new string[] {ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome},
                                  new string[] {ResourceManager.GetString("usergroup_settings"), SiteUrls.Instance().ControlPanelAppFeatures},
                                  new string[]
                                      {
                                          ResourceManager.GetString("ControlPanel_Navigation_Settings_Advanced"),
                                          BreadCrumbs.RemoveLast()
                                      }
                              };
        }

        protected void Bind()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;

            SecureRss.Value = settings.SecureRssEnabled;
            RssSearch.Value = settings.SearchRssEnabled;

            // Any license result other than OK shows the note.
            RssNotAllowedLicensingHolder.Visible = LicenseAccess.CheckFeatureAccess(LicenseFeatures.RSS) != LicenseCheckResult.OK;

            MaxNumOfRssFeeds.Text = settings.MaxNumberOfRssCachedFeeds.ToString();

            GoogleAnalytics.Text = settings.GoogleAnalyticsCode;
            AfterBodyTag.Text = settings.AfterBodyTag;
            GenericHeaderTop.Text = settings.GenericHeaderTopTag;
            GenericHeader.Text = settings.GenericHeaderTag;

            HttpHeaders.Text = settings.GlobalHttpHeaders;

            EnableRobotsMetaTags.Value = settings.EnableRobotsMetaTags;
        }

        void SaveButton_Click(object sender, EventArgs e)
        {
            // The range validator lets empty or blank text through; it is refused the same way.
            MaxRssFeedsPerUserRangeValidator.IsValid &= MaxNumOfRssFeeds.Text.Trim().Length > 0;
            if (Page.IsValid)
            {
                SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
                // The settings are changed in memory first; they are stored only by the assignment
                // below.
                SaveSettings(settings);

                try
                {
                    // Errors from storing the settings are caught here and shown in the status;
                    // errors from filling them above are not caught.
                    Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;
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
            // A null yes/no value counts as false.
            settings.SecureRssEnabled = SecureRss.Value ?? false;

            settings.SearchRssEnabled = RssSearch.Value ?? false;

            // int.Parse throws on empty or non-numeric text, which the save refuses first.
            settings.MaxNumberOfRssCachedFeeds = int.Parse(MaxNumOfRssFeeds.Text);
            settings.EnableRobotsMetaTags = EnableRobotsMetaTags.Value ?? false;

            // The snippets are trimmed before storing, while the HTTP headers below are kept
            // exactly as typed.
            settings.GoogleAnalyticsCode = GoogleAnalytics.Text.Trim();
            settings.AfterBodyTag = AfterBodyTag.Text.Trim();
            settings.GenericHeaderTag = GenericHeader.Text.Trim();
            settings.GenericHeaderTopTag = GenericHeaderTop.Text.Trim();

            settings.GlobalHttpHeaders = HttpHeaders.Text;
        }
        #endregion
    }
}
