<%@ Control Language="C#" Inherits="Valbeto.Evolution.Web.ControlPanel.Settings.ManageActivityStoryDefaultPreferences" %>
<h2><cp:ResourceLabel runat="server" ResourceName="activityStory_styles" /></h2>
<asp:Repeater ID="PreferencesRepeater" runat="server"><HeaderTemplate><ul></HeaderTemplate><ItemTemplate><li><%# HttpUtility.HtmlEncode((string)Container.DataItem) %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate></asp:Repeater>
