namespace Valbeto.Evolution.Rest.Entities
{
    /// <summary>
    /// The site's settings as the REST API shows them; ApplicationType is set when scoped to one.
    /// </summary>
    public class RestSiteSettings
    {
        public string ApplicationType { get; set; }
        public string SiteName { get; set; }
        public string SiteUrl { get; set; }
        public string Language { get; set; }
        public string TimeZone { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }
}
