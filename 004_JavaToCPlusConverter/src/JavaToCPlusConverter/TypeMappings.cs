using System.Collections.Generic;

namespace JavaToCPlusConverter
{
    /// <summary>
    /// C++ type names.
    /// </summary>
    internal static class TypeHelper
    {
        private static readonly HashSet<string> FundamentalTypes = new HashSet<string> { "bool", "char", "wchar_t", "char16_t", "char32_t", "signed char", "unsigned char", "short", "unsigned short", "int", "unsigned int", "long", "unsigned long", "long long", "unsigned long long", "float", "double", "long double", "std::int8_t", "std::int16_t", "std::int32_t", "std::int64_t", "std::uint8_t", "std::uint16_t", "std::uint32_t", "std::uint64_t" };

        public static bool IsFundamentalType(string typeName)
        {
            return FundamentalTypes.Contains(typeName.Trim());
        }
    }

    /// <summary>
    /// The Java to C++ type mappings that depend on the Modern C++ options (Object to std::any,
    /// Optional to std::optional). The options refresh them when they change; the type table
    /// (NativeTypes) reads them.
    /// </summary>
    internal static class TypeMappings
    {
        public static readonly Dictionary<string, string> Mappings = new Dictionary<string, string>();

        static TypeMappings()
        {
            RefreshOptionalMappings();
            RefreshAnyMappings();
        }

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
