/// <summary>
/// Reads Java identifiers out of source text. A dotted name such as "java.util.List" counts as one
/// identifier when it is read forwards.
/// </summary>
internal static class IdentifierHelper
{
    /// <summary>
    /// True for a Java/C++ identifier: a letter or '_' first, then letters, digits or '_'.
    /// </summary>
    public static bool IsValidIdentifier(string text)
    {
        if (text.Length == 0 || !(char.IsLetter(text[0]) || text[0] == '_'))
            return false;
        foreach (char c in text)
        {
            if (!(char.IsLetterOrDigit(c) || c == '_'))
                return false;
        }
        return true;
    }

    /// <summary>
    /// The identifier (with any ".part" continuations that are not method calls) that starts at
    /// index, or "" when none starts there: "it" for "it.hasNext()".
    /// </summary>
    public static string GetIdentifierAt(string text, int index)
    {
        if (index < 0 || index >= text.Length || !IsIdentifierStart(text[index]))
        {
            return "";
        }
        int end = index;
        while (end < text.Length)
        {
            if (CodeText.IsWordChar(text[end]))
            {
                end++;
            }
            else if (text[end] == '.' && end + 1 < text.Length && IsIdentifierStart(text[end + 1]) && !IsCallAt(text, end + 1))
            {
                end++;
            }
            else
            {
                break;
            }
        }
        return text.Substring(index, end - index);
    }

    /// <summary>
    /// The simple identifier whose last character is at index ("it" in "it.hasNext()" for the index
    /// of 't'), or "" when there is none.
    /// </summary>
    public static string GetIdentifierEndingAt(string text, int index)
    {
        if (index < 0 || index >= text.Length)
        {
            return "";
        }
        int start = index;
        while (start >= 0 && CodeText.IsWordChar(text[start]))
        {
            start--;
        }
        start++;
        // A run of digits alone is a number, not a name.
        while (start <= index && !IsIdentifierStart(text[start]))
        {
            start++;
        }
        return start > index ? "" : text.Substring(start, index - start + 1);
    }

    /// <summary>
    /// The name declared by one parameter declaration: "x" for "final int[] x" or
    /// "Map&lt;K, V&gt; x".
    /// </summary>
    public static string GetParameterName(string parameter)
    {
        string text = parameter.Trim();
        while (text.EndsWith("]"))
        {
            int arrayStart = BracketHelper.FindArrayStart(text, text.Length - 1);
            if (arrayStart < 1)
            {
                break;
            }
            text = text.Substring(0, arrayStart).TrimEnd();
        }
        return GetIdentifierEndingAt(text, text.Length - 1);
    }

    private static bool IsCallAt(string text, int index)
    {
        while (index < text.Length && CodeText.IsWordChar(text[index]))
        {
            index++;
        }
        return CodeText.NextNonSpaceChar(text, index) == '(';
    }

    private static bool IsIdentifierStart(char c)
    {
        return char.IsLetter(c) || c == '_' || c == '$';
    }
}
