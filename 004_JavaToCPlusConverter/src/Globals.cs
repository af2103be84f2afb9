/// <summary>
/// Conversion rules that depend on the C++ output options.
/// </summary>
internal static class Globals
{
    /// <summary>
    /// The pointer characters with their spacing: "* " when the option puts them after the type
    /// ("void* p"), " *" otherwise ("void *p").
    /// </summary>
    public static string getPointerSymbol(string pointerChars)
    {
        return Options.CppOptions.PointerCharsAfterType ? pointerChars + " " : " " + pointerChars;
    }

    /// <summary>
    /// Turns Java method references "Type::method" into C++ member pointers "&amp;Type::method".
    /// "this", "super" and "std" qualifiers, calls and existing pointers are left alone.
    /// </summary>
    public static void TryConvertMethodCallsToMethodPointers(ref string line, string sourceFileName)
    {
        int index = -1;
        while ((index = CodeText.IndexOfOutsideStrings(line, "::", index + 1)) > -1)
        {
            string qualifier = IdentifierHelper.GetIdentifierEndingAt(line, index - 1);
            string member = WordFunctions.GetWordAt(line, index + 2);
            if (qualifier.Length == 0 || member.Length == 0 || qualifier == Keywords.This || qualifier == "super" || qualifier == "std")
            {
                continue;
            }
            int qualifierStart = index - qualifier.Length;
            if ((qualifierStart > 0 && (line[qualifierStart - 1] == ':' || line[qualifierStart - 1] == '&')) || CodeText.NextNonSpaceChar(line, index + 2 + member.Length) == '(' || CodeText.NextNonSpaceChar(line, index + 2 + member.Length) == ':')
            {
                continue;
            }
            line = line.Insert(qualifierStart, "&");
            index++;
        }
    }
}
