using System;
using System.IO;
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

        /// <summary>
        /// The physical path of a site file or folder ("a/b", "/a/b/" or "" for the root) under
        /// ~/SiteFiles, which is created when missing; a path that leaves it is refused.
        /// </summary>
        public static string GetSiteFilePath(string path)
        {
            string root = Path.GetFullPath(DataStore.MapPath("~/SiteFiles"));
            Directory.CreateDirectory(root);
            string fullPath = Path.GetFullPath(Path.Combine(root, (path ?? "").Replace('\\', '/').Trim('/').Replace('/', Path.DirectorySeparatorChar)));
            if (fullPath != root && !fullPath.StartsWith(root + Path.DirectorySeparatorChar))
                throw new ArgumentException("The path is not in the site files folder.");
            return fullPath;
        }
    }
}
