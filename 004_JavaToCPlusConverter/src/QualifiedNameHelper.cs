/// <summary>
/// Splits qualified names.
/// </summary>
internal static class QualifiedNameHelper
{
    /// <summary>
    /// The part before the last '.' of a qualified name ("Color" for "Color.RED"); "" for a
    /// simple name.
    /// </summary>
    public static void GetQualifier(string name, out string typePart)
    {
        int dot = name.LastIndexOf('.');
        typePart = dot > 0 ? name.Substring(0, dot) : "";
    }
}
