/// <summary>
/// Matching of round, square and curly brackets, passing over literals.
/// </summary>
internal static class BraceFunctions
{
    /// <summary>
    /// The index of the bracket closing the one at index, or -1.
    /// </summary>
    public static int findRightMatchingBrace(string text, int index)
    {
        if (index < 0 || index >= text.Length)
        {
            return -1;
        }
        char open = text[index];
        char close = open == '(' ? ')' : open == '[' ? ']' : open == '{' ? '}' : '\0';
        if (close == '\0')
        {
            return -1;
        }
        int depth = 0;
        for (int i = index; i < text.Length; i++)
        {
            if (text[i] == '"' || text[i] == '\'')
            {
                i = CodeText.LiteralEnd(text, i);
            }
            else if (text[i] == open)
            {
                depth++;
            }
            else if (text[i] == close && --depth == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The index of the bracket opening the one at index, or -1.
    /// </summary>
    public static int findLeftMatchingBrace(string text, int index)
    {
        if (index < 0 || index >= text.Length)
        {
            return -1;
        }
        char close = text[index];
        char open = close == ')' ? '(' : close == ']' ? '[' : close == '}' ? '{' : '\0';
        if (open == '\0')
        {
            return -1;
        }
        int depth = 0;
        for (int i = index; i >= 0; i--)
        {
            if (text[i] == close)
            {
                depth++;
            }
            else if (text[i] == open && --depth == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The text inside the bracket at leftIndex and its match, or "" when it does not close.
    /// </summary>
    public static string getWithinRange(string text, int leftIndex)
    {
        int rightIndex = findRightMatchingBrace(text, leftIndex);
        return rightIndex == -1 ? "" : getWithinRange(text, leftIndex, rightIndex);
    }

    /// <summary>
    /// The text strictly between leftIndex and rightIndex.
    /// </summary>
    public static string getWithinRange(string text, int leftIndex, int rightIndex)
    {
        if (rightIndex <= leftIndex + 1)
        {
            return "";
        }
        return text.Substring(leftIndex + 1, rightIndex - leftIndex - 1);
    }
}
