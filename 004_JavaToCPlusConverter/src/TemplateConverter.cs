using JavaToCPlusConverter;

/// <summary>
/// Converts Java type argument lists to C++ template argument lists.
/// </summary>
internal static class TemplateConverter
{
    /// <summary>
    /// Converts each argument of "&lt;...&gt;" with JavaTypeConversion.ConvertType, nested lists
    /// included: "&lt;String, List&lt;Integer&gt;&gt;" gives "&lt;std::wstring, std::vector&lt;int&gt;&gt;".
    /// A bounded wildcard becomes its bound; a bare '?' is left as it is. Text that is not a
    /// bracketed list is returned unchanged.
    /// </summary>
    public static string ConvertTemplateArguments(string templateArguments)
    {
        string text = templateArguments.Trim();
        if (text.Length < 2 || text[0] != '<' || BracketHelper.FindClosingAngleBracket(text, 0) != text.Length - 1)
        {
            return templateArguments;
        }
        string[] arguments = CodeText.SplitOutsideBrackets(text.Substring(1, text.Length - 2), ',', false);
        for (int i = 0; i < arguments.Length; i++)
        {
            arguments[i] = ConvertArgument(arguments[i].Trim());
        }
        return "<" + string.Join(", ", arguments) + ">";
    }

    private static string ConvertArgument(string argument)
    {
        if (argument.StartsWith("?"))
        {
            string bound = argument.Substring(1).TrimStart();
            if (CodeText.StartsWithAt(bound, 0, Keywords.Extends, false, true, true))
            {
                argument = bound.Substring(Keywords.Extends.Length).Trim();
            }
            else if (CodeText.StartsWithAt(bound, 0, "super", false, true, true))
            {
                argument = bound.Substring("super".Length).Trim();
            }
            else
            {
                return argument;
            }
        }
        TypeParser.SplitType(argument, out string typeName, out string typeArguments, out string arraySuffix);
        if (typeName.Length == 0)
        {
            return argument;
        }
        string converted = JavaTypeConversion.ConvertType(typeName);
        if (typeArguments.Length > 0)
        {
            converted += ConvertTemplateArguments(typeArguments);
        }
        return converted + arraySuffix;
    }
}
