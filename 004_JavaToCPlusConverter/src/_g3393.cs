using System.Collections.Generic;

/// <summary>
/// The C++ type names produced while a sample is converted.
/// </summary>
internal static class _g3393
{
    public static readonly HashSet<string> TypeNames = new HashSet<string>();

    public static void _g3400(string typeName)
    {
        TypeNames.Add(typeName);
    }
}
