namespace Valbeto.Evolution.Web.ControlPanel.Utility {
    
    
    public partial class ActivityStorySitePreferenceSelector {
        
        /// <summary>
        /// PreferenceSelector control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList PreferenceSelector;
    }
}
