<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Membership.ChangeDefaultUserAvatar" Title="Default avatar" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<cp:StatusMessage ID="Status" runat="server" Visible="false" />
<p><img id="defaultAvatarImage" runat="server" alt="" /></p>
<h2><cp:ResourceLabel runat="server" ResourceName="defaultAvatar_uploaded" /></h2>
<p><asp:FileUpload ID="defaultAvatarFileUpload" runat="server" /> <cp:ResourceButton ID="uploadDefaultAvatarButton" runat="server" ResourceName="global_upload" /> <cp:ResourceButton ID="deleteDefaultAvatar" runat="server" ResourceName="defaultAvatar_delete" /></p>
<h2><cp:ResourceLabel runat="server" ResourceName="defaultAvatar_selected" /></h2>
<cp:SelectableAvatarRadioButtonList ID="SelectableAvatars" runat="server" RepeatLayout="Flow" />
<p><cp:ResourceButton ID="UpdateSelectedAvatarButton" runat="server" ResourceName="defaultAvatar_useSelected" /> <cp:ResourceButton ID="RemoveSelectAvatarButton" runat="server" ResourceName="defaultAvatar_removeSelected" /></p>
<h2><cp:ResourceLabel runat="server" ResourceName="defaultAvatar_linked" /></h2>
<p><asp:TextBox ID="AvatarUrl" runat="server" /> <cp:ResourceButton ID="UpdateLinkedAvatarButton" runat="server" ResourceName="defaultAvatar_useLinked" /> <cp:ResourceButton ID="RemoveLinkAvatarButton" runat="server" ResourceName="defaultAvatar_removeLinked" /></p>
</asp:Content>
