/*
 * Holds the shared API entry points: each property returns one instance, created when the class
 * initializes, so every caller gets the same object.
 */
namespace Valbeto.Evolution.Extensibility.Version1
{
    /// <summary>
    /// The program's API for pages and plug-ins.
    /// </summary>
    public static partial class PublicApi
    {
        static readonly ILicensing licensing = new LicensingApi();

        public static ILicensing Licensing { get { return licensing; } }
        public static IGlobalization Globalization { get; } = new GlobalizationApi();
        public static ITimeZones TimeZones { get; } = new TimeZonesApi();
        public static ICoreConfig CoreConfig { get; } = new CoreConfigApi();
    }
}
