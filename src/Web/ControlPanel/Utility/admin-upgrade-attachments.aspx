<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.Web.ControlPanel.Utility.UpgradeAttachments" Title="Upgrade attachments" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<p><asp:CheckBox ID="testOnly" runat="server" Text="Test only" /></p>
<p><asp:Button ID="update" runat="server" Text="Update" OnClick="UpgradeClick" /></p>
</asp:Content>
