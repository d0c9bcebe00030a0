<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Membership.Fields" Title="Profile fields" %>
<%@ Import Namespace="Valbeto.Evolution.Components" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<table>
<tr><th>Name</th><th>Type</th><th></th></tr>
<asp:Repeater ID="FieldList" runat="server"><ItemTemplate>
<tr><td><%# Server.HtmlEncode(ProcessTokens(((UserProfileField)Container.DataItem).Name)) %></td><td><%# GetFieldTypeName((int)((UserProfileField)Container.DataItem).FieldType) %></td><td><a href="FieldEdit.aspx?id=<%# ((UserProfileField)Container.DataItem).ID %>"><cp:ResourceControl runat="server" ResourceName="global_edit" /></a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p><a href="FieldEdit.aspx">Add a field</a></p>
</asp:Content>
