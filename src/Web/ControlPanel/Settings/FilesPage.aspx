<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Settings.FilesPage" Title="Site files" %>
<%@ Import Namespace="Valbeto.Evolution.Components" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<p><asp:Literal ID="StatusMessage" runat="server" /></p>
<p><glow:FileUpload ID="SiteFileUpload" runat="server" /> <cp:ResourceLinkButton ID="btnUpload" runat="server" ResourceName="global_upload" /></p>
<asp:PlaceHolder ID="ManageFilesPlaceholder" runat="server">
<p><asp:Literal ID="FolderLinks" runat="server" /></p>
<p><cp:Href ID="NavigateUpFolder" runat="server" ResourceName="SiteFiles_Up" /></p>
<p><ve:ModalLink ID="NewFolder" runat="server" /></p>
<asp:Repeater ID="FileGrid" runat="server">
<HeaderTemplate><table><tr><th>Name</th><th>Size</th><th>Created (UTC)</th><th></th></tr></HeaderTemplate>
<ItemTemplate><tr class="<%# Eval("CssClasses") %>">
<td><%# Convert.ToBoolean(Eval("IsImage")) ? "<img src=\"" + HttpUtility.HtmlAttributeEncode(SiteUrls.Instance().SiteFile((string)Eval("FileName"))) + "\" alt=\"\" width=\"32\" /> " : "" %><a href="<%# HttpUtility.HtmlAttributeEncode(Convert.ToBoolean(Eval("IsFolder")) ? SiteUrls.Instance().SettingsSiteFilesFolder((string)Eval("FileName")) : SiteUrls.Instance().SiteFile((string)Eval("FileName"))) %>"><%# HttpUtility.HtmlEncode(Eval("FileName")) %></a></td>
<td><%# Convert.ToBoolean(Eval("IsFolder")) ? "" : Eval("FileSize") %></td>
<td><%# Eval("FileDate") %></td>
<td><a href="<%# HttpUtility.HtmlAttributeEncode(SiteUrls.Instance().SettingsSiteFilesDelete((string)Eval("Delete"))) %>">Delete</a></td>
</tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</asp:PlaceHolder>
</asp:Content>
