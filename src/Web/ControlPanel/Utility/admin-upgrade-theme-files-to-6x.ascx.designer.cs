namespace Valbeto.Evolution.Web.ControlPanel.Utility
{
    /// <summary>
    /// UpgradeThemeFilesTo6 class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class UpgradeThemeFilesTo6
    {
        /// <summary>
        /// update control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button update;
    }
}
