/// <summary>
/// Reads the type arguments of a generic type ("&lt;K, V&gt;").
/// </summary>
internal static class _g2155
{
    /// <summary>
    /// The type argument at index, trimmed; "" when there is none.
    /// </summary>
    public static string ElvaLin_g2161(string typeArguments, int index)
    {
        string[] arguments = SplitTypeArguments(typeArguments);
        return index < arguments.Length ? arguments[index].Trim() : "";
    }

    public static int _g2164(string typeArguments)
    {
        return SplitTypeArguments(typeArguments).Length;
    }

    private static string[] SplitTypeArguments(string typeArguments)
    {
        string text = typeArguments.Trim();
        if (text.Length < 2 || text[0] != '<' || text[text.Length - 1] != '>')
            return new string[0];
        return CodeText.SplitOutsideBrackets(text.Substring(1, text.Length - 2), ',', true);
    }
}
