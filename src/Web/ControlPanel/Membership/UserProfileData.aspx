<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Membership.UserProfileData" Title="Profile field group" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<cpb:StatusMessage ID="message" runat="server" Visible="false" />
<ve:ContentFragmentTokenStringControl ID="groupName" runat="server" />
<h3>Fields in the group</h3>
<glow:OrderedList ID="currentFields" runat="server" />
<h3>Other fields</h3>
<glow:OrderedList ID="availableFields" runat="server" />
<p><asp:Button ID="saveButton" runat="server" Text="Save" /></p>
</asp:Content>
