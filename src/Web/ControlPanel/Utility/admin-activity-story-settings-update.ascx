<%@ Control Language="C#" Inherits="Valbeto.Evolution.Web.ControlPanel.Utility.ActivityStorySitePreferenceSelector" %>
<p><cp:FormLabel runat="server" ResourceName="activityStory_sitePreference" /> <asp:DropDownList ID="PreferenceSelector" runat="server" /></p>
