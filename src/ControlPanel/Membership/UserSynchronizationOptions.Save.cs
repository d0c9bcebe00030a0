using System;
using Valbeto.Evolution.ControlPanel.Controls;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class UserSynchronizationOptions
    {
        /// <summary>
        /// Saves, reports the outcome in formStatus and disables the boxes while the cookie is off.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveSettings();
                SynchronizationCookieName.Enabled = SynchronizationCookieDomain.Enabled = EnableSynchronizationCookie.Value ?? false;
                BindStatusMessage(formStatus, "success_saveSettings", StatusMessageType.Success);
            }
            catch (Exception exception)
            {
                BindStatusMessage(formStatus, exception);
            }
        }
    }
}
