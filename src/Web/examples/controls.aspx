<%@ Page Language="C#" ValidateRequest="false" Inherits="Valbeto.Evolution.Web.Examples.ControlsExample" %>
<%@ Register TagPrefix="legacy" Namespace="Valbeto.Evolution.Web.LegacyControls" Assembly="Valbeto.Evolution" %>
<!DOCTYPE html>
<html>
<head><title>Library controls</title>
<script src="/javascript/jquery/jquery.min.js"></script>
<script src="/javascript/jquery-ui/jquery-ui.min.js"></script>
<script src="/glow/glow.js"></script>
</head>
<body>
<form runat="server">
<h2>LdapGroupLookUpTextBox</h2>
<cp:FormLabel ResourceName="example_groups" ControlToLabel="Groups" runat="server" />
<cp:LdapGroupLookUpTextBox ID="Groups" MaximumLookUpCount="2" MinimumCharactersToLookUp="2" runat="server" />

<h2>ModerationLevelDropDownList</h2>
<cp:ModerationLevelDropDownList ID="Moderation" runat="server">
<asp:ListItem Value="Unmoderated">Unmoderated</asp:ListItem>
<asp:ListItem Value="Moderated">Moderated</asp:ListItem>
</cp:ModerationLevelDropDownList>
<p id="moderation">Selected: <asp:Literal ID="ModerationValue" runat="server" /></p>

<h2>RepeaterPlusNone</h2>
<cp:RepeaterPlusNone ID="Fruits" runat="server">
<HeaderTemplate><ul id="fruits"></HeaderTemplate>
<ItemTemplate><li><%# Container.DataItem %></li></ItemTemplate>
<FooterTemplate></ul></FooterTemplate>
</cp:RepeaterPlusNone>
<p id="itemsbound"><asp:Literal ID="ItemsBound" runat="server" EnableViewState="false" /></p>
<cp:RepeaterPlusNone ID="Nothing" runat="server">
<HeaderTemplate><ul id="nothing"></HeaderTemplate>
<ItemTemplate><li><%# Container.DataItem %></li></ItemTemplate>
<FooterTemplate></ul></FooterTemplate>
</cp:RepeaterPlusNone>
<cp:RepeaterPlusNone ID="NoFruit" runat="server">
<HeaderTemplate><ul id="nofruit"></HeaderTemplate>
<ItemTemplate><li><%# Container.DataItem %></li></ItemTemplate>
<FooterTemplate></ul></FooterTemplate>
<NoneTemplate><p id="nonetemplate">No fruit today.</p></NoneTemplate>
</cp:RepeaterPlusNone>

<h2>TextControlHelper</h2>
<p id="tagged"><cp:TaggedLiteral Text="Hello tagged" runat="server" /></p>
<p id="resourcecontrol"><cp:ResourceControl ID="ResourceText" runat="server" /></p>
<p id="resource"><cp:ResourceLabel ID="Resource" runat="server" /></p>
<p id="label"><cp:CSLabel ID="Label" runat="server" /></p>
<p id="literal"><cp:CSLiteral ID="Literal" runat="server" /></p>
<p id="error"><asp:Literal ID="CreateError" runat="server" /></p>

<h2>ResourceLabel and FormLabel</h2>
<p id="labels"><cp:ResourceLabel ResourceName="global_none" runat="server" />
<cp:FormLabel ResourceName="example_moderation" ControlToLabel="Moderation" runat="server" /></p>

<h2>ControlPanelSelectedNavigation</h2>
<cp:ControlPanelSelectedNavigation ID="Navigation" runat="server" />
<p id="tabs"><asp:Literal ID="SelectedTabs" runat="server" /></p>

<h2>RoleAvatars</h2>
<p id="roles"><cp:RoleAvatars ID="RoleAvatars" AvatarSize="50" Target="_blank" runat="server" /></p>
<p id="plainroles"><cp:RoleAvatars ID="PlainRoleAvatars" AvatarSize="50" EnableLink="false" runat="server" /></p>

<h2>CreateEditPageCommentForm</h2>
<p>On the wiki page <asp:Literal ID="WikiPageTitle" runat="server" /> (choose it with ?page=).</p>
<legacy:CreateEditPageCommentForm ID="CommentForm" runat="server" />
<p id="comment"><asp:Literal ID="CommentBody" runat="server" /></p>
</form>
</body>
</html>
