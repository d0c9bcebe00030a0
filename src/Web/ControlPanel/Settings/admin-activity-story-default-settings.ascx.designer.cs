namespace Valbeto.Evolution.Web.ControlPanel.Settings {
    
    
    public partial class ManageActivityStoryDefaultPreferences {
        
        /// <summary>
        /// PreferencesRepeater control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Repeater PreferencesRepeater;
    }
}
