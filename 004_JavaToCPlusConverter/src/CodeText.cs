using System;
using System.Collections.Generic;

/// <summary>
/// Searches and edits source text. "skipStrings" leaves string and character literals out of a
/// search; "wholeWord" requires that a match neither starts nor ends inside a longer identifier.
/// </summary>
internal static class CodeText
{
    public static int IndexOfWord(string text, string word, int startIndex, bool skipStrings)
    {
        return Find(text, word, startIndex, skipStrings, false, true);
    }

    /// <summary>
    /// A plain search (literals included); with wholeWord only where value is not part of a longer
    /// name.
    /// </summary>
    public static int IndexOfText(string text, string value, int startIndex, bool wholeWord)
    {
        return Find(text, value, startIndex, false, false, wholeWord);
    }

    public static int IndexOfOutsideStrings(string text, char value, int startIndex)
    {
        return Find(text, value.ToString(), startIndex, true, false, false);
    }

    public static int IndexOfOutsideStrings(string text, string value, int startIndex)
    {
        return Find(text, value, startIndex, true, false, false);
    }

    public static int IndexOfOutsideStrings(string text, string value, int startIndex, bool ignoreCase, bool wholeWord)
    {
        return Find(text, value, startIndex, true, ignoreCase, wholeWord);
    }

    public static string ReplaceWord(string text, string word, string replacement, bool skipStrings)
    {
        return Replace(text, word, replacement, skipStrings, false, true, true);
    }

    public static string ReplaceWord(string text, string word, string replacement, bool skipStrings, bool caseSensitive)
    {
        return Replace(text, word, replacement, skipStrings, !caseSensitive, true, true);
    }

    public static string ReplaceText(string text, string value, string replacement, bool skipStrings, bool wholeWord, bool caseSensitive)
    {
        return Replace(text, value, replacement, skipStrings, !caseSensitive, wholeWord, true);
    }

    public static string ReplaceAt(string text, int index, int length, string replacement)
    {
        return text.Substring(0, index) + replacement + text.Substring(index + length);
    }

    /// <summary>
    /// With skipSpaces, white space from index on is passed over before the character is compared.
    /// </summary>
    public static bool StartsWithAt(string text, int index, char value, bool skipSpaces)
    {
        if (skipSpaces)
        {
            index = SkipSpaces(text, index);
        }
        return index >= 0 && index < text.Length && text[index] == value;
    }

    public static bool StartsWithAt(string text, int index, string value, bool skipSpaces, bool caseSensitive, bool wholeWord)
    {
        if (skipSpaces)
        {
            index = SkipSpaces(text, index);
        }
        return MatchesAt(text, index, value, !caseSensitive, wholeWord);
    }

    /// <summary>
    /// True when value ends at endIndex; with skipSpaces, white space before endIndex is passed over
    /// first.
    /// </summary>
    public static bool EndsWithAt(string text, int endIndex, string value, bool skipSpaces, bool caseSensitive, bool wholeWord)
    {
        if (skipSpaces)
        {
            while (endIndex >= 0 && endIndex < text.Length && char.IsWhiteSpace(text[endIndex]))
            {
                endIndex--;
            }
        }
        return MatchesAt(text, endIndex - value.Length + 1, value, !caseSensitive, wholeWord);
    }

    /// <summary>
    /// The first character at or after index that is not white space, or '\0' if there is none.
    /// </summary>
    public static char NextNonSpaceChar(string text, int index)
    {
        index = SkipSpaces(text, Math.Max(index, 0));
        return index < text.Length ? text[index] : '\0';
    }

    /// <summary>
    /// The first character at or before index that is not white space, or '\0' if there is none.
    /// </summary>
    public static char PreviousNonSpaceChar(string text, int index)
    {
        for (int i = Math.Min(index, text.Length - 1); i >= 0; i--)
        {
            if (!char.IsWhiteSpace(text[i]))
            {
                return text[i];
            }
        }
        return '\0';
    }

    /// <summary>
    /// How often value occurs in text (occurrences do not overlap).
    /// </summary>
    public static int CountOccurrences(string text, string value)
    {
        int count = 0;
        for (int index = text.IndexOf(value, StringComparison.Ordinal); index > -1 && value.Length > 0;
             index = text.IndexOf(value, index + value.Length, StringComparison.Ordinal))
        {
            count++;
        }
        return count;
    }

