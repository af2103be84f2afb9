using System;
using System.Text;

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
        return ReplaceText(text, find, replacement, replaceAll, matchCase, false);
    }

    /// <summary>
    /// As Replace, but a match counts only where it is not part of a longer identifier.
    /// </summary>
    public static string ReplaceWholeWords(string text, string find, string replacement, bool plainText, bool replaceAll, bool matchCase)
    {
        return ReplaceText(text, find, replacement, replaceAll, matchCase, true);
    }

    private static string ReplaceText(string text, string find, string replacement, bool replaceAll, bool matchCase, bool wholeWords)
    {
        if (find.Length == 0)
            return text;

        StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        StringBuilder sb = new StringBuilder();
        int last = 0;
        int index = text.IndexOf(find, comparison);

        while (index > -1)
        {
            if (!wholeWords  ||  IsWholeWordAt(text, index, find.Length))
            {
                sb.Append(text, last, index - last).Append(replacement);
                last = index + find.Length;

                if (!replaceAll)
                    break;

                index = last < text.Length ? text.IndexOf(find, last, comparison) : -1;
            }
            else
                index = index + 1 < text.Length ? text.IndexOf(find, index + 1, comparison) : -1;
        }

        return sb.Append(text, last, text.Length - last).ToString();
    }

    private static bool IsWholeWordAt(string text, int index, int length)
    {
        bool startOk = index == 0  ||  !IsWordChar(text[index - 1])  ||  !IsWordChar(text[index]);
        int end = index + length;
        bool endOk = end >= text.Length  ||  !IsWordChar(text[end])  ||  !IsWordChar(text[end - 1]);
        return startOk  &&  endOk;
    }

    private static bool IsWordChar(char c)
    {
        return char.IsLetterOrDigit(c)  ||  c == '_';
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
        return text.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
    }
}
