<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Settings.UserFiles" Title="User files" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<cp:StatusMessage ID="Status" runat="server" Visible="false" />
<p><cp:FormLabel runat="server" ResourceName="userFiles_enable" /></p>
<cp:YesNoRadioButtonList ID="EnableUserFiles" runat="server" RepeatLayout="Flow"><asp:ListItem Value="False" Text="No" /><asp:ListItem Value="True" Text="Yes" /></cp:YesNoRadioButtonList>
<p><cp:ResourceLinkButton ID="SaveButton" runat="server" ResourceName="save" /></p>
</asp:Content>
