// Stand-in for the licence server's check. No licence can be validated here: it always refuses.
namespace Valbeto.Licensing
{
    public static class LicenseCheck
    {
        public static bool Validate(string licenseHost)
        {
            return false;
        }
    }
}
