<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Membership.UserSynchronizationOptions" Title="Synchronization cookie" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<cp:StatusMessage ID="formStatus" runat="server" Visible="false" />
<p><cp:FormLabel runat="server" ResourceName="userSync_enable" /></p>
<cp:YesNoRadioButtonList ID="EnableSynchronizationCookie" runat="server" RepeatLayout="Flow"><asp:ListItem Value="False" Text="No" /><asp:ListItem Value="True" Text="Yes" /></cp:YesNoRadioButtonList>
<p><cp:FormLabel runat="server" ResourceName="userSync_name" ControlToLabel="ctl00_body_SynchronizationCookieName" /> <asp:TextBox ID="SynchronizationCookieName" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="userSync_domain" ControlToLabel="ctl00_body_SynchronizationCookieDomain" /> <asp:TextBox ID="SynchronizationCookieDomain" runat="server" /></p>
<p><cp:ResourceButton ID="btnSave" runat="server" ResourceName="save" /></p>
</asp:Content>
