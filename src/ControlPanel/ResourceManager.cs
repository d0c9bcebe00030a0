/*
 * Looks up the control panel's resource strings and the known languages, and holds the core
 * configuration's id.
 */
using System.Collections.Generic;
using System.Linq;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.ControlPanel
{
    /// <summary>
    /// The control panel's resources, from Resources.xml.
    /// </summary>
    public static class ResourceManager
    {
        public static string GetString(string name)
        {
            return GlobalizationWeb.GetString(null, name);
        }

        /// <summary>
        /// Built anew on each read from LanguageCollection. ToDictionary throws if two languages
        /// share a Name.
        /// </summary>
        public static Dictionary<string, LanguageInfo> Languages
        {
            get { return LanguageCollection.Instance.ToDictionary(l => l.Name); }
        }
    }

    public static class ConfigIds
    {
        public static readonly System.Guid CoreConfigurationId = new System.Guid("b1a6c4e0-6f36-4f0c-9c53-7f2b1d2c0e11");
    }
}
