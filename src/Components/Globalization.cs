namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// Names of resource files (~/Languages/&lt;culture&gt;/&lt;name&gt;.xml).
    /// </summary>
    public static class Globalization
    {
        public static string Core_Components { get { return "Core_Components"; } }
        public static string Wikis_General { get { return "Wikis_General"; } }
    }
}
