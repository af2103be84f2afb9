/*
 * Wraps string tests in ordinal comparisons, so results never depend on the current culture. The
 * IndexOf overloads chain down to the four-argument one, filling in a start of 0 and
 * case-sensitive matching, and Contains and IndexOfText reuse that chain.
 */
using System;

/// <summary>
/// Plain ordinal string tests and searches shared by the settings store and the converter.
/// </summary>
internal static class StringHelper
{
    public static bool StartsWithChar(string text, char c)
    {
        return text.Length > 0  &&  text[0] == c;
    }

    public static bool EndsWithChar(string text, char c)
    {
        return text.Length > 0  &&  text[text.Length - 1] == c;
    }

    public static bool EndsWith(string text, char c)
    {
        return EndsWithChar(text, c);
    }

    public static bool StartsWith(string text, string start)
    {
        return text.StartsWith(start, StringComparison.Ordinal);
    }

    public static bool EndsWithText(string text, string end)
    {
        return text.EndsWith(end, StringComparison.Ordinal);
    }

    public static bool Contains(string text, string find)
    {
        return IndexOf(text, find) > -1;
    }

    public static int IndexOf(string text, string find)
    {
        return IndexOf(text, find, 0);
    }

    public static int IndexOf(string text, string find, int start)
    {
        return IndexOf(text, find, start, true);
    }

    public static int IndexOf(string text, string find, int start, bool matchCase)
    {
        // A start past the end would make string.IndexOf throw, so it is caught here: an empty
        // find gives text.Length (IndexOf("ab", "", 5) returns 2) and any other find gives -1.
        if (start >= text.Length)
            return find.Length == 0 ? text.Length : -1;

        return text.IndexOf(find, start, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
    }

    public static int IndexOfText(string text, string find)
    {
        return IndexOf(text, find);
    }

    public static int LastIndexOf(string text, string find)
    {
        return text.LastIndexOf(find, StringComparison.Ordinal);
    }

    /// <summary>
    /// Searches backwards from start for a match lying wholly at or before it.
    /// </summary>
    public static int LastIndexOf(string text, string find, int start)
    {
        if (start < 0  ||  text.Length == 0)
            return -1;

        // Clamps start so that string.LastIndexOf, which searches from start back to index 0, gets
        // an index inside the text.
        if (start >= text.Length)
            start = text.Length - 1;

        return text.LastIndexOf(find, start, StringComparison.Ordinal);
    }

    public static string ToLower(string text)
    {
        return text.ToLowerInvariant();
    }

    public static string RemoveSpaces(string text)
    {
        // Only spaces and tabs are removed; line breaks stay.
        return text.Replace(" ", "").Replace("\t", "");
    }
}
