<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.Web.ControlPanel.Utility.UpgradeThemeFilesTo6" Title="Upgrade theme files" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<p>Upgrades the themes' files and stored entries to version 6.</p>
<p><asp:Button ID="update" runat="server" Text="Update" OnClick="update_Click" /></p>
</asp:Content>
