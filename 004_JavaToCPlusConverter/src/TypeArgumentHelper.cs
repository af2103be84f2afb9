using System.Collections.Generic;

/// <summary>
/// Reads the type arguments of a generic type ("&lt;K, V&gt;").
/// </summary>
internal static class TypeArgumentHelper
{
    /// <summary>
    /// The type argument at index, trimmed; "" when there is none.
    /// </summary>
    public static string GetTypeArgument(string typeArguments, int index)
    {
        string[] arguments = SplitTypeArguments(typeArguments);
        return index < arguments.Length ? arguments[index].Trim() : "";
    }

    public static int CountTypeArguments(string typeArguments)
    {
        return SplitTypeArguments(typeArguments).Length;
    }

    /// <summary>
    /// The type arguments of a call of a generic method: those written between the name at index
    /// and its '(' ("f&lt;int&gt;(x)"), else "" as C++ deduces them from the arguments just as
    /// Java infers them.
    /// </summary>
    public static string GetCallTypeArguments(string line, int index, int callEnd, List<ParameterInfo> parameters)
    {
        string typeArguments;
        int nameEnd = index;
        while (nameEnd < line.Length && CodeText.IsWordChar(line[nameEnd]))
            nameEnd++;
        return TypeParser.FindCallOpenParenthesis(line, index, line.Substring(index, nameEnd - index), out typeArguments) > -1 ? typeArguments : "";
    }

    /// <summary>
    /// The type a parameter of a type parameter's type ("T") takes in a call with the type
    /// arguments callTypeArguments: with one type argument, that one. False when the parameter's
    /// type is not open or the call does not settle it.
    /// </summary>
    public static bool TryResolveTypeParameter(string callTypeArguments, TypeDetails details, string qualifier, ref string typeName,
        ref string typeArguments, ref string arraySuffix, bool isReturnType)
    {
        if (!details.IsTypeParameter || CountTypeArguments(callTypeArguments) != 1)
            return false;
        string argumentSuffix;
        TypeParser.SplitType(GetTypeArgument(callTypeArguments, 0), out typeName, out typeArguments, out argumentSuffix);
        arraySuffix = argumentSuffix + arraySuffix;
        return typeName.Length > 0;
    }

    /// <summary>
    /// The type arguments in one spelling: "&lt;K,V &gt;" becomes "&lt;K, V&gt;".
    /// </summary>
    public static string Normalize(string typeArguments)
    {
        string[] arguments = SplitTypeArguments(typeArguments);
        if (arguments.Length == 0)
            return typeArguments.Trim();
        for (int i = 0; i < arguments.Length; i++)
            arguments[i] = arguments[i].Trim();
        return "<" + string.Join(", ", arguments) + ">";
    }

    /// <summary>
    /// The type of the elements of a generic type with these type arguments: the last one
    /// ("V" for "&lt;K, V&gt;"); "" when there are none.
    /// </summary>
    public static string GetElementType(string typeArguments)
    {
        string[] arguments = SplitTypeArguments(typeArguments);
        return arguments.Length > 0 ? arguments[arguments.Length - 1].Trim() : "";
    }

    private static string[] SplitTypeArguments(string typeArguments)
    {
        string text = typeArguments.Trim();
        if (text.Length < 2 || text[0] != '<' || text[text.Length - 1] != '>')
            return new string[0];
        return CodeText.SplitOutsideBrackets(text.Substring(1, text.Length - 2), ',', true);
    }
}
