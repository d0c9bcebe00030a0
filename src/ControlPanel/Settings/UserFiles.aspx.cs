/*
 * A control panel page with one setting, whether user files are enabled. The first request shows
 * the stored value, and saving writes it back and reports success or the error.
 */
using System;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;

namespace Valbeto.Evolution.ControlPanel.Settings
{
    public class UserFiles : BaseSettingsPage
    {
	    #region aspx controls
        protected StatusMessage Status;
        protected YesNoRadioButtonList EnableUserFiles;
        protected ResourceLinkButton SaveButton;
	    #endregion

        override protected void OnInit(EventArgs e)
        {
            SaveButton.Click += new EventHandler(SaveButton_Click);
            BreadCrumbs = new string[][]
                              {
                                  new string[] { ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome },
                                  new string[] { ResourceManager.GetString("usergroup_settings"), SiteUrls.Instance().ControlPanelAppFeatures },
                                  new string[] { ResourceManager.GetString("software_userfiles"), BreadCrumbs.RemoveLast() }
                              };

            // Done only on the first request, so a postback keeps what the user chose.
            if (!IsPostBack)
            {
                EnableUserFiles.Value = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.UserFilesEnabled;
            }
        }

        void SaveButton_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
                // A null yes/no value counts as disabled.
                settings.UserFilesEnabled = EnableUserFiles.Value ?? false;

                try
                {
                    // The store is inside the try, so a failure is reported in the status message.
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
    }
}
