namespace common
{
    /// <summary>
    /// Joins values with a delimiter.
    /// </summary>
    public static class TextFormatter
    {
        public static string Join(string[] values, string delimiter)
        {
            return string.Join(delimiter, values);
        }
    }
}
