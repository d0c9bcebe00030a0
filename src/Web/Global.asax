<%@ Application Language="C#" %>
<script runat="server">
    // The service locator loads the service modules on first use: use it at start.
    void Application_Start(object sender, EventArgs e)
    {
        var locator = Valbeto.Evolution.Context.Current;
    }

    // A request error answers with its status and message; a sign-in that is missing sends the
    // visitor to the sign-in page.
    void Application_Error(object sender, EventArgs e)
    {
        Exception error = Server.GetLastError();
        if (error is HttpUnhandledException && error.InnerException != null)
            error = error.InnerException;
        if (error is Valbeto.Glow.RequestException)
        {
            Server.ClearError();
            Response.Clear();
            Response.StatusCode = ((HttpException)error).GetHttpCode();
            Response.Write(HttpUtility.HtmlEncode(error.Message));
        }
        else if (error is Valbeto.Evolution.Exceptions.NotAuthenticatedException)
        {
            Server.ClearError();
            FormsAuthentication.RedirectToLoginPage();
        }
    }
</script>
