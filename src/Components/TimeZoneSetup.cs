using System;

namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// Translates stored times by the database's offset from the server, in hours.
    /// </summary>
    public static class TimeZoneSetup
    {
        static int databaseTimeOffSet;

        public static int DatabaseTimeOffSet
        {
            get { return databaseTimeOffSet; }
            set { databaseTimeOffSet = value; }
        }

        public static string FormatDateTime { get { return "yyyy-MM-dd"; } }

        public static DateTime GetTranslatedSafeTime(DateTime time)
        {
            return time.AddHours(DatabaseTimeOffSet);
        }
    }
}
