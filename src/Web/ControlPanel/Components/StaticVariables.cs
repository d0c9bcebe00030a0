/*
 * Gives the control panel a CSS class that is empty when the license status is Active and marks
 * features as locked otherwise.
 */
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Utility;
using System.Security;


namespace Valbeto.Evolution.Web.ControlPanel.Components
{
    public static class StaticVariables
    {
        public static string LicenseRestrictionClass { get { return PublicApi.Licensing.State.Status == LicenseStatus.Active ? "" : "enterprise-features-locked"; } }
    }
}
