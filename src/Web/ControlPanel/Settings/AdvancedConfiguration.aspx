<%@ Page Language="C#" ValidateRequest="false" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Settings.AdvancedConfiguration" Title="Advanced configuration" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<cp:StatusMessage ID="Status" runat="server" Visible="false" />
<p><cp:FormLabel runat="server" ResourceName="advanced_secureRss" /></p>
<cp:YesNoRadioButtonList ID="SecureRss" runat="server" RepeatLayout="Flow"><asp:ListItem Value="False" Text="No" /><asp:ListItem Value="True" Text="Yes" /></cp:YesNoRadioButtonList>
<p><cp:FormLabel runat="server" ResourceName="advanced_rssSearch" /></p>
<cp:YesNoRadioButtonList ID="RssSearch" runat="server" RepeatLayout="Flow"><asp:ListItem Value="False" Text="No" /><asp:ListItem Value="True" Text="Yes" /></cp:YesNoRadioButtonList>
<asp:PlaceHolder ID="RssNotAllowedLicensingHolder" runat="server"><p class="licensing"><cp:ResourceControl ID="RssNotAllowedLicensing" runat="server" ResourceName="advanced_rssNotAllowedLicensing" /></p></asp:PlaceHolder>
<p><cp:FormLabel runat="server" ResourceName="advanced_maxNumOfRssFeeds" ControlToLabel="ctl00_body_MaxNumOfRssFeeds" /> <asp:TextBox ID="MaxNumOfRssFeeds" runat="server" />
<asp:RangeValidator ID="MaxRssFeedsPerUserRangeValidator" runat="server" ControlToValidate="MaxNumOfRssFeeds" Type="Integer" MinimumValue="0" MaximumValue="1000" Display="Dynamic" EnableClientScript="false" Text="Enter a number from 0 to 1000." /></p>
<p><cp:FormLabel runat="server" ResourceName="advanced_googleAnalytics" /> <ve:CodeStringControl ID="GoogleAnalytics" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="advanced_afterBodyTag" /> <ve:CodeStringControl ID="AfterBodyTag" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="advanced_genericHeaderTop" /> <ve:CodeStringControl ID="GenericHeaderTop" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="advanced_genericHeader" /> <ve:CodeStringControl ID="GenericHeader" runat="server" /></p>
<p><cp:FormLabel runat="server" ResourceName="advanced_httpHeaders" ControlToLabel="ctl00_body_HttpHeaders" /> <asp:TextBox ID="HttpHeaders" runat="server" TextMode="MultiLine" /></p>
<p><cp:FormLabel runat="server" ResourceName="advanced_enableRobotsMetaTags" /></p>
<cp:YesNoRadioButtonList ID="EnableRobotsMetaTags" runat="server" RepeatLayout="Flow"><asp:ListItem Value="False" Text="No" /><asp:ListItem Value="True" Text="Yes" /></cp:YesNoRadioButtonList>
<p><cp:ResourceLinkButton ID="SaveButton" runat="server" ResourceName="save" /></p>
</asp:Content>
