/*
 * Grants every feature while the public API reports the licence as active and none otherwise; the
 * feature argument never changes the answer.
 */
using Valbeto.Evolution.Extensibility.Version1;

namespace Valbeto.Evolution.Components
{
    public enum LicenseFeatures
    {
        RSS
    }

    public enum LicenseCheckResult
    {
        OK,
        NotLicensed
    }

    /// <summary>
    /// Answers whether the licence allows a feature.
    /// </summary>
    public static class LicenseAccess
    {
        public static LicenseCheckResult CheckFeatureAccess(LicenseFeatures feature)
        {
            return PublicApi.Licensing.State.Status == LicenseStatus.Active ? LicenseCheckResult.OK : LicenseCheckResult.NotLicensed;
        }
    }
}
