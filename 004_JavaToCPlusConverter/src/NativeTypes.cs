using System.Collections.Generic;

/// <summary>
/// Java library types that convert to native C++ types, and the rewrites of values assigned to
/// the native containers.
/// </summary>
internal static class NativeTypes
{
    private static readonly Dictionary<string, string> nativeTypes = new Dictionary<string, string>
    {
        { "String", "std::wstring" },
        { "Integer", "TangibleCoreTempInt" }, { "Long", "TangibleCoreTempLong" }, { "Short", "TangibleCoreTempShort" }, { "Byte", "TangibleCoreTempSignedChar" },
        { "Character", "TangibleCoreTempChar" }, { "Boolean", "bool" }, { "Double", "double" }, { "Float", "float" },
        { "List", "std::vector" }, { "ArrayList", "std::vector" }, { "LinkedList", "std::vector" }, { "Vector", "std::vector" },
        { "Map", "std::unordered_map" }, { "HashMap", "std::unordered_map" }, { "Hashtable", "std::unordered_map" }, { "LinkedHashMap", "std::unordered_map" },
        { "TreeMap", "std::map" }, { "SortedMap", "std::map" },
        { "Set", "std::unordered_set" }, { "HashSet", "std::unordered_set" }, { "LinkedHashSet", "std::unordered_set" },
        { "TreeSet", "std::set" }, { "SortedSet", "std::set" },
        { "Deque", "std::deque" }, { "ArrayDeque", "std::deque" }, { "Queue", "std::queue" }, { "Stack", "std::stack" }
    };

    private static readonly HashSet<string> javaLangTypes = new HashSet<string> { "String", "Integer", "Long", "Short", "Byte", "Character", "Boolean", "Double", "Float", "Object" };

    /// <summary>
    /// The native C++ type for a Java type name (with or without its "java.lang." or "java.util."
    /// package), or "" when it has none.
    /// </summary>
    public static string GetNativeType(string javaType)
    {
        string name = javaType;
        if (name.StartsWith("java.lang.") || name.StartsWith("java.util."))
        {
            name = name.Substring(10);
        }
        // a snippet names a java.util type only with its import (or one assumed in the options); a
        // type of the unit of that name comes first
        if (name == javaType && ((!javaLangTypes.Contains(name) && !JavaToCPlusConverter.JavaLanguageObjectModel.JavaCodeModel.Current.IsImported("java.util", name))
            || JavaToCPlusConverter.JavaLanguageObjectModel.JavaCodeModel.Current.TypesByName.ContainsKey(name)))
        {
            return "";
        }
        // Object and Optional as chosen in the options
        if (nativeTypes.TryGetValue(name, out string nativeType) || JavaToCPlusConverter.TypeMappings.Mappings.TryGetValue(name, out nativeType))
        {
            return nativeType;
        }
        return "";
    }

    /// <summary>
    /// For a std::vector declaration: "new ArrayList&lt;String&gt;()" (an empty or sized creation)
    /// becomes "std::vector&lt;...&gt;()", and "Arrays.asList(a, b)" or "List.of(a, b)" becomes "{a, b}".
    /// </summary>
    public static bool TryConvertVectorValue(ref string value, string typeName, string genericArguments)
    {
        if (TryConvertCreation(ref value, typeName, genericArguments, true))
        {
            return true;
        }
        foreach (string factory in new[] { "Arrays.asList", "java.util.Arrays.asList", "List.of", "java.util.List.of" })
        {
            if (TryGetFactoryArguments(value, factory, out string arguments))
            {
                value = "{" + arguments + "}";
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// For a std::map or std::unordered_map declaration: an empty creation becomes
    /// "std::map&lt;...&gt;()", and "Map.of(k1, v1, k2, v2)" becomes "{{k1, v1}, {k2, v2}}".
    /// </summary>
    public static bool TryConvertMapValue(ref string value, string typeName, string genericArguments)
    {
        if (TryConvertCreation(ref value, typeName, genericArguments, false))
        {
            return true;
        }
        foreach (string factory in new[] { "Map.of", "java.util.Map.of" })
        {
            if (TryGetFactoryArguments(value, factory, out string arguments))
            {
                string[] items = CodeText.SplitOutsideBrackets(arguments, ',', true);
                if (items.Length % 2 != 0)
                {
                    return false;
                }
                List<string> pairs = new List<string>();
                for (int i = 0; i < items.Length; i += 2)
                {
                    pairs.Add("{" + items[i].Trim() + ", " + items[i + 1].Trim() + "}");
                }
                value = "{" + string.Join(", ", pairs) + "}";
                return true;
            }
        }
        return false;
    }

    // "new X<...>(...)" where X converts to typeName, with no arguments (or, for a vector, a
    // capacity only).
    private static bool TryConvertCreation(ref string value, string typeName, string genericArguments, bool allowCapacity)
    {
        string text = value.Trim();
        if (!CodeText.StartsWithAt(text, 0, Keywords.New, false, true, true))
        {
            return false;
        }
        text = text.Substring(Keywords.New.Length).TrimStart();
        string name = IdentifierHelper.GetIdentifierAt(text, 0);
        if (name.Length == 0 || GetNativeType(name) != typeName)
        {
            return false;
        }
        string rest = text.Substring(name.Length).TrimStart();
        if (rest.StartsWith("<"))
        {
            int closeIndex = BracketHelper.FindClosingAngleBracket(rest, 0);
            if (closeIndex == -1)
            {
                return false;
            }
            rest = rest.Substring(closeIndex + 1).TrimStart();
        }
        if (!rest.StartsWith("(") || BracketHelper.GetParenthesizedText(rest, 0).Length + 2 != rest.Length)
        {
            return false;
        }
        string arguments = BracketHelper.GetParenthesizedText(rest, 0).Trim();
        if (arguments.Length > 0 && !(allowCapacity && TypeParser.IsLiteral(arguments)) && !(allowCapacity && IdentifierHelper.GetIdentifierAt(arguments, 0) == arguments))
        {
            return false;
        }
        value = typeName + genericArguments + "()";
        return true;
    }

    private static bool TryGetFactoryArguments(string value, string factory, out string arguments)
    {
        arguments = "";
        string text = value.Trim();
        if (!text.StartsWith(factory + "(") || BracketHelper.GetParenthesizedText(text, factory.Length).Length + factory.Length + 2 != text.Length)
        {
            return false;
        }
        arguments = BracketHelper.GetParenthesizedText(text, factory.Length).Trim();
        return true;
    }
}
