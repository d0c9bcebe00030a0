/*
 * Handles the save click by calling SaveSettings, with no further work.
 */
using System;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class FriendshipSettings
    {
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveSettings();
        }
    }
}
