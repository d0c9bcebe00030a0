<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Settings.SettingsCommandPage" Title="Settings" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<asp:Literal ID="CommandMessage" runat="server" />
<p><asp:Button ID="OK_Button" runat="server" Text="OK" OnClick="OK_Button_Click" /> <input type="button" ID="Cancel_Button" runat="server" value="Cancel" /></p>
</asp:Content>
