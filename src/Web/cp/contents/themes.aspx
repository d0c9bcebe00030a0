<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Title="Themes" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<ul>
<% foreach (var theme in Valbeto.Evolution.Components.DataStore.Load<System.Collections.Generic.List<Valbeto.Evolution.Themes.Theme>>("Themes")) { %><li><%= Server.HtmlEncode(theme.Name) %>, version <%= theme.Version %><ul>
<% foreach (var file in theme.Files) { %><li><%= Server.HtmlEncode(file.Name) %>, version <%= file.Version %></li>
<% } %></ul></li>
<% } %></ul>
</asp:Content>
