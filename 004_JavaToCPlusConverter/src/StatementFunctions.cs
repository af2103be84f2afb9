/// <summary>
/// Statement-level edits of converted code.
/// </summary>
internal static class StatementFunctions
{
    /// <summary>
    /// Ends a statement body with ';' when its last line (ignoring a trailing line comment, if
    /// ignoreTrailingComment) ends in neither ';', '{' nor '}'. lastDelimiter is the index of the
    /// final ';' or '}' in the result, or -1 when the text is blank.
    /// </summary>
    public static string addSemicolonIfNeeded(string statement, out int lastDelimiter, bool allowBlockEnd, bool isExpression, string indentation, bool ignoreTrailingComment)
    {
        string code = statement.TrimEnd();
        string comment = "";
        if (ignoreTrailingComment)
        {
            int lineStart = code.LastIndexOf('\n') + 1;
            string lastLine = code.Substring(lineStart);
            LineHelper.SplitComment(ref lastLine, out comment);
            code = code.Substring(0, lineStart) + lastLine;
        }
        if (code.Trim().Length == 0)
        {
            lastDelimiter = -1;
            return statement;
        }
        char last = code[code.Length - 1];
        if (last != ';' && last != '{' && !(allowBlockEnd && last == '}'))
        {
            code += ";";
        }
        lastDelimiter = code.Length - 1;
        return ignoreTrailingComment && comment.Length > 0 ? code + " //" + comment : code;
    }
}
