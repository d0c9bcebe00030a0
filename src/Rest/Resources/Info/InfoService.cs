/*
 * Serves the site's settings over HTTP as JSON. The handler reads the applicationType query value
 * and passes it to the controller, resolved from the current context. The controller chooses
 * between plain site settings and the application-scoped copy, and the service builds both from
 * the current site settings. The two results differ only in ApplicationType.
 */
using System.Web;
using Newtonsoft.Json;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Configuration;
using Valbeto.Evolution.Extensibility.Api.Version1;
using Valbeto.Evolution.Rest.Entities;

namespace Valbeto.Evolution.Rest.Resources.Info
{
    public class InfoService : IInfoService
    {
        public RestSiteSettings GetSiteSettings()
        {
            SiteSettings settings = Settings.SystemCurrentSettings;
            // SiteName is HTML-decoded, so the JSON carries plain text; for example, "A &amp; B"
            // becomes "A & B".
            return new RestSiteSettings
            {
                SiteName = HttpUtility.HtmlDecode(settings.SiteName),
                SiteUrl = settings.SiteUrl,
                Language = settings.DefaultCulture,
                TimeZone = settings.DefaultTimezoneId,
                DateFormat = settings.DefaultShortDateFormat,
                TimeFormat = settings.DefaultTimeFormat
            };
        }

        public RestSiteSettings GetApplicationConfiguration(string applicationType)
        {
            // GetSiteSettings returns a new object, so setting ApplicationType on it changes
            // nothing shared.
            RestSiteSettings settings = GetSiteSettings();
            settings.ApplicationType = applicationType;
            return settings;
        }
    }

    public class InfoController : IInfoController
    {
        /// <summary>
        /// The site's settings, scoped to the request's application type when it names one.
        /// </summary>
        public InfoResultShowResponse Show(InfoResultShowRequest request)
        {
            // The service is resolved on each call rather than kept in a field.
            var service = Valbeto.Evolution.Context.Current.Resolve<IInfoService>();
            return new InfoResultShowResponse
            {
                Info = string.IsNullOrEmpty(request.ApplicationType) ? service.GetSiteSettings() : service.GetApplicationConfiguration(request.ApplicationType)
            };
        }
    }

    /// <summary>
    /// Serves the info resource as JSON (/Rest/info.ashx?applicationType=...).
    /// </summary>
    public class InfoHandler : IHttpHandler
    {
        /// <summary>
        /// Returning true lets ASP.NET reuse one instance across requests. The handler keeps no
        /// fields between calls.
        /// </summary>
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            // A missing query value arrives as null. Show treats null and empty alike, as no
            // application type.
            var response = Valbeto.Evolution.Context.Current.Resolve<IInfoController>().Show(new InfoResultShowRequest { ApplicationType = context.Request.QueryString["applicationType"] });
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(response));
        }
    }
}
