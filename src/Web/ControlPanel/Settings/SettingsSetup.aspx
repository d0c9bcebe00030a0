<%@ Page Language="C#" ValidateRequest="false" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Settings.SettingsSetup" Title="Site setup" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<cp:StatusMessage ID="Status" runat="server" Visible="false" />
<p><cp:FormLabel runat="server" ResourceName="siteSetup_name" ControlToLabel="ctl00_body_SiteName" /> <asp:TextBox ID="SiteName" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="siteSetup_description" ControlToLabel="ctl00_body_SiteDescription" /> <asp:TextBox ID="SiteDescription" runat="server" TextMode="MultiLine" /></p>
<p><cp:FormLabel runat="server" ResourceName="siteSetup_url" /> <asp:Label ID="SiteUrl" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="siteSetup_termsOfServiceUrl" ControlToLabel="ctl00_body_TermsOfServiceUrl" /> <asp:TextBox ID="TermsOfServiceUrl" runat="server" /></p>
<asp:PlaceHolder ID="TermsOfServiceLastUpdatedDate" runat="server"><p><cp:ResourceLabel runat="server" ResourceName="siteSetup_termsOfServiceLastUpdated" /></p></asp:PlaceHolder>
<p><asp:LinkButton ID="TermsOfServiceLastUpdatedDateButton" runat="server" CausesValidation="false" /></p>
<p><cp:FormLabel runat="server" ResourceName="siteSetup_privacyPolicyUrl" ControlToLabel="ctl00_body_PrivacyPolicyUrl" /> <asp:TextBox ID="PrivacyPolicyUrl" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="siteSetup_defaultLanguage" ControlToLabel="ctl00_body_DefaultLanguage" /> <asp:DropDownList ID="DefaultLanguage" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="siteSetup_timezone" ControlToLabel="ctl00_body_Timezone" /> <asp:DropDownList ID="Timezone" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="siteSetup_dateFormat" ControlToLabel="ctl00_body_DateFormat" /> <cp:DateFormatDropDownList ID="DateFormat" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="siteSetup_timeFormat" ControlToLabel="ctl00_body_TimeFormat" /> <cp:TimeFormatDropDownList ID="TimeFormat" runat="server" /></p>
<p><asp:CheckBox ID="ReadForwardedHeader" runat="server" /> <cp:ResourceLabel runat="server" ResourceName="siteSetup_readForwardedHeader" /></p>
<p><cp:FormLabel runat="server" ResourceName="siteSetup_customProxyHeader" ControlToLabel="ctl00_body_CustomProxyHeader" /> <asp:TextBox ID="CustomProxyHeader" runat="server" /></p>
<p><cp:ResourceButton ID="SaveButton" runat="server" ResourceName="save" /></p>
</asp:Content>
