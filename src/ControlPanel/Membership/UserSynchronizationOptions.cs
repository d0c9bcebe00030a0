/*
 * A control panel page for the synchronization cookie: whether it is enabled, and its name and
 * domain. DataBind shows the stored values and disables the name and domain boxes while the cookie
 * is off. SaveSettings writes the choices back, trimming both texts.
 */
using System;

using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;


namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class UserSynchronizationOptions : BaseMembershipPage
    {
	    #region aspx controls
        protected StatusMessage formStatus;
        protected ResourceButton btnSave;
        protected YesNoRadioButtonList EnableSynchronizationCookie;
        protected System.Web.UI.WebControls.TextBox SynchronizationCookieName;
        protected System.Web.UI.WebControls.TextBox SynchronizationCookieDomain;
	    #endregion
        protected override void OnInit(EventArgs e)
        {
            btnSave.Click += this.btnSave_Click;
            BreadCrumbs = new string[][]
                              {
                                  new string[] {ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome},
                                  new string[] {ResourceManager.GetString("userControlPanelHome_Users"), SiteUrls.Instance().ControlPanelMembership},
                                  new string[] {ResourceManager.GetString("UserSynchronizationOptions_AdvancedUserOptions"), BreadCrumbs.RemoveLast()}
                              };
        }

        public override void DataBind()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;

            EnableSynchronizationCookie.Value = settings.SynchronizationCookieEnabled;
            SynchronizationCookieName.Text = settings.SynchronizationCookieName;
            SynchronizationCookieDomain.Text = settings.SynchronizationCookieDomain;

            // Only the stored false disables the boxes. With the setting on, they keep their
            // current enabled state.
            if (settings.SynchronizationCookieEnabled == false)
            {
                SynchronizationCookieName.Enabled = false;
                SynchronizationCookieDomain.Enabled = false;
            }
        }

        protected virtual void SaveSettings()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;

            // A null from the yes/no list counts as disabled.
            settings.SynchronizationCookieEnabled = EnableSynchronizationCookie.Value ?? false;
            // Surrounding spaces are trimmed, so " sync " becomes "sync".
            settings.SynchronizationCookieName = SynchronizationCookieName.Text.Trim();
            settings.SynchronizationCookieDomain = SynchronizationCookieDomain.Text.Trim();

            // Assigning back stores all three values together.
            Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;
        }

    }
}
