<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Title="Control panel" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<% if (Request.QueryString["controls"] == "exception") { %><p class="error"><%= Server.HtmlEncode(Request.QueryString["message"] ?? "") %></p><% } %>
<h2 id="settings">Settings</h2>
<ul>
<li><a href="../ControlPanel/Settings/SettingsSetup.aspx">Site setup</a></li>
<li><a href="../ControlPanel/Settings/AdvancedConfiguration.aspx">Advanced configuration</a></li>
<li><a href="../ControlPanel/Settings/UserFiles.aspx">User files</a></li>
<li><a href="../ControlPanel/Settings/FilesPage.aspx">Site files</a></li>
</ul>
<h2 id="membership">Membership</h2>
<ul>
<li><a href="../ControlPanel/Membership/Fields.aspx">Profile fields</a></li>
<li><a href="../ControlPanel/Membership/FieldGroups.aspx">Profile field groups</a></li>

<li><a href="../ControlPanel/Membership/AvatarSettings.aspx">Avatars</a></li>
<li><a href="../ControlPanel/Membership/ChangeDefaultUserAvatar.aspx">Default avatar</a></li>
<li><a href="../ControlPanel/Membership/UserSynchronizationOptions.aspx">Synchronization cookie</a></li>
<li><a href="../ControlPanel/Membership/FriendshipSettings.aspx">Friendship</a></li>
<li><a href="../ControlPanel/Membership/ActivityStorySettings.aspx">Activity stories</a></li>
</ul>
<h2 id="mail">Mail</h2>
<ul>
<% foreach (var account in Valbeto.Evolution.Email.Mail.GetMailAccounts()) { %><li><a href="../ControlPanel/Settings/MGAccountsForm.aspx?AccountID=<%= account.AccountID %>"><%= Server.HtmlEncode(account.UserName + " on " + account.Server) %></a></li>
<% } %><li><a href="../ControlPanel/Settings/MGAccountsForm.aspx">Add a mail account</a></li>
</ul>
<h2 id="tools">Tools</h2>
<ul>
<li><a href="../ControlPanel/Settings/pluginresourceimport.aspx">Resource import</a></li>
<li><a href="../ControlPanel/Utility/admin-upgrade-attachments.aspx">Upgrade attachments</a></li>
<li><a href="../ControlPanel/Utility/admin-upgrade-theme-files-to-6x.aspx">Upgrade theme files</a></li>
</ul>
</asp:Content>
