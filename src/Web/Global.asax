<%@ Application Language="C#" %>
<script runat="server">
    // The service locator loads the service modules on first use: use it at start.
    void Application_Start(object sender, EventArgs e)
    {
        var locator = Valbeto.Evolution.Context.Current;
    }
</script>
