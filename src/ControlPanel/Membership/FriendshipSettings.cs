/*
 * A control panel page for two friendship settings: whether users must add a message to a friend
 * request, and the default request message. DataBind shows the stored values. SaveSettings writes
 * the list's choice and the editor's HTML back to the site settings.
 */
using System;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Evolution.Controls;
using ResourceLinkButton = Valbeto.Evolution.ControlPanel.Controls.ResourceLinkButton;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class FriendshipSettings : BaseMembershipPage
    {
	    #region aspx controls
        protected FriendshipRequireRequestMessageDropDownList reqRequestMessageList;
        protected Editor txtDefaultFriendRequestMessage;
        protected ResourceLinkButton btnSave;
	    #endregion

        protected override void OnInit(EventArgs e)
        {
            btnSave.Click += this.btnSave_Click;
            BreadCrumbs = new string[][]
                              {
                                  new string[] {ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome},
                                  new string[] {ResourceManager.GetString("userControlPanelHome_Users"), SiteUrls.Instance().ControlPanelMembership},
                                  new string[] {ResourceManager.GetString("userControlPanelHome_Friendships"), BreadCrumbs.RemoveLast()}
                              };
        }

        override public void DataBind()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            // The list values are the enum numbers as strings.
            reqRequestMessageList.SelectedValue = ((int)settings.RequireUserToIncludeMessageOnFriendRequest).ToString();

            txtDefaultFriendRequestMessage.Html = settings.DefaultFriendRequestMessage;
        }

        protected virtual void SaveSettings()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            // The selected value is the enum's number as text, so "1" becomes the member with
            // value 1. A non-numeric value throws.
            settings.RequireUserToIncludeMessageOnFriendRequest = (Valbeto.Evolution.Configuration.RequireRequestMessageTypes)int.Parse(reqRequestMessageList.SelectedValue);

            // The editor's HTML is stored as given.
            settings.DefaultFriendRequestMessage = txtDefaultFriendRequestMessage.Html;

            // Assigning back stores both changes together.
            Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;
        }
    }
}
