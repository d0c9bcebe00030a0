<%@ Control Language="C#" Inherits="Valbeto.Evolution.ControlPanel.Membership.FieldChoices" %>
<ve:WrappedRepeater ID="FieldChoiceRepeater" runat="server"><ItemTemplate>
<p><span class="drag-handle" data-clientid="<%# ((FieldChoiceContainer)Container.DataItem).ClientID %>">&#8597;</span>
Name <input type="text" name="<%# ((FieldChoiceContainer)Container.DataItem).ClientID + "_" + UniqueID + "$" + ((FieldChoiceContainer)Container.DataItem).ClientID %>_name" value="<%# Server.HtmlEncode(((FieldChoiceContainer)Container.DataItem).FieldChoice.Name) %>" />
Value <input type="text" name="<%# ((FieldChoiceContainer)Container.DataItem).ClientID + "_" + UniqueID + "$" + ((FieldChoiceContainer)Container.DataItem).ClientID %>_value" value="<%# Server.HtmlEncode(((FieldChoiceContainer)Container.DataItem).FieldChoice.Value) %>" /></p>
</ItemTemplate></ve:WrappedRepeater>
<p>Name <asp:TextBox ID="NewName" runat="server" /> Value <asp:TextBox ID="NewValue" runat="server" /> <asp:Button ID="AddButton" runat="server" Text="Add" CausesValidation="false" /></p>
<input type="hidden" id="FiledChoicesInputHidden" runat="server" />
