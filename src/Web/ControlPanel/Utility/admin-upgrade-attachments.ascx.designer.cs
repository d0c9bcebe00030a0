using Valbeto.Evolution.Administration.Servers;

namespace Valbeto.Evolution.Web.ControlPanel.Utility {
    
    
    /// <summary>
    /// UpgradeAttachments class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class UpgradeAttachments {
#line hidden
        
        /// <summary>
        /// testOnly control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.CheckBox testOnly;
        
        /// <summary>
        /// update control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button update;
    }
}
