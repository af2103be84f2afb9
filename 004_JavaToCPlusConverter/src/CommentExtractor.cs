/// <summary>
/// Takes inline block comments out of declarations.
/// </summary>
internal static class CommentExtractor
{
    /// <summary>
    /// Removes the first "/* ... */" comment (outside literals) from declaration. typeComment gets
    /// its trimmed content and typeCameFromInlineComment is set. A comment that never closes is
    /// removed to the end of the text and sets missingTypeEnd.
    /// </summary>
    public static void ExtractTypeComment(ref string declaration, out string typeComment, out bool typeCameFromInlineComment, out bool missingTypeEnd)
    {
        typeComment = "";
        typeCameFromInlineComment = false;
        missingTypeEnd = false;
        int start = CodeText.IndexOfOutsideStrings(declaration, "/*", 0);
        if (start == -1)
        {
            return;
        }
        typeCameFromInlineComment = true;
        int end = declaration.IndexOf("*/", start + 2);
        if (end == -1)
        {
            missingTypeEnd = true;
            typeComment = declaration.Substring(start + 2).Trim();
            declaration = declaration.Substring(0, start);
            return;
        }
        typeComment = declaration.Substring(start + 2, end - start - 2).Trim();
        declaration = declaration.Remove(start, end + 2 - start);
    }
}
