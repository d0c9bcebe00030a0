using System.Web;

namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// The site's paths.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// The application's path, without a trailing slash ("" at the root).
        /// </summary>
        public static string GetSiteRoot()
        {
            return HttpRuntime.AppDomainAppVirtualPath == null ? "" : HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
        }

        public static SiteUrls GetSiteUrls()
        {
            return SiteUrls.Instance();
        }
    }
}
