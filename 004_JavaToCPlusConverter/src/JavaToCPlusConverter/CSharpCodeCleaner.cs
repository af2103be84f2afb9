using System.Text.RegularExpressions;

namespace JavaToCPlusConverter
{
    /// <summary>
    /// Tidies converted C++ text.
    /// </summary>
    internal static class CSharpCodeCleaner
    {
        /// <summary>
        /// Removes trailing whitespace, access labels with no members under them, blank lines
        /// just inside braces and repeated blank lines.
        /// </summary>
        public static void CleanUpBlocksOfCodeToConvert(ref string code)
        {
            code = Regex.Replace(code, @"[ \t]+(?=\r?$)", "", RegexOptions.Multiline);
            code = Regex.Replace(code, @"^[ \t]*(public|private|protected):\r?\n(?=[ \t]*((public|private|protected):|\};))", "", RegexOptions.Multiline);
            code = Regex.Replace(code, @"(\{\r?\n)(\r?\n)+", "$1");
            code = Regex.Replace(code, @"(\r?\n)(\r?\n)+(?=[ \t]*\})", "$1");
            code = Regex.Replace(code, @"(\r?\n){3,}", "\r\n\r\n");
        }
    }
}
