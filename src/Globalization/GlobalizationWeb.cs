/*
 * Looks up localized strings in XML resource files, one folder per culture under ~/Languages, and
 * lists the cultures that have folders. GetString tries the current UI culture's file first, then
 * en-US. It returns an empty string when neither file has the name. Read caches each parsed file
 * by its path and parses it again when the file's last write time changes, so edited files take
 * effect without a restart.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Configuration;

namespace Valbeto.Evolution.Globalization
{
    /// <summary>
    /// Reads the resource files ~/Languages/&lt;culture&gt;/&lt;file&gt;.xml of the current UI culture,
    /// falling back to en-US.
    /// </summary>
    public static class GlobalizationWeb
    {
        public const string DefaultCulture = "en-US";

        /// <summary>
        /// The cache is keyed by full file path. Each entry holds the write time it was read at
        /// (DateTime.MinValue for a missing file) and the file's name-to-text map. All threads
        /// share it, so it is only touched under the lock.
        /// </summary>
        static readonly Dictionary<string, Tuple<DateTime, Dictionary<string, string>>> cache = new Dictionary<string, Tuple<DateTime, Dictionary<string, string>>>();

        public static string GetString(string file, string name)
        {
            // A null or empty file means Resources.xml. A name without .xml gets the extension
            // appended, so "Forums" and "Forums.xml" read the same file.
            if (string.IsNullOrEmpty(file))
                file = "Resources.xml";
            if (!file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                file += ".xml";

            string value;
            // The en-US file is read only when the current culture's file lacks the name. A null
            // name skips both reads, because a Dictionary lookup throws on a null key.
            if (name != null && (Read(Thread.CurrentThread.CurrentUICulture.Name, file).TryGetValue(name, out value) || Read(DefaultCulture, file).TryGetValue(name, out value)))
                return value;
            return string.Empty;
        }

        public static string GetString(string file, string name, Dictionary<string, string> substitutions)
        {
            // Each substitution replaces every "{key}" in the text. For example, {"count": "3"}
            // turns "{count} items" into "3 items". Replacements run in dictionary order, so a
            // value that contains another "{key}" can be replaced by a later substitution.
            return substitutions.Aggregate(GetString(file, name), (text, s) => text.Replace("{" + s.Key + "}", s.Value));
        }

        public static string LanguagesPath { get { return DataStore.MapPath("~/Languages"); } }

        static Dictionary<string, string> Read(string culture, string file)
        {
            string path = Path.Combine(LanguagesPath, culture, file);
            // A missing file gets DateTime.MinValue, which is also what gets cached. A file added
            // later therefore has a different time and is read on the next lookup.
            DateTime written = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
            lock (cache)
            {
                Tuple<DateTime, Dictionary<string, string>> entry;
                // Reload when nothing is cached for the path or when the file's write time differs
                // from the stored one.
                if (!cache.TryGetValue(path, out entry) || entry.Item1 != written)
                {
                    var resources = new Dictionary<string, string>();
                    // A missing file yields an empty map rather than an exception. When two
                    // resources share a name, the later one overwrites the earlier.
                    if (written != DateTime.MinValue)
                        foreach (var resource in XDocument.Load(path).Root.Elements("resource"))
                            resources[(string)resource.Attribute("name")] = resource.Value;
                    cache[path] = entry = Tuple.Create(written, resources);
                }
                return entry.Item2;
            }
        }
    }

    public static class GlobalizationHelper
    {
        public static string GetString(string name)
        {
            // A null file selects the default Resources.xml.
            return GlobalizationWeb.GetString(null, name);
        }
    }

    /// <summary>
    /// A culture that the site has resource files for.
    /// </summary>
    public class LanguageInfo
    {
        public LanguageInfo(string cultureName)
        {
            Name = CultureName = cultureName;
            // GetCultureInfo throws CultureNotFoundException when the folder name isn't a culture
            // name the platform knows.
            DisplayName = CultureInfo.GetCultureInfo(cultureName).DisplayName;
        }

        public string Name { get; private set; }
        public string CultureName { get; private set; }
        public string DisplayName { get; private set; }
    }

    /// <summary>
    /// The cultures of the folders under ~/Languages.
    /// </summary>
    public class LanguageCollection : List<LanguageInfo>
    {
        public static LanguageCollection Instance
        {
            get
            {
                // A new collection is built on each access, so folders added under ~/Languages
                // appear at once. The collection is empty when the folder is missing.
                var languages = new LanguageCollection();
                if (Directory.Exists(GlobalizationWeb.LanguagesPath))
                    languages.AddRange(Directory.GetDirectories(GlobalizationWeb.LanguagesPath).Select(d => new LanguageInfo(Path.GetFileName(d))));
                return languages;
            }
        }
    }

    /// <summary>
    /// What the current request's user has chosen, or the site's defaults.
    /// </summary>
    public class UserRequestState
    {
        public static UserRequestState GetInstance()
        {
            // The time zone comes from the site's current default setting.
            return new UserRequestState { TimeZoneId = Settings.SystemCurrentSettings.DefaultTimezoneId };
        }

        public string TimeZoneId { get; private set; }
    }
}
