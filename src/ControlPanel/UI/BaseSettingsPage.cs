using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.ControlPanel.UI
{
    /// <summary>
    /// The base of the control panel's settings pages: the breadcrumb trail, query string values,
    /// status messages and scripts. Binds the page on its first request only.
    /// </summary>
    public class BaseSettingsPage : Page
    {
        protected string[][] BreadCrumbs { get; set; }

        protected bool PreLoadCache { get; set; }

        protected override void OnPreInit(EventArgs e)
        {
            BreadCrumbs = new string[][] { new string[] { Title, Request.RawUrl } };
            base.OnPreInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPostBack)
                DataBind();
        }

        /// <summary>
        /// The breadcrumb trail as links, for the master page.
        /// </summary>
        public string BreadCrumbTrail
        {
            get { return string.Join(" &gt; ", BreadCrumbs.Select(c => string.Format("<a href=\"{0}\">{1}</a>", HttpUtility.HtmlAttributeEncode(c[1]), HttpUtility.HtmlEncode(c[0])))); }
        }

        protected string QueryStringDecode(string key, string defaultValue)
        {
            string value = Request.QueryString[key];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        protected string TryGetExceptionMessage(Exception exception)
        {
            return exception == null ? string.Empty : exception.Message;
        }

        protected void AddFooterScript(string key, string script)
        {
            ClientScript.RegisterStartupScript(GetType(), key, script, true);
        }

        public void BindStatusMessage(Controls.Base.StatusMessage message, string resourceName)
        {
            message.ResourceName = resourceName;
            message.Visible = true;
        }

        /// <summary>
        /// The status message renders resources only, so the exception's message is shown in the
        /// "erroroccurred" template by a literal put in its place.
        /// </summary>
        public void BindStatusMessage(Controls.Base.StatusMessage message, Exception exception)
        {
            message.Visible = false;
            message.Parent.Controls.AddAt(message.Parent.Controls.IndexOf(message) + 1, new LiteralControl(GlobalizationWeb.GetString(message.ResourceFile, "erroroccurred").Replace("#error#", HttpUtility.HtmlEncode(TryGetExceptionMessage(exception)))));
        }
    }

    public static class BreadCrumbExtensions
    {
        /// <summary>
        /// The URL of the last crumb.
        /// </summary>
        public static string RemoveLast(this string[][] breadCrumbs)
        {
            return breadCrumbs[breadCrumbs.Length - 1][1];
        }
    }
}
