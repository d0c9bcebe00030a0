using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Services;
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.UI
{
    /// <summary>
    /// The base of the control panel's tools pages.
    /// </summary>
    public class BaseToolsPage : BaseSettingsPage
    {
        /// <summary>
        /// A post to &lt;page&gt;.aspx/&lt;Method&gt; that the script module does not take (not JSON, e.g. an
        /// upload) calls the page's static [WebMethod] of that name with the request's values, and ends.
        /// </summary>
        protected override void OnPreInit(EventArgs e)
        {
            MethodInfo method = Request.PathInfo.Length > 1 ? GetType().GetMethod(Request.PathInfo.Substring(1), BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy) : null;
            if (method != null && method.IsDefined(typeof(WebMethodAttribute), false))
            {
                Response.ContentType = "application/json";
                method.Invoke(null, method.GetParameters().Select(p => Convert.ChangeType(Request[p.Name], p.ParameterType)).ToArray());
                Response.End();
            }
            base.OnPreInit(e);
        }

        /// <summary>
        /// Shows the message as an error at the top of the page's form.
        /// </summary>
        protected void DisplayException(string message)
        {
            Form.Controls.AddAt(0, new LiteralControl("<p class=\"error\">" + HttpUtility.HtmlEncode(message) + "</p>"));
        }
    }
}
