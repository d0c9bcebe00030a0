namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// Names of the query string values that the control panel pages pass to each other.
    /// </summary>
    public static class CommonKeys
    {
        public static string IsModal { get { return "modal"; } }
        public static string FieldGroupID { get { return "md"; } }
        public static string FieldGroupKey { get { return "md"; } }
        public static string SettingsCommand { get { return "command"; } }
        public static string SiteFilePhysicalPath { get { return "path"; } }
        public static string SiteFileName { get { return "name"; } }
    }
}
