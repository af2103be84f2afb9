using System.Collections.Generic;

/// <summary>
/// Line-level helpers for converted code, where "//" starts a line comment.
/// </summary>
internal static class LineHelper
{
    private const string LineComment = "//";

    /// <summary>
    /// The index of the first line from startIndex that holds code (not blank, not only a line
    /// comment), or -1.
    /// </summary>
    public static int NextCodeLine(List<string> lines, int startIndex)
    {
        for (int i = System.Math.Max(startIndex, 0); i < lines.Count; i++)
        {
            string text = lines[i].Trim();
            if (text.Length > 0 && !text.StartsWith(LineComment))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Cuts a trailing line comment off text (outside literals). comment gets the text after "//",
    /// and text keeps the code with its trailing spaces removed; with no comment, comment is "".
    /// </summary>
    public static void SplitComment(ref string text, out string comment)
    {
        int index = CodeText.IndexOfOutsideStrings(text, LineComment, 0);
        if (index == -1)
        {
            comment = "";
            return;
        }
        comment = text.Substring(index + LineComment.Length);
        text = text.Substring(0, index).TrimEnd();
    }
}
