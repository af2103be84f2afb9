/// <summary>
/// Text replacement and scanning used by the user's find-and-replace rules (StringReplacements).
/// </summary>
internal static class stringHandling
{
    /// <summary>
    /// Replaces find with replacement: every occurrence, or only the first when replaceAll is
    /// false. plainText is true for a literal search text.
    /// </summary>
    public static string Replace(string text, string find, string replacement, bool plainText, bool replaceAll, bool matchCase)
    {
        return CodeText.Replace(text, find, replacement, false, !matchCase, false, replaceAll);
    }

    /// <summary>
    /// As Replace, but a match counts only where it is not part of a longer identifier.
    /// </summary>
    public static string ReplaceWholeWords(string text, string find, string replacement, bool plainText, bool replaceAll, bool matchCase)
    {
        return CodeText.Replace(text, find, replacement, false, !matchCase, true, replaceAll);
    }

    /// <summary>
    /// True if a string literal ("..."), and with checkCharacterLiterals a character literal
    /// ('...'), begins at or after start. Literals begin the same way in Java and C++; with
    /// checkRawStrings a C++ raw string R"(...)" counts too. The quote is not counted when escaped.
    /// </summary>
    public static bool ContainsStringLiteral(string text, int start, CodeLanguage language, bool checkStringLiterals, bool checkCharacterLiterals, bool checkRawStrings)
    {
        for (int i = start; i < text.Length; i++)
        {
            if (i > 0  &&  text[i - 1] == '\\')
                continue;

            if (checkStringLiterals  &&  text[i] == '"')
                return true;

            if (checkCharacterLiterals  &&  text[i] == '\'')
                return true;

            if (checkRawStrings  &&  language == CodeLanguage.CPlusCode  &&  text[i] == 'R'  &&  i + 1 < text.Length  &&  text[i + 1] == '"')
                return true;
        }

        return false;
    }

    public static string[] SplitLines(string text)
    {
        return StringFunctions.Split(text);
    }
}
