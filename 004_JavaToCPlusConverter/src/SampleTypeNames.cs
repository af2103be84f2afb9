using System.Collections.Generic;

/// <summary>
/// The C++ type names produced while a sample is converted.
/// </summary>
internal static class SampleTypeNames
{
    public static readonly HashSet<string> TypeNames = new HashSet<string>();

    public static void Add(string typeName)
    {
        TypeNames.Add(typeName);
    }
}
