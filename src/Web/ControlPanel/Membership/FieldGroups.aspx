<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Membership.FieldGroups" Title="Profile field groups" %>
<%@ Import Namespace="Valbeto.Evolution.Components" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<asp:DropDownList ID="AdminGroupList" runat="server" Visible="false" />
<ul>
<asp:Repeater ID="FieldGroupList" runat="server"><ItemTemplate>
<li><a href="<%# SiteUrls.Instance().SettingsUserProfileGroups(((UserProfileFieldGroup)Container.DataItem).ID.ToString()) %>"><%# Server.HtmlEncode(ProcessTokens(((UserProfileFieldGroup)Container.DataItem).Name)) %></a></li>
</ItemTemplate></asp:Repeater>
</ul>
</asp:Content>