    /// <summary>
    /// text written count times ("" for a count of 0 or less).
    /// </summary>
    public static string Repeat(int count, string text)
    {
        var result = new System.Text.StringBuilder();
        for (int i = 0; i < count; i++)
        {
            result.Append(text);
        }
        return result.ToString();
    }

    public static string GetIndentation(string line)
    {
        return line.Substring(0, line.Length - line.TrimStart().Length);
    }

    /// <summary>
    /// Splits at separator where it is outside brackets, generic argument lists and literals, so
    /// "Map&lt;K, V&gt; m, int[] a" splits in two. The parts are not trimmed.
    /// </summary>
    public static string[] SplitOutsideBrackets(string text, char separator, bool removeEmptyParts)
    {
        List<string> parts = new List<string>();
        int depth = 0;
        int partStart = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '"' || c == '\'')
            {
                i = LiteralEnd(text, i);
            }
            else if (c == '(' || c == '[' || c == '{')
            {
                depth++;
            }
            else if ((c == ')' || c == ']' || c == '}') && depth > 0)
            {
                depth--;
            }
            else if (c == '<' && separator != '<')
            {
                int close = BracketHelper.FindClosingAngleBracket(text, i);
                if (close > -1)
                {
                    i = close;
                }
            }
            else if (c == separator && depth == 0)
            {
                parts.Add(text.Substring(partStart, i - partStart));
                partStart = i + 1;
            }
        }
        parts.Add(text.Substring(partStart));
        if (removeEmptyParts)
        {
            parts.RemoveAll(part => part.Trim().Length == 0);
        }
        return parts.ToArray();
    }

    /// <summary>
    /// The index of the quote that closes the literal opening at index (the last index if it never
    /// closes). Backslash escapes are honoured.
    /// </summary>
    internal static int LiteralEnd(string text, int index)
    {
        char quote = text[index];
        for (int i = index + 1; i < text.Length; i++)
        {
            if (text[i] == '\\')
            {
                i++;
            }
            else if (text[i] == quote)
            {
                return i;
            }
        }
        return text.Length - 1;
    }

    internal static bool IsWordChar(char c)
    {
        return char.IsLetterOrDigit(c) || c == '_' || c == '$';
    }

    private static int SkipSpaces(string text, int index)
    {
        while (index >= 0 && index < text.Length && char.IsWhiteSpace(text[index]))
        {
            index++;
        }
        return index;
    }

    private static bool MatchesAt(string text, int index, string value, bool ignoreCase, bool wholeWord)
    {
        if (index < 0 || index + value.Length > text.Length)
        {
            return false;
        }
        if (string.Compare(text, index, value, 0, value.Length, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) != 0)
        {
            return false;
        }
        return !wholeWord || IsWholeWordAt(text, index, value.Length);
    }

    private static bool IsWholeWordAt(string text, int index, int length)
    {
        if (length == 0)
        {
            return true;
        }
        if (IsWordChar(text[index]) && index > 0 && IsWordChar(text[index - 1]))
        {
            return false;
        }
        int end = index + length;
        return !(IsWordChar(text[end - 1]) && end < text.Length && IsWordChar(text[end]));
    }

    private static int Find(string text, string value, int startIndex, bool skipStrings, bool ignoreCase, bool wholeWord)
    {
        if (value.Length == 0 || startIndex < 0)
        {
            return -1;
        }
        for (int i = startIndex; i <= text.Length - value.Length; i++)
        {
            if (MatchesAt(text, i, value, ignoreCase, wholeWord))
            {
                return i;
            }
            if (skipStrings && (text[i] == '"' || text[i] == '\''))
            {
                i = LiteralEnd(text, i);
            }
        }
        return -1;
    }

    /// <summary>
    /// Replaces every match of value, or only the first when all is false.
    /// </summary>
    internal static string Replace(string text, string value, string replacement, bool skipStrings, bool ignoreCase, bool wholeWord, bool all)
    {
        var result = new System.Text.StringBuilder();
        int last = 0;
        int index;
        while ((index = Find(text, value, last, skipStrings, ignoreCase, wholeWord)) > -1)
        {
            result.Append(text, last, index - last).Append(replacement);
            last = index + value.Length;
            if (!all)
            {
                break;
            }
        }
        return result.Append(text, last, text.Length - last).ToString();
    }
}
