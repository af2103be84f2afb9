// Pending names owned by other areas, written here only so that the pipeline builds; the lead
// replaces this file with the owners' versions when merging.

namespace JavaToCPlusConverter
{
    /// <summary>
    /// lead (frmMain, the running main window): DebugMode runs the conversion worker's DoWork
    /// synchronously on the calling thread.
    /// </summary>
    internal static class MainForm
    {
        public static bool DebugMode { get; set; }
    }

    /// <summary>
    /// core (JavaTypeConversion.cs): the Java keyword type map of ConvertType.
    /// </summary>
    static partial class JavaTypeConversion
    {
        private static readonly System.Collections.Generic.Dictionary<string, string> pendingTypeMap = new System.Collections.Generic.Dictionary<string, string> { { "boolean", "bool" }, { "char", "wchar_t" }, { "byte", "TangibleCoreTempSignedChar" }, { "short", "TangibleCoreTempShort" }, { "int", "TangibleCoreTempInt" }, { "long", "TangibleCoreTempLong" } };

        public static string ConvertType(string javaType)
        {
            string mappedType;
            return pendingTypeMap.TryGetValue(javaType, out mappedType) ? mappedType : javaType;
        }
    }
}

namespace Options
{
    /// <summary>
    /// options (Options.CPlus façade): the string type option, at its default.
    /// </summary>
    internal static class CPlus
    {
        public static CPlusStringType StringType { get { return CPlusStringType.StdWString; } }
    }

    /// <summary>
    /// options (Options.Java façade): functional interfaces to function pointers, at its default.
    /// </summary>
    internal static class Java
    {
        public static bool FunctionalInterfacesToFunctionPointers { get { return true; } }
    }
}
