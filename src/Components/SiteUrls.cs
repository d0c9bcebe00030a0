using System.Linq;
using System.Web;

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

        /// <summary>
        /// The command page that creates a folder in the folder being browsed.
        /// </summary>
        public string SettingsSiteFilesCreate()
        {
            return SettingsSiteFilesCommand(typeof(Valbeto.Evolution.ControlPanel.Settings.CreateSiteFolderCommand), null);
        }

        /// <summary>
        /// The command page that deletes the named file or folder of the folder being browsed.
        /// </summary>
        public string SettingsSiteFilesDelete(string name)
        {
            return SettingsSiteFilesCommand(typeof(Valbeto.Evolution.ControlPanel.Settings.DeleteSiteFileCommand), name);
        }

        string SettingsSiteFilesCommand(System.Type command, string name)
        {
            return Resolve("~/ControlPanel/Settings/SettingsCommandPage.aspx?" + CommonKeys.SettingsCommand + "=" + command.FullName
                + "&" + CommonKeys.SiteFilePhysicalPath + "=" + HttpUtility.UrlEncode(SiteFilesFolder)
                + (name == null ? "" : "&" + CommonKeys.SiteFileName + "=" + HttpUtility.UrlEncode(name)));
        }

        /// <summary>
        /// The files page showing the named folder of the folder being browsed ("" for that folder).
        /// </summary>
        public string SettingsSiteFilesFolder(string name)
        {
            return string.Format(UrlFormat(Settings_SiteFiles), HttpUtility.UrlEncode((SiteFilesFolder + "/" + name).TrimEnd('/')));
        }

        /// <summary>
        /// The URL of the named file of the folder being browsed.
        /// </summary>
        public string SiteFile(string name)
        {
            return Globals.GetSiteRoot() + "/SiteFiles" + string.Join("/", (SiteFilesFolder + "/" + name).Split('/').Select(System.Uri.EscapeDataString));
        }

        /// <summary>
        /// The folder being browsed, as "" or "/a/b".
        /// </summary>
        static string SiteFilesFolder
        {
            get
            {
                string folder = new SiteSettings().SiteFilesDirectory.Trim('/');
                return folder.Length == 0 ? "" : "/" + folder;
            }
        }

        static string Resolve(string url)
        {
            return System.Web.VirtualPathUtility.ToAbsolute(url.Split('?')[0]) + (url.Contains("?") ? url.Substring(url.IndexOf('?')) : "");
        }
    }
}
