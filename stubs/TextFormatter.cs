// Stand-in for the shared `common` library's TextFormatter: joins values with a delimiter.
namespace common
{
    public static class TextFormatter
    {
        public static string Join(string[] values, string delimiter)
        {
            return string.Join(delimiter, values);
        }
    }
}
