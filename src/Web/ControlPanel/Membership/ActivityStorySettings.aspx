<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Membership.ActivityStorySettings" Title="Activity stories" %>
<%@ Register TagPrefix="uc" TagName="DefaultPreferences" Src="~/ControlPanel/Settings/admin-activity-story-default-settings.ascx" %>
<%@ Register TagPrefix="uc" TagName="PreferenceSelector" Src="~/ControlPanel/Utility/admin-activity-story-settings-update.ascx" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<uc:DefaultPreferences ID="DefaultPreferences" runat="server" />
<uc:PreferenceSelector ID="PreferenceSelector" runat="server" />
<p><cp:ResourceLinkButton ID="btnSave" runat="server" ResourceName="save" /></p>
</asp:Content>
