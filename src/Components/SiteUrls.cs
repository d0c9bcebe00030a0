namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// The URLs of the control panel pages.
    /// </summary>
    public class SiteUrls
    {
        static readonly SiteUrls instance = new SiteUrls();

        public static SiteUrls Instance()
        {
            return instance;
        }

        public static string Settings_SiteFiles { get { return "~/ControlPanel/Settings/FilesPage.aspx?path={0}"; } }

        public string ControlPanelHome { get { return Resolve("~/cp/"); } }
        public string ControlPanelAppFeatures { get { return ControlPanelHome + "#settings"; } }
        public string ControlPanelMembership { get { return ControlPanelHome + "#membership"; } }
        public string ControlPanelMail { get { return ControlPanelHome + "#mail"; } }

        public string SettingsMailGroup(SiteSettings settings)
        {
            return ControlPanelMail;
        }

        public string SettingsUserProfileGroups(string groupId)
        {
            return Resolve("~/ControlPanel/Membership/UserProfileData.aspx") + (string.IsNullOrEmpty(groupId) ? "" : "?" + CommonKeys.FieldGroupKey + "=" + groupId);
        }

        public string UrlFormat(string format)
        {
            return Resolve(format);
        }

        public string SettingsSiteFilesCreate()
        {
            return Resolve("~/ControlPanel/Settings/SettingsCommandPage.aspx?" + CommonKeys.SettingsCommand + "=createfolder");
        }

        static string Resolve(string url)
        {
            return System.Web.VirtualPathUtility.ToAbsolute(url.Split('?')[0]) + (url.Contains("?") ? url.Substring(url.IndexOf('?')) : "");
        }
    }
}
