/// <summary>
/// Reads the collection behind a Java iterator from the statement that creates it.
/// </summary>
internal static class IteratorHelper
{
    private static readonly string[] IteratorCalls = { ".iterator()", ".listIterator()", ".elements()" };
    private static readonly string[] ViewCalls = { ".entrySet()", ".keySet()", ".values()" };

    /// <summary>
    /// Looks after startIndex for the "= collection.iterator()" that initialises the iterator and
    /// sets collectionName to the collection ("map" for "map.entrySet().iterator()"). collectionName
    /// is left as it was when no such initialiser follows.
    /// </summary>
    public static void FindIteratedCollection(string line, string iteratorName, ref string collectionName, int startIndex)
    {
        int equalsIndex = CodeText.IndexOfOutsideStrings(line, '=', startIndex);
        if (equalsIndex == -1 || (equalsIndex + 1 < line.Length && line[equalsIndex + 1] == '='))
        {
            return;
        }
        int endIndex = CodeText.IndexOfOutsideStrings(line, ';', equalsIndex);
        string expression = (endIndex == -1 ? line.Substring(equalsIndex + 1) : line.Substring(equalsIndex + 1, endIndex - equalsIndex - 1)).Trim();
        bool isIteratorCall = false;
        foreach (string call in IteratorCalls)
        {
            if (expression.EndsWith(call))
            {
                expression = expression.Substring(0, expression.Length - call.Length);
                isIteratorCall = true;
                break;
            }
        }
        if (!isIteratorCall)
        {
            return;
        }
        foreach (string call in ViewCalls)
        {
            if (expression.EndsWith(call))
            {
                expression = expression.Substring(0, expression.Length - call.Length);
                break;
            }
        }
        if (expression.Length > 0 && expression != iteratorName && IdentifierHelper.GetIdentifierAt(expression, 0) == expression)
        {
            collectionName = expression;
        }
    }
}
