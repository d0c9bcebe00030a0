// Stand-in for Valbeto.Glow's CSV reporting: where reports are written, kept for the process.
namespace Valbeto.Glow.Reporting
{
    public static class Csv
    {
        public enum SaveMode
        {
            Memory,
            File
        }

        public static SaveMode WriteMode { get; set; }
    }
}

namespace Valbeto.Glow.Reporting.Versioning28 { }
