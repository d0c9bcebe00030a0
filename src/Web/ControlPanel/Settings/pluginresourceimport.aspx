<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.Web.ControlPanel.Settings.PluginResourceImport" Title="Resource import" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<div id="LocalLinkArea" runat="server">
<p><cp:ResourceControl ID="ResourceControl5" runat="server" ResourceName="resourceImport_description" /></p>
<p><cp:FormLabel ID="FormLabel1" runat="server" ResourceName="resourceImport_file" ControlToLabel="ctl00_body_FileUpload" /> <glow:FileUpload ID="FileUpload" runat="server" /></p>
<p><cp:ResourceControl ID="ResourceControl2" runat="server" ResourceName="resourceImport_format" /></p>
<p><asp:LinkButton ID="Save" runat="server"><cp:ResourceControl ID="ResourceControl3" runat="server" ResourceName="resourceImport_import" /></asp:LinkButton></p>
</div>
</asp:Content>
