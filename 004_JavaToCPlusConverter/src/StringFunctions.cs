using System;

/// <summary>
/// Java-style names for the text searches of CodeText, as the lambda conversion calls them.
/// </summary>
internal static class StringFunctions
{
    public static int IndexOf(string text, string value, int startIndex, bool wholeWord, bool skipStrings)
    {
        return skipStrings ? CodeText.IndexOfOutsideStrings(text, value, startIndex, false, wholeWord) : CodeText.IndexOfText(text, value, startIndex, wholeWord);
    }

    public static char charAt(string text, int index)
    {
        return text[index];
    }

    public static string replace(string text, int index, int length, string replacement)
    {
        return CodeText.ReplaceAt(text, index, length, replacement);
    }

    /// <summary>
    /// The lines of text, split at "\r\n", "\n" or "\r".
    /// </summary>
    public static string[] Split(string text)
    {
        return text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
    }

    public static string[] Split(string text, char separator, bool removeEmptyParts)
    {
        return CodeText.SplitOutsideBrackets(text, separator, removeEmptyParts);
    }

    public static string GetLeadingTabsAndSpaces(string line)
    {
        return CodeText.GetIndentation(line);
    }

    public static bool StartsWith(string text, int index, char value, bool skipSpaces)
    {
        return CodeText.StartsWithAt(text, index, value, skipSpaces);
    }

    public static bool StartsWith(string text, int index, string value, bool skipSpaces, bool caseSensitive, bool wholeWord)
    {
        return CodeText.StartsWithAt(text, index, value, skipSpaces, caseSensitive, wholeWord);
    }

    /// <summary>
    /// The first character at or before index that is not white space, or '\0'.
    /// </summary>
    public static char previousCharAt(string text, int index)
    {
        return CodeText.PreviousNonSpaceChar(text, index);
    }

    /// <summary>
    /// True if value ends the text at index (-1 for the end of the text), after trailing white
    /// space when skipSpaces; with wholeWord, as a whole word.
    /// </summary>
    public static bool EndsWith(string text, int index, string value, bool skipSpaces, bool caseSensitive, bool wholeWord)
    {
        return CodeText.EndsWithAt(text, index < 0 ? text.Length - 1 : index, value, skipSpaces, caseSensitive, wholeWord);
    }

    /// <summary>
    /// Replaces value with replacement: every occurrence, or the first when replaceAll is false.
    /// </summary>
    public static string Replace(string text, string value, string replacement, bool replaceAll, bool wholeWord, bool caseSensitive)
    {
        return CodeText.Replace(text, value, replacement, false, !caseSensitive, wholeWord, replaceAll);
    }
}
