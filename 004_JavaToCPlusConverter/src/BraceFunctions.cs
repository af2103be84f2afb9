/// <summary>
/// Java-style names for the bracket searches of BracketHelper, as the lambda conversion calls them.
/// </summary>
internal static class BraceFunctions
{
    public static int findRightMatchingBrace(string text, int index)
    {
        return BracketHelper.FindClosing(text, index);
    }

    public static int findLeftMatchingBrace(string text, int index)
    {
        return BracketHelper.FindOpening(text, index);
    }

    public static string getWithinRange(string text, int leftIndex)
    {
        return BracketHelper.GetParenthesizedText(text, leftIndex);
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
