/// <summary>
/// Tests on statement lines.
/// </summary>
internal static class BlockFunctions
{
    /// <summary>
    /// True when the line's code, without a trailing line comment, ends with '{'.
    /// </summary>
    public static bool endsWithOpenBrace(string line)
    {
        LineHelper.SplitComment(ref line, out string comment);
        return line.TrimEnd().EndsWith("{");
    }
}
