<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Membership.FriendshipSettings" Title="Friendship" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<p><cp:FormLabel runat="server" ResourceName="friendship_requireMessage" ControlToLabel="ctl00_body_reqRequestMessageList" /> <ve:FriendshipRequireRequestMessageDropDownList ID="reqRequestMessageList" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="friendship_defaultMessage" ControlToLabel="ctl00_body_txtDefaultFriendRequestMessage" /> <ve:Editor ID="txtDefaultFriendRequestMessage" runat="server" /></p>
<p><cp:ResourceLinkButton ID="btnSave" runat="server" ResourceName="save" /></p>
</asp:Content>
