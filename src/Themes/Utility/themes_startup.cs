/*
 * Brings the stored themes up to version 6. One method raises each theme file's version and
 * another raises each theme's version; each loads the whole store and saves it back. LoadThemes
 * then keeps the store in the static Themes list. Versions above 6 are left unchanged.
 */
using System.Collections.Generic;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Themes.Utility
{
    /// <summary>
    /// Upgrades the stored themes to version 6 and loads them.
    /// </summary>
    public class themes_startup
    {
        public const int CurrentVersion = 6;
        const string Store = "Themes";

        /// <summary>
        /// The themes as last loaded.
        /// </summary>
        public static List<Theme> Themes { get; private set; } = new List<Theme>();

        public void Theme_UpgradeFiles()
        {
            var themes = DataStore.Load<List<Theme>>(Store);
            foreach (var theme in themes)
                foreach (var file in theme.Files)
                    if (file.Version < CurrentVersion)
                        file.Version = CurrentVersion;
            DataStore.Save(Store, themes);
        }

        public void Theme_UpgradeDatabaseEntries()
        {
            var themes = DataStore.Load<List<Theme>>(Store);
            foreach (var theme in themes)
                if (theme.Version < CurrentVersion)
                    theme.Version = CurrentVersion;
            DataStore.Save(Store, themes);
        }

        public void LoadThemes()
        {
            // Replaces the shared list as a whole; callers still holding the previous list keep
            // seeing the old contents.
            Themes = DataStore.Load<List<Theme>>(Store);
        }
    }
}
