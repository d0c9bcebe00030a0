<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Settings.MGAccountsForm" Title="Mail account" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<cp:StatusMessage ID="Status" runat="server" Visible="false" />
<p><cp:FormLabel ID="tt" runat="server" ResourceName="mailBoxForm_type" ControlToLabel="ctl00_body_AccountTypeList" /> <asp:DropDownList ID="AccountTypeList" runat="server" OnInit="AccountTypeList_Init" /></p>
<p><cp:FormLabel runat="server" ResourceName="mailBoxForm_server" ControlToLabel="ctl00_body_AccountUrl" /> <asp:TextBox ID="AccountUrl" runat="server" />
<asp:RequiredFieldValidator ID="AccountUrlValidator" runat="server" ControlToValidate="AccountUrl" EnableClientScript="false" Text="Enter the server." /></p>
<p><cp:FormLabel runat="server" ResourceName="mailBoxForm_userName" ControlToLabel="ctl00_body_AccountUserName" /> <asp:TextBox ID="AccountUserName" runat="server" />
<asp:RequiredFieldValidator ID="AccountUserNameValidator" runat="server" ControlToValidate="AccountUserName" EnableClientScript="false" Text="Enter the user name." /></p>
<p><cp:FormLabel runat="server" ResourceName="mailBoxForm_password" ControlToLabel="ctl00_body_AccountPassword" /> <asp:TextBox ID="AccountPassword" runat="server" TextMode="Password" /></p>
<p><asp:CheckBox ID="AccountEnabled" runat="server" /> <cp:ResourceLabel runat="server" ResourceName="mailBoxForm_enabled" /></p>
<p><asp:CheckBox ID="UseApopAuthentication" runat="server" /> <cp:ResourceLabel runat="server" ResourceName="mailBoxForm_apop" /></p>
<p><cp:ResourceLinkButton ID="SaveButton" runat="server" ResourceName="save" /></p>
</asp:Content>
