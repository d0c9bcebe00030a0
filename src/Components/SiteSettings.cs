/*
 * Defines the site's settings as a plain object that XmlSerializer can store, with initializers
 * giving a new site's values. The two XmlIgnore properties are not stored; they are worked out
 * from the current request on each read. The enums name the choices for the time zone source and
 * the avatar thumbnail size.
 */
using System;
using System.Web;
using System.Xml.Serialization;

namespace Valbeto.Evolution.Components
{
    public enum TimeZoneSource
    {
        ServerTimeZone,
        CustomTimeZone
    }

    public enum AvatarThumbnailSizeOpts
    {
        Default,
        Small,
        Large
    }

    /// <summary>
    /// The site's settings, stored whole in App_Data; the defaults are those of a new site.
    /// </summary>
    public class SiteSettings
    {
        /// <summary>
        /// Static, so the serializer never writes or reads it; it is a path from the site root, not
        /// a ~/ path.
        /// </summary>
        public static string DefaultCoverPhotoPath { get { return "/utility/images/avatars/site.png"; } }

        public string SiteName { get; set; } = "Community";
        public string Description { get; set; } = "";
        /// <summary>
        /// XmlIgnore keeps this request-derived value out of the stored file.
        /// </summary>
        [XmlIgnore]
        public string SiteUrl
        {
            // Gives the request's scheme, host and port, then the application path with exactly
            // one trailing slash; with no current request it gives "/".
            get { return HttpContext.Current == null ? "/" : HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority) + HttpContext.Current.Request.ApplicationPath.TrimEnd('/') + "/"; }
        }
        public int DatabaseTimeOffset { get; set; }
        public string TermsOfServiceUrl { get; set; } = "";
        public DateTime TermsOfServiceLastUpdatedDate { get; set; } = new DateTime(2026, 1, 1);
        public string TermsOfServiceLastUpdatedDateOriginal { get; set; } = "2026-01-01";
        public string PrivacyPolicyUrl { get; set; } = "";
        public string DefaultCulture { get; set; } = "en-US";
        public string DefaultTimezoneId { get; set; } = "Europe/London";
        public string DefaultShortDateFormat { get; set; } = "MM/dd/yyyy";
        public string DefaultTimeFormat { get; set; } = "h:mm tt";
        public TimeZoneSource TimeZoneType { get; set; } = TimeZoneSource.CustomTimeZone;

        /// <summary>
        /// These three start as null; Globals.GetDefaultAvatarPath tries the uploaded, selected and
        /// linked avatar in that order, then uses the built-in image.
        /// </summary>
        public string DefaultAvatarUploadedUrl { get; set; }
        public string DefaultAvatarSelected { get; set; }
        public string DefaultAvatarLinked { get; set; }
        public string DefaultCoverPhotoUploadedUrl { get; set; }
        public bool AvatarLinkEnabled { get; set; } = true;
        public bool AvatarUploadEnabled { get; set; } = true;
        public bool EnableSelectableAvatars { get; set; } = true;
        public int AvatarSize { get; set; } = 160;
        public int CoverPhotoSize { get; set; } = 1024;

        /// <summary>
        /// Has no initializer, so a new site starts with that enum's default value.
        /// </summary>
        public Valbeto.Evolution.Configuration.RequireRequestMessageTypes RequireUserToIncludeMessageOnFriendRequest { get; set; }
        public string DefaultFriendRequestMessage { get; set; } = "";

        public bool SynchronizationCookieEnabled { get; set; }
        public string SynchronizationCookieName { get; set; } = "";
        public string SynchronizationCookieDomain { get; set; } = "";

        public bool UserFilesEnabled { get; set; } = true;

        /// <summary>
        /// The site files folder being browsed: the request's value, not stored.
        /// </summary>
        [XmlIgnore]
        public string SiteFilesDirectory
        {
            // Read from the "path" query value named by CommonKeys.SiteFilePhysicalPath; it is
            // empty when that value is missing or there is no request. SiteUrls trims its slashes
            // to build folder URLs.
            get { return HttpContext.Current == null ? string.Empty : HttpContext.Current.Request.QueryString[CommonKeys.SiteFilePhysicalPath] ?? string.Empty; }
        }

        /// <summary>
        /// Extensions are listed without a leading dot; when the stored file has this element, the
        /// serializer assigns the stored array in place of this one.
        /// </summary>
        public string[] SiteFilesAllowedExtensions { get; set; } = new[] { "txt", "png", "gif", "jpg", "jpeg", "pdf", "zip", "css", "js" };

        public bool SecureRssEnabled { get; set; }
        public bool SearchRssEnabled { get; set; } = true;
        public int MaxNumberOfRssCachedFeeds { get; set; } = 50;
        public string GoogleAnalyticsCode { get; set; } = "";
        public string AfterBodyTag { get; set; } = "";
        public string GenericHeaderTopTag { get; set; } = "";
        public string GenericHeaderTag { get; set; } = "";
        public string GlobalHttpHeaders { get; set; } = "";
        public bool EnableRobotsMetaTags { get; set; } = true;
    }
}
