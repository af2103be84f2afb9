using System.Collections.Generic;

/// <summary>
/// Finds statement bodies in converted lines, where an opening brace stands on its own line
/// below the statement that owns it.
/// </summary>
internal static class BlockHelper
{
    /// <summary>
    /// True when the next code line after lineIndex opens a brace block.
    /// </summary>
    public static bool HasBlockBody(string line, List<string> lines, int lineIndex)
    {
        int next = LineHelper.NextCodeLine(lines, lineIndex + 1);
        return next > -1 && lines[next].TrimStart().StartsWith("{");
    }

    /// <summary>
    /// Finds the first line from startIndex that contains text (or, with wholeLine, equals it once
    /// trimmed). The search stops, returning false, at a line that contains stopText when stopText
    /// is not empty.
    /// </summary>
    public static bool FindLine(List<string> lines, string text, int startIndex, bool skipStrings, bool wholeLine, out int lineIndex, string stopText, bool ignoreCase)
    {
        for (int i = startIndex; i < lines.Count; i++)
        {
            string line = lines[i];
            if (stopText.Length > 0 && CodeText.IndexOfOutsideStrings(line, stopText, 0, ignoreCase, false) > -1)
            {
                break;
            }
            bool found;
            if (wholeLine)
            {
                found = string.Compare(line.Trim(), text, ignoreCase) == 0;
            }
            else if (skipStrings)
            {
                found = CodeText.IndexOfOutsideStrings(line, text, 0, ignoreCase, false) > -1;
            }
            else
            {
                found = line.IndexOf(text, ignoreCase ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal) > -1;
            }
            if (found)
            {
                lineIndex = i;
                return true;
            }
        }
        lineIndex = -1;
        return false;
    }

    /// <summary>
    /// The index of the line holding the brace that closes the first brace on openBraceLine, or -1.
    /// Braces in literals and line comments are not counted.
    /// </summary>
    public static int FindBlockEnd(List<string> lines, int openBraceLine)
    {
        int depth = 0;
        bool opened = false;
        for (int i = openBraceLine; i < lines.Count; i++)
        {
            string line = lines[i];
            for (int j = 0; j < line.Length; j++)
            {
                char c = line[j];
                if (c == '"' || c == '\'')
                {
                    j = CodeText.LiteralEnd(line, j);
                }
                else if (c == '/' && j + 1 < line.Length && line[j + 1] == '/')
                {
                    break;
                }
                else if (c == '{')
                {
                    depth++;
                    opened = true;
                }
                else if (c == '}' && opened)
                {
                    depth--;
                    if (depth == 0)
                    {
                        return i;
                    }
                }
            }
        }
        return -1;
    }
}
