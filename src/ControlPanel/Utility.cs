using System.IO;
using System.Web.UI.WebControls;

namespace Valbeto.Evolution.ControlPanel
{
    public static class Utility
    {
        /// <summary>
        /// The last part of a path, so that a posted name cannot leave its folder.
        /// </summary>
        public static string StripAnyPath(string path)
        {
            return path == null ? null : Path.GetFileName(path.Replace('\\', '/'));
        }

        /// <summary>
        /// Selects the item with the value, or nothing when there is none.
        /// </summary>
        public static void SetSelectedValue(DropDownList list, string value)
        {
            list.SelectedIndex = list.Items.IndexOf(list.Items.FindByValue(value ?? string.Empty));
        }

        public static bool IsForwardHttpReferer()
        {
            return "true".Equals(Valbeto.Evolution.Configuration.Settings.TryGetConfigurationValue("forwardHttpReferer"), System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
