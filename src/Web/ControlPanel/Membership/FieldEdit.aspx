<%@ Page Language="C#" MasterPageFile="~/ControlPanel/ControlPanel.master" Inherits="Valbeto.Evolution.ControlPanel.Membership.FieldEdit" Title="Profile field" %>
<%@ Register TagPrefix="uc" TagName="FieldChoices" Src="FieldChoices.ascx" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<cp:StatusMessage ID="status" runat="server" Visible="false" />
<h2><ve:ContentFragmentTokenStringControl ID="fieldName" runat="server" /></h2>
<p>Name <asp:TextBox ID="Name" runat="server" /> <asp:CustomValidator ID="fieldNameValidator" runat="server" ControlToValidate="Name" ValidateEmptyText="true" OnServerValidate="ValidateName" ErrorMessage="A name is required." /></p>
<p>Internal name <asp:TextBox ID="InternalName" runat="server" /> <asp:CustomValidator ID="internalNameValidator" runat="server" ControlToValidate="InternalName" ValidateEmptyText="true" OnServerValidate="ValidateInternalName" ErrorMessage="Another field has this internal name." /></p>
<p>Searchable <cp:YesNoRadioButtonList ID="IsSearchable" runat="server" RepeatLayout="Flow"><asp:ListItem Value="False" Text="No" /><asp:ListItem Value="True" Text="Yes" /></cp:YesNoRadioButtonList></p>
<p>Type <asp:DropDownList ID="FieldType" runat="server"><asp:ListItem Value="0" Text="Text" /><asp:ListItem Value="1" Text="Number" /><asp:ListItem Value="2" Text="Date" /><asp:ListItem Value="3" Text="Drop-down list" /><asp:ListItem Value="4" Text="Radio buttons" /><asp:ListItem Value="5" Text="Check boxes" /></asp:DropDownList></p>
<div id="FieldChoicesContainer" runat="server"><h3>Choices</h3><uc:FieldChoices ID="FieldChoices1" runat="server" /></div>
<p><cp:ResourceLinkButton ID="SaveButton" runat="server" ResourceName="save" /></p>
<script>(function () { var t = document.getElementById('<%= FieldType.ClientID %>'), c = document.getElementById('<%= FieldChoicesContainer.ClientID %>'), m = <%= JS_MultipleChoiceFieldTypes %>;
function s() { c.style.display = m.indexOf(+t.value) < 0 ? 'none' : ''; } t.onchange = s; s(); })();</script>
</asp:Content>
