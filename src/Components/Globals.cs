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

        public static string GetSiteFilePath(SiteFilesSubFolders folder)
        {
            return "~/SiteFiles/" + folder;
        }

        /// <summary>
        /// The URL of the default avatar: the uploaded one's thumbnail, else the selected one, else
        /// the linked one, else the built-in site image.
        /// </summary>
        public static string GetDefaultAvatarPath()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            if (!string.IsNullOrEmpty(settings.DefaultAvatarUploadedUrl))
                return ThumbnailUtility.GetThumbnailUrl(settings.DefaultAvatarUploadedUrl, ThumbnailUtility.GetAvatarThumbnailSize(Valbeto.Evolution.Configuration.Settings.GetCommunitySettings().AvatarThumbnailSizeOption), true);
            if (!string.IsNullOrEmpty(settings.DefaultAvatarSelected))
                return settings.DefaultAvatarSelected;
            if (!string.IsNullOrEmpty(settings.DefaultAvatarLinked))
                return settings.DefaultAvatarLinked;
            return GetSiteRoot() + "/utility/images/avatars/site.png";
        }

        /// <summary>
        /// The ~/ path of the file of that name in the site files folder.
        /// </summary>
        public static string GetDefaultAvatarPath(SiteFilesSubFolders folder, string path)
        {
            return GetSiteFilePath(folder) + "/" + Path.GetFileName(path);
        }
    }

    public enum SiteFilesSubFolders
    {
        Avatars
    }
}
