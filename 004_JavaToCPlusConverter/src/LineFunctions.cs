/// <summary>
/// The comments the converter carries at the end of a line.
/// </summary>
internal static class LineFunctions
{
    /// <summary>
    /// Cuts the comment that follows App.SINGLE_LINE_EXCEPTION_CONVERSION (outside literals) off
    /// line; commentString gets the text after the marker, or "" when there is none.
    /// </summary>
    public static void extractCommentString(ref string line, out string commentString)
    {
        int index = CodeText.IndexOfOutsideStrings(line, App.SINGLE_LINE_EXCEPTION_CONVERSION, 0);
        if (index == -1)
        {
            commentString = "";
            return;
        }
        commentString = line.Substring(index + App.SINGLE_LINE_EXCEPTION_CONVERSION.Length);
        line = line.Substring(0, index).TrimEnd();
    }
}
