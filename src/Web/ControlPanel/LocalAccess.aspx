<%@ Page Language="C#" Inherits="Valbeto.Evolution.Web.ControlPanel.LocalAccess" %>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
<form id="AdminForm" runat="server" action="LocalAccess.aspx">
<p><asp:Label ID="Errors" runat="server" /></p>
<p><label for="username">User name</label> <asp:TextBox ID="username" runat="server" /></p>
<p><label for="password">Password</label> <asp:TextBox ID="password" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="submit" runat="server" Text="Sign in" /></p>
</form>
</body>
</html>
