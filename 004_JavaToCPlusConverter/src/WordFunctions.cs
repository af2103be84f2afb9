/// <summary>
/// Reads single words (letters, digits, '_' and '$') out of a line.
/// </summary>
internal static class WordFunctions
{
    /// <summary>
    /// The word that starts at index, or "".
    /// </summary>
    public static string GetWordAt(string text, int index)
    {
        int end = index;
        while (end >= 0 && end < text.Length && CodeText.IsWordChar(text[end]))
        {
            end++;
        }
        return end > index ? text.Substring(index, end - index) : "";
    }

    /// <summary>
    /// The word that ends at or before index, white space before index passed over; index -1 means
    /// the end of the text. "" when a non-word character comes first.
    /// </summary>
    public static string GetWordToLeft(string text, int index)
    {
        if (index < 0 || index >= text.Length)
        {
            index = text.Length - 1;
        }
        while (index >= 0 && char.IsWhiteSpace(text[index]))
        {
            index--;
        }
        int start = index;
        while (start >= 0 && CodeText.IsWordChar(text[start]))
        {
            start--;
        }
        return text.Substring(start + 1, index - start);
    }
}
