/// <summary>
/// C++ type forms for converted declarations.
/// </summary>
internal static class CppTypeForms
{
    // The global namespace, which qualifies a name outside of any class as "::name".
    public const string GlobalNamespace = "";

    // java.util.Optional, which converts to the value type std::optional.
    public const string OptionalTypeName = "Optional";

    /// <summary>
    /// The outer type of a nested type, as a C++ qualifier ("A::B" for C nested in B nested in A;
    /// only "B" with immediateOuterOnly). isNested is false, and the result "", for a type that is
    /// not nested.
    /// </summary>
    public static string GetOuterTypeQualifier(string typeName, bool immediateOuterOnly, out bool isNested)
    {
        isNested = TypeRegistry.Instance.NestedTypes.TryGetValue(typeName, out string outer);
        if (!isNested)
        {
            return "";
        }
        string result = outer;
        while (!immediateOuterOnly && TypeRegistry.Instance.NestedTypes.TryGetValue(outer, out outer))
        {
            result = outer + "::" + result;
        }
        return result;
    }

    /// <summary>
    /// The value a declaration of the basic type starts with in place of null.
    /// </summary>
    public static string GetDefaultValue(PrimitiveType basicType)
    {
        switch (basicType)
        {
            case PrimitiveType.String:
                return "L\"\"";
            case PrimitiveType.Boolean:
                return "false";
            case PrimitiveType.Char:
                return "L'\\0'";
            case PrimitiveType.None:
            case PrimitiveType.Object:
            case PrimitiveType.Date:
                return "nullptr";
            default:
                return "0";
        }
    }

    /// <summary>
    /// Turns an array declaration into a vector one: "int" with "[][]" becomes "std::vector" with
    /// "&lt;std::vector&lt;int&gt;&gt;" and no array suffix. A varargs "..." is one array level.
    /// </summary>
    public static void ConvertArrayToVector(ref string arraySuffix, ref string typeName, ref string genericArguments)
    {
        string element = typeName + genericArguments;
        foreach (char c in arraySuffix.Replace("...", "[]"))
        {
            if (c == '[')
            {
                element = "std::vector<" + element + ">";
            }
        }
        typeName = "std::vector";
        genericArguments = element.Substring(typeName.Length);
        arraySuffix = "";
    }
}
