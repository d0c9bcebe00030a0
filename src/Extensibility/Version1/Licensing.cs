/*
 * Licence state types and an API that builds a LicenseState from a host check, once at
 * construction and again on each Check call. The host comes from the current request, or is
 * localhost outside one. A failed check marks the state invalid and enforced and denies licensing
 * management, while restricted features are always an empty list.
 */
using System.Collections.Generic;
using System.Web;

namespace Valbeto.Evolution.Extensibility.Version1
{
    public enum LicenseStatus
    {
        Active,
        PreExpired,
        TrialPreExpired,
        Invalid
    }

    public class LicenseTier
    {
        public string EditionName { get; set; }
    }

    public class RestrictedFeature
    {
        public LicenseTier RequiredTier { get; set; }
    }

    public class EditionCapabilities
    {
        public bool AllowLicensingManagement { get; set; }
    }

    public class LicenseState
    {
        public LicenseStatus Status { get; set; }
        public bool Enforced { get; set; }
        public string LicenseHost { get; set; }
        public EditionCapabilities EditionCapabilities { get; set; }
        public IEnumerable<RestrictedFeature> RestrictedFeatures { get; set; }
    }

    public interface ILicensing
    {
        LicenseState State { get; }
        void Check();
    }

    /// <summary>
    /// Holds the state that the licence check gave for this host.
    /// </summary>
    public class LicensingApi : ILicensing
    {
        public LicensingApi()
        {
            Check();
        }

        public LicenseState State { get; private set; }

        public void Check()
        {
            // Outside a request, e.g. at start-up, the check runs against localhost.
            string host = HttpContext.Current == null ? "localhost" : HttpContext.Current.Request.Url.Host;
            bool valid = Valbeto.Licensing.LicenseCheck.Validate(host);
            // A new state object replaces the old one on each check, so a reader holding the
            // earlier State keeps seeing it.
            State = new LicenseState
            {
                Status = valid ? LicenseStatus.Active : LicenseStatus.Invalid,
                Enforced = !valid,
                LicenseHost = host,
                EditionCapabilities = new EditionCapabilities { AllowLicensingManagement = valid },
                RestrictedFeatures = new List<RestrictedFeature>()
            };
        }
    }
}
