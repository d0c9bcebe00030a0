<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Title="Control panel" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<% if (Request.QueryString["controls"] == "exception") { %><p class="error"><%= Server.HtmlEncode(Request.QueryString["message"] ?? "") %></p><% } %>
<h2 id="settings">Settings</h2>
<ul>
<li><a href="../ControlPanel/Settings/SettingsSetup.aspx">Site setup</a></li>
<li><a href="../ControlPanel/Settings/AdvancedConfiguration.aspx">Advanced configuration</a></li>
<li><a href="../ControlPanel/Settings/UserFiles.aspx">User files</a></li>
</ul>
<h2 id="membership">Membership</h2>
<ul>
</ul>
<h2 id="mail">Mail</h2>
<ul>
</ul>
<h2 id="tools">Tools</h2>
<ul>
</ul>
</asp:Content>
