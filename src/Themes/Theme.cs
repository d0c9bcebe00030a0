using System.Collections.Generic;

namespace Valbeto.Evolution.Themes
{
    /// <summary>
    /// A theme of the themes store (~/App_Data/Themes.xml, a seed file) with its files.
    /// </summary>
    public class Theme
    {
        public string Name { get; set; }
        public int Version { get; set; }
        public List<ThemeFile> Files { get; set; } = new List<ThemeFile>();
    }

    public class ThemeFile
    {
        public string Name { get; set; }
        public int Version { get; set; }
    }
}
