/*
 * Interfaces for language, time zone and core configuration services, with implementations that
 * read the site settings and the .NET culture and time zone data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Valbeto.Evolution.Configuration;

namespace Valbeto.Evolution.Extensibility.Version1
{
    public interface IGlobalization
    {
        string DefaultLanguage { get; }
        IEnumerable<string> GetCommonlyUsedDateFormatPatterns(string language);
    }

    public interface ITimeZones
    {
        TimeZoneInfo GetTimeZone(string id);
        DateTime ConvertTime(DateTime time, TimeZoneInfo source, TimeZoneInfo destination);
    }

    public interface ICoreConfig
    {
        string Get(string key);
    }

    public class GlobalizationApi : IGlobalization
    {
        public string DefaultLanguage
        {
            get
            {
                string culture = Settings.SystemCurrentSettings.DefaultCulture;
                // An unset or empty default culture falls back to en-US.
                return string.IsNullOrEmpty(culture) ? "en-US" : culture;
            }
        }

        public IEnumerable<string> GetCommonlyUsedDateFormatPatterns(string language)
        {
            // The 'd' format asks for all of the culture's short date patterns, e.g. "M/d/yyyy"
            // among those of en-US.
            return CultureInfo.GetCultureInfo(language).DateTimeFormat.GetAllDateTimePatterns('d');
        }
    }

    public class TimeZonesApi : ITimeZones
    {
        /// <summary>
        /// An unknown or empty id gives UTC.
        /// </summary>
        public TimeZoneInfo GetTimeZone(string id)
        {
            try
            {
                // A null or empty id short-circuits to UTC; other ids are looked up among the
                // system's time zones, and a missing one is caught below.
                return string.IsNullOrEmpty(id) ? TimeZoneInfo.Utc : TimeZoneInfo.FindSystemTimeZoneById(id);
            }
            catch (TimeZoneNotFoundException)
            {
                return TimeZoneInfo.Utc;
            }
        }

        /// <summary>
        /// The time is taken as a time of the source zone, whatever its kind.
        /// </summary>
        public DateTime ConvertTime(DateTime time, TimeZoneInfo source, TimeZoneInfo destination)
        {
            // Setting the kind to Unspecified makes ConvertTime trust the given source zone
            // instead of checking a Utc or Local kind against it, which would throw on a mismatch.
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), source, destination);
        }
    }

    /// <summary>
    /// The core configuration values of the configuration store.
    /// </summary>
    public class CoreConfigApi : ICoreConfig
    {
        public string Get(string key)
        {
            return Settings.TryGetConfigurationValue(key);
        }
    }
}
