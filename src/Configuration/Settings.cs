using System.Collections.Generic;
using System.Linq;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Configuration
{
    /// <summary>
    /// A named value of the configuration store.
    /// </summary>
    public class ConfigurationValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The site's stored settings and the key/value configuration store.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Each read gives a fresh copy; assigning it back is what stores it.
        /// </summary>
        public static SiteSettings SystemCurrentSettings
        {
            get { return DataStore.Load<SiteSettings>("SiteSettings"); }
            set { DataStore.Save("SiteSettings", value); }
        }

        public static CommunitySettings GetCommunitySettings()
        {
            return new CommunitySettings();
        }

        /// <summary>
        /// The ~/ folder of uploaded avatars, with a trailing slash.
        /// </summary>
        public static string GetAvatarUploadPath()
        {
            return Globals.GetSiteFilePath(SiteFilesSubFolders.Avatars) + "/";
        }

        public static string TryGetConfigurationValue(string key)
        {
            var value = DataStore.Load<List<ConfigurationValue>>("Configuration").FirstOrDefault(v => v.Key == key);
            return value == null ? null : value.Value;
        }

        public static void SaveConfigurationValue(string key, string value, bool encrypt)
        {
            var values = DataStore.Load<List<ConfigurationValue>>("Configuration");
            values.RemoveAll(v => v.Key == key);
            values.Add(new ConfigurationValue { Key = key, Value = value });
            DataStore.Save("Configuration", values);
        }
    }
}
