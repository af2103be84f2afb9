// Names other areas own that the options area needs and that are not on main yet. The lead
// replaces each with the owner's version when merging.

// core: identifier tests (= _g2184).
internal static partial class IdentifierHelper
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
}

namespace JavaToCPlusConverter
{
    // core: C++ type names.
    internal static partial class TypeHelper
    {
        private static readonly System.Collections.Generic.HashSet<string> FundamentalTypes = new System.Collections.Generic.HashSet<string> { "bool", "char", "wchar_t", "char16_t", "char32_t", "signed char", "unsigned char", "short", "unsigned short", "int", "unsigned int", "long", "unsigned long", "long long", "unsigned long long", "float", "double", "long double", "std::int8_t", "std::int16_t", "std::int32_t", "std::int64_t", "std::uint8_t", "std::uint16_t", "std::uint32_t", "std::uint64_t" };

        public static bool IsFundamentalType(string typeName)
        {
            return FundamentalTypes.Contains(typeName.Trim());
        }
    }

    // core: the Java to C++ type mappings that depend on the Modern C++ options.
    internal static partial class TypeMappings
    {
        public static readonly System.Collections.Generic.Dictionary<string, string> Mappings = new System.Collections.Generic.Dictionary<string, string>();

        public static void RefreshOptionalMappings()
        {
            if (Options.CppOptions.UseStdOptional)
                Mappings["Optional"] = "std::optional";
            else
                Mappings.Remove("Optional");
        }

        public static void RefreshAnyMappings()
        {
            if (Options.CppOptions.ConvertObjectToStdAny)
                Mappings["Object"] = "std::any";
            else
                Mappings.Remove("Object");
        }
    }
}
