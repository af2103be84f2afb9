namespace ElvaLin
{
    /// <summary>
    /// Ordinal (exact, case-sensitive) text searches for the web page contents.
    /// </summary>
    static class MainForm
    {
        public static int IndexOf(string text, string value)
        {
            return text.IndexOf(value, System.StringComparison.Ordinal);
        }

        public static int IndexOf(string text, string value, int startIndex)
        {
            return text.IndexOf(value, startIndex, System.StringComparison.Ordinal);
        }

        public static bool StartsWith(string text, string value)
        {
            return text.StartsWith(value, System.StringComparison.Ordinal);
        }
    }
}
