/*
 * A control panel page for choosing the site-wide activity story preference, which is stored as a
 * single configuration value under a fixed key. Init wires the save button and the breadcrumb
 * trail. DataBind defers reading the stored value until the selector's own Load. SaveSettings
 * writes the selector's current choice back.
 */
using System;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class ActivityStorySettings : BaseMembershipPage
    {
	    #region aspx controls
        protected ResourceLinkButton btnSave;
        protected Valbeto.Evolution.Web.ControlPanel.Utility.ActivityStorySitePreferenceSelector PreferenceSelector;
	    #endregion

        protected override void OnInit(EventArgs e)
        {
            btnSave.Click += this.btnSave_Click;
            // Each crumb is a pair of text and URL. The last crumb takes its URL from what
            // RemoveLast returns from the existing trail.
            BreadCrumbs = new string[][]
                              {
                                  new string[] {ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome},
                                  new string[] {ResourceManager.GetString("userControlPanelHome_Users"), SiteUrls.Instance().ControlPanelMembership},
                                  new string[] {ResourceManager.GetString("userControlPanelHome_UserAccounts"), BreadCrumbs.RemoveLast()}
                              };
        }

        /// <summary>
        /// Selects the stored site style once the selector has filled its list on its own load.
        /// </summary>
        override public void DataBind()
        {
            PreferenceSelector.Load += delegate { PreferenceSelector.Preference = Valbeto.Evolution.Configuration.Settings.TryGetConfigurationValue(SitePreferenceKey); };
        }

        /// <summary>
        /// Stores the chosen site style in the configuration.
        /// </summary>
        protected virtual void SaveSettings()
        {
            Valbeto.Evolution.Configuration.Settings.SaveConfigurationValue(SitePreferenceKey, PreferenceSelector.Preference, false);
        }

        /// <summary>
        /// The same key is read in DataBind and written in SaveSettings.
        /// </summary>
        const string SitePreferenceKey = "activityStorySitePreference";
    }
}
