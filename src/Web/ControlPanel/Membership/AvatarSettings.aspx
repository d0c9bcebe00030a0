<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Membership.AvatarSettings" Title="Avatars" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="Valbeto.Evolution.Components" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<p><cp:FormLabel runat="server" ResourceName="avatarSettings_defaultAvatar" /> <img id="defaultAvatarImage" runat="server" alt="" /></p>
<p><cp:FormLabel runat="server" ResourceName="avatarSettings_enableRemoteAvatars" /></p>
<cp:YesNoRadioButtonList ID="optEnableRemoteAvatars" runat="server" RepeatLayout="Flow"><asp:ListItem Value="False" Text="No" /><asp:ListItem Value="True" Text="Yes" /></cp:YesNoRadioButtonList>
<p><cp:FormLabel runat="server" ResourceName="avatarSettings_enableUploadedAvatars" /></p>
<cp:YesNoRadioButtonList ID="optEnableUploadedAvatars" runat="server" RepeatLayout="Flow"><asp:ListItem Value="False" Text="No" /><asp:ListItem Value="True" Text="Yes" /></cp:YesNoRadioButtonList>
<p><cp:FormLabel runat="server" ResourceName="avatarSettings_enableSelectableAvatars" /></p>
<cp:YesNoRadioButtonList ID="optEnableSelectableAvatars" runat="server" RepeatLayout="Flow"><asp:ListItem Value="False" Text="No" /><asp:ListItem Value="True" Text="Yes" /></cp:YesNoRadioButtonList>
<p><cp:FormLabel runat="server" ResourceName="avatarSettings_avatarSize" /> <asp:TextBox ID="txtAvatarWidth" runat="server" /> x <asp:TextBox ID="txtAvatarHeight" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="avatarSettings_coverPhotoSize" /> <asp:TextBox ID="CoverPhotoWidth" runat="server" /> x <asp:TextBox ID="CoverPhotoHeight" runat="server" /></p>
<p><asp:Repeater ID="selectableAvatars" runat="server"><HeaderTemplate><cp:ResourceLabel runat="server" ResourceName="avatarSettings_thumbnailSizes" /></HeaderTemplate><ItemTemplate> <%# Container.DataItem %>: <%# ThumbnailUtility.GetAvatarThumbnailSize((AvatarThumbnailSizeOpts)Container.DataItem) %> px</ItemTemplate></asp:Repeater></p>
<p><cp:ResourceLinkButton ID="btnSave" runat="server" ResourceName="save" /></p>
<h2><cp:ResourceLabel runat="server" ResourceName="avatarSettings_selectableAvatars" /></h2>
<p><% foreach (string avatar in ThumbnailUtility.GetSelectableAvatars()) { %><img src="<%= ResolveUrl(avatar) %>" alt="" /><input type="hidden" name="selectableAvatarFile_<%= Path.GetFileNameWithoutExtension(avatar).Substring(17) %>" /> <% } %></p>
<p><asp:FileUpload ID="selectablAvatarFileUpload" runat="server" /> <cp:ResourceButton ID="uploadButton" runat="server" ResourceName="global_upload" /></p>
</asp:Content>
